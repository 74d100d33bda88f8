/*
 * Shared defaults for mobile Eltrade models: operator code and password "1", Bulgaria as the only
 * country, and two connection options, serial at 115200 baud and Bluetooth with its default
 * settings. Concrete models such as A1 KL and B1 KL add only their type and name.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.EltradePrinters
{
    abstract class EltradeMobileDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        public override IPrinterManufacturer МanufacturerInfo => new EltradeManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // The list is filled only while the inherited field is null, so it is built once
                // per instance and then reused on every later read.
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
                // Same lazy pattern as the country list. The baud rate is kept as the string
                // "115200", not a number.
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
