/*
 * Shared defaults for non-fiscal Zonerich models: operator code "1", password "0", countries
 * Bulgaria and China, and three connection options: serial at 115200 baud, network on port 9100,
 * and Bluetooth. The manufacturer is not set here, so each concrete model supplies it.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.ZonerichPrinters
{
    abstract class ZonerichStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        public override string UserCode => "1";

        public override string UserPassword => "0";
        public override bool IsFiscal => false;
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication == null)
                {
                    // The dictionary has three keys, is built on first read and is cached in the
                    // inherited field. Only Port is set on the network entry.
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>
            {
                { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration {BaudRate = "115200" } },
                { SupportedCommunicationEnum.Network, new LanDefaultConfiguration { Port = 9100} },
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
                if (supportedcountryEnums == null)
                {
                    // Two countries, Bulgaria first, are kept for the lifetime of the instance.
                    supportedcountryEnums = new List<SupportedCountriesEnum>
                    { SupportedCountriesEnum.Bulgaria, SupportedCountriesEnum.China
                    };
                }
                return supportedcountryEnums;
            }
        }
    }
}
