/*
 * Shared base for the static Tremol models. It reports a TremolManufacturer, user code "1" and
 * password "0". Ukraine is the only supported country. A single serial connection at 115200 baud
 * is offered. Both collections are built on first read and kept in inherited fields for later
 * reads.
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

    internal abstract class TremolStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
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
                // Created once per instance and then returned as is, so changes made by a caller
                // persist.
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
                // Lazily built and cached. It holds only the serial entry, so no Ethernet or
                // Bluetooth defaults exist for these models.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>()
                    {
                        { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration{BaudRate ="115200" }},

                    };
                }
                return supportedCommunication;
            }
        }
    }
}
