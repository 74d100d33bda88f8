/*
 * Shared base for the mobile Tremol models. It reports a TremolManufacturer, user code "1" and
 * password "0". Ukraine is the only supported country by default. It offers serial at 115200 baud
 * and Bluetooth. Subclasses such as FP07-KL-V2 and FP24 override both collections, while M23 and
 * S25 override only countries.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Common.Enums;
    using Common.Interfaces;
    using Common.Models;
    using Enums;
    using Interfaces;
    using Manufacturers;
    using PrinterServiceFramework.Models.DefaultConfigurations;
    using System.Collections.Generic;

    internal abstract class TremolMobileDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// A new TremolManufacturer is created on every read, so two reads give different objects.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new TremolManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "0";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // Created on first read into an inherited field and returned unchanged afterwards.
                // A subclass that overrides this getter fills the same field with its own list
                // instead.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                    {
                        SupportedCountriesEnum.Ukraine
                    };

                }
                return supportedcountryEnums;
            }
        }

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                // Lazily built and cached per instance. Unlike the static Tremol base, this one
                // adds a Bluetooth entry alongside serial.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>()
                    {
                        { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration{BaudRate ="115200" }},
                        { SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() },

                    };
                }
                return supportedCommunication;
            }
        }
    }
}
