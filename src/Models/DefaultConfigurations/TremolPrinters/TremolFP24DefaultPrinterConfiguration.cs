/*
 * Describes the Tremol FP24 on the mobile Tremol base, replacing two of its defaults. Supported
 * countries become Ukraine and Kazakhstan. Connections become serial at 9600 baud plus Bluetooth.
 * Manufacturer and login values are still inherited.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Common.Enums;
    using Common.Interfaces;
    using Common.Models;
    using Enums;
    using Interfaces;
    using Manufacturers;
    using System.Collections.Generic;

    internal class TremolFP24DefaultPrinterConfiguration : TremolMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolFP24;

        public override string Name => "Tremol FP24";
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // This override fills the same inherited field the base getter uses. Because it
                // replaces that getter, this two-country list is what the property returns for
                // this model.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                    {
                        SupportedCountriesEnum.Ukraine,
                        SupportedCountriesEnum.Kazakhstan
                    };

                }
                return supportedcountryEnums;
            }
        }

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                // Built once and cached. The serial speed here is 9600 rather than the mobile
                // base's 115200, and Bluetooth keeps its default settings.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>()
                    {
                        { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration{BaudRate ="9600" }},
                        { SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() },

                    };
                }
                return supportedCommunication;
            }
        }
    }
}
