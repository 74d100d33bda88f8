/*
 * Shared defaults for stationary Incotex models: operator code "1", password "0", Bulgaria only,
 * and a single serial link at 115200 baud. The 133KLQ, 300SKLQ, 300SMKLQ and 777 models derive
 * from it and add type, name and sometimes AutoCutter.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.IncotexPrinters
{

    abstract class IncotexStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        public override IPrinterManufacturer МanufacturerInfo => new IncotexManufacturer();

        public override string UserCode => "1";

        /// <summary>
        /// Unlike the Eltrade and Electronica defaults, the Incotex password is "0".
        /// </summary>
        public override string UserPassword => "0";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // The list is built once while the inherited field is still null, then reused.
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
                // This is cached the same way, and Serial is the only connection offered.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>
            {
                { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration {BaudRate = "115200" } }
            };
                }
                return supportedCommunication;
            }
        }
    }


}
