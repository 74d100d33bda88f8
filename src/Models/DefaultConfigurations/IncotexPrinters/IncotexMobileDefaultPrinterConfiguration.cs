/*
 * Shared defaults for mobile Incotex models: operator code "1" with password "0", Bulgaria as the
 * only country, and serial at 115200 baud plus Bluetooth. It matches the static Incotex defaults
 * except for the extra Bluetooth entry. Incotex-181KLQ builds on it.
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
    abstract class IncotexMobileDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {

        /// <summary>
        /// A new IncotexManufacturer is created on every read.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new IncotexManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "0";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // The list is created on first read and cached in the inherited field, so callers
                // share one list per instance.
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
                // There are two keys, Serial and Bluetooth; the Bluetooth entry uses its default
                // configuration without overrides.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>
            {
                { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration {BaudRate = "115200"} },
                { SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() }
            };
                }
                return supportedCommunication;
            }
        }

    }
}
