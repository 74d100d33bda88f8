/*
 * Shared base for the generic Star profiles, marked non-fiscal. It fixes user code "1" and
 * password "0". It offers serial at 115200 baud, Ethernet on port 9100, and Bluetooth with its own
 * defaults. Ukraine and Georgia are listed as supported countries. Both collections are built
 * lazily into fields the class inherits rather than declares.
 */
namespace PrinterService.Models.DefaultConfigurations.Star
{
    using Common.Enums;
    using Common.Interfaces;
    using Common.Models;
    using Interfaces;
    using Manufacturers;
    using PrinterServiceFramework.Models.DefaultConfigurations;
    using System.Collections.Generic;

    internal abstract class StarStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        public override string UserCode => "1";

        public override string UserPassword => "0";

        public override bool IsFiscal => false;

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                // The first read creates the dictionary and stores it. Every later read on the
                // same instance returns that same object, so edits made through it persist for
                // that instance.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>()
                    {
                        { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration{BaudRate ="115200" }},
                        { SupportedCommunicationEnum.Ethernet, new LanDefaultConfiguration{Port =9100 }},
                        { SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() }
                    };
                }
                return supportedCommunication;
            }
        }

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // Same lazy pattern as the connections. A subclass overriding this property
                // supplies its own whole list rather than adding to this one.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                    {
                        SupportedCountriesEnum.Ukraine,
                        SupportedCountriesEnum.Georgia,
                    };

                }
                return supportedcountryEnums;
            }
        }
    }
}
