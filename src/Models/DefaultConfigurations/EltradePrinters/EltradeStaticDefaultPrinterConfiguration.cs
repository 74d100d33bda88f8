/*
 * Shared defaults for stationary Eltrade models: operator code and password "1", Bulgaria as the
 * sole country, and one serial connection at 115200 baud. The A3, Epson TMT-810 FKL and PRP-250
 * FKL models build on it, overriding name and type and sometimes password or cutter.
 */
using Common.Enums;
using System.Collections.Generic;
using Common.Interfaces;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.EltradePrinters
{
    abstract class EltradeStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// Each read returns a new EltradeManufacturer object.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new EltradeManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // The list is built on first access and stored in the inherited field; later reads
                // return that same list.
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
                // Serial is the only key, so no Bluetooth or network link is offered.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>
            {
                { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration {BaudRate = "115200" } },
            };
                }
                return supportedCommunication;
            }
        }
    }

}
