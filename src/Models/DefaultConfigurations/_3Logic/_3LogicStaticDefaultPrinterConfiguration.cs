/*
 * Shared defaults for stationary 3Logic models: operator code "1", password "0", non-fiscal,
 * countries Bulgaria and China, and serial at 115200 baud plus network on port 9100. The
 * manufacturer is left to subclasses such as the A80 entry.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations._3Logic
{
    abstract class _3LogicStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {

        public override string UserCode => "1";

        public override string UserPassword => "0";

        /// <summary>
        /// This marks every derived model as non-fiscal unless a subclass overrides IsFiscal again.
        /// </summary>
        public override bool IsFiscal => false;
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication == null)
                {
                    // The dictionary is built on first read and kept in the inherited field;
                    // Serial and Network are the only keys.
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>
            {
                { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration {BaudRate = "115200" } },
                { SupportedCommunicationEnum.Network, new LanDefaultConfiguration { Port = 9100} }
            };
                }
                return supportedCommunication;
            }
        }

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                if (supportedcountryEnums == null)
                {
                    // Same lazy pattern; the two countries stay in this order.
                    supportedcountryEnums = new List<SupportedCountriesEnum>
                    { SupportedCountriesEnum.Bulgaria, SupportedCountriesEnum.China
                    };
                }
                return supportedcountryEnums;
            }
        }
    }
}
