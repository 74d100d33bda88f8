/*
 * Abstract base holding operator code "1", password "0", countries Bulgaria and China, and two
 * connection options: serial at 115200 baud and network on port 9100. It sets no manufacturer,
 * type or IsFiscal value, so those come from subclasses or from DefaultPrinterConfiguration.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Interfaces;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations._3Logic
{
    abstract class NonFiscalMobileDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        
        public override string UserCode => "1";

        public override string UserPassword => "0";

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                // The dictionary is built once while the inherited field is null. It has no
                // Bluetooth entry, only Serial and Network.
                if (supportedCommunication == null)
                {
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
                // Same lazy caching, giving one shared two-item list per instance, with Bulgaria
                // before China.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>
                    { SupportedCountriesEnum.Bulgaria, SupportedCountriesEnum.China
                    };
                }
                return supportedcountryEnums;
            }
        }
    }
}
