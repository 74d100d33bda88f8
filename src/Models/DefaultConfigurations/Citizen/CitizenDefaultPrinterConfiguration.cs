/*
 * Default settings for two non-fiscal Citizen printers, Generic 40 and Generic 48. They differ
 * only in PrinterType and Name and inherit everything else from
 * CitizenStaticDefaultPrinterConfiguration.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.Citizen
{
    class CitizenGeneric40DefaultPrinterConfiguration : CitizenStaticDefaultPrinterConfiguration
    {
        public override IPrinterManufacturer МanufacturerInfo => new CitizenManufacturer();
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.GenericC40;
        public override bool IsFiscal => false;

        public override string Name => "Citizen Generic 40";
    }

    class CitizenGeneric48DefaultPrinterConfiguration : CitizenStaticDefaultPrinterConfiguration
    {
        public override IPrinterManufacturer МanufacturerInfo => new CitizenManufacturer();
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.GenericC48;
        public override bool IsFiscal => false;

        public override string Name => "Citizen Generic 48";
    }

    /// <summary>
    /// Shared base for the Citizen models: user code "1", password "0", and BG and Russia as the
    /// supported countries.
    /// </summary>
    abstract class CitizenStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        
        public override string UserCode => "1";

        public override string UserPassword => "0";

        public override bool IsFiscal => false;

        /// <summary>
        /// Built once on the first read and cached in the inherited field. It offers serial at
        /// 115200 baud, LAN on port 9100 with no IP set here, and Bluetooth with its default
        /// settings. The baud rate is kept as a string.
        /// </summary>
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication => supportedCommunication ?? (supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>() { { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration() { BaudRate = "115200" } }, { SupportedCommunicationEnum.Lan, new LanDefaultConfiguration() { Port = 9100 } }, { SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() }, });

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums => supportedcountryEnums ?? (supportedcountryEnums = new List<SupportedCountriesEnum> { SupportedCountriesEnum.BG, SupportedCountriesEnum.Russia });
    }
}
