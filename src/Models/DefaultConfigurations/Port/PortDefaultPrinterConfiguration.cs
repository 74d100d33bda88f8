/*
 * Shared base for the Порт models. It reports a PortManufacturer and sets user code and password
 * both to "1". Russia is the only supported country. Two connections are offered: serial at 115200
 * baud and Ethernet on port 8999 with its IP field preset. Both collections are created on first
 * read and cached in inherited fields.
 */
namespace PrinterService.Models.DefaultConfigurations.Port
{
    using Common.Enums;
    using Common.Interfaces;
    using Common.Models;
    using Interfaces;
    using Manufacturers;
    using PrinterServiceFramework.Models.DefaultConfigurations;
    using System.Collections.Generic;

    internal abstract class PortDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// A new PortManufacturer is built on each read, so two reads give different objects.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo =>new PortManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // Built once per instance. Returning the cached list means a caller who adds a
                // country changes what later reads see.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                    {
                        SupportedCountriesEnum.Russia
                    };

                }
                return supportedcountryEnums;
            }
        }

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                // Lazily created and cached like the country list. Unlike the Epson and Star
                // bases, no Bluetooth entry is included.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>()
                    {
                        { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration{BaudRate ="115200" }},
                        { SupportedCommunicationEnum.Ethernet, new LanDefaultConfiguration{IP="192.168.", Port =8999 }},

                    };
                }
                return supportedCommunication;
            }
        }
    }
}
