/*
 * Shared defaults for stationary Electronica models: operator code and password "1", Bulgaria as
 * the only country, and a single serial connection at 9600 baud. Unlike the mobile variant it has
 * no Bluetooth entry. Subclasses such as Electronica 12 add only type and name.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.ElectronicaPrinters
{

    abstract class ElectronicaStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// The property is expression-bodied, so every read creates a fresh ElectronicaManufacturer
        /// instance.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new ElectronicaManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // The list is filled lazily once; the inherited field then holds the same list for
                // all later reads.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>
                    { SupportedCountriesEnum.Bulgaria
                    };
                }
                return supportedcountryEnums;
            }
        }

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                // This is cached the same way. Serial is the only key, so there is no entry for
                // Bluetooth or Network.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>
            {
                { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration {BaudRate = "9600" } },
            };
                }
                return supportedCommunication;
            }
        }
    }
}
