using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    /// <summary>
    /// Base for static Daisy-made devices. Concrete models override only the printer type and name;
    /// the manufacturer, credentials, country and serial defaults come from here.
    /// </summary>
    abstract class DaisyStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// Created on first read and cached in the inherited field, so callers get the same list
        /// instance after that.
        /// </summary>
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums => supportedcountryEnums ?? (supportedcountryEnums = new List<SupportedCountriesEnum>() { SupportedCountriesEnum.Bula });

        /// <summary>
        /// A new manufacturer object is returned on every read; nothing is cached here.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new DaisyManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "1";

        /// <summary>
        /// Only serial is offered, at 9600 baud. Adding an entry here changes the choices every
        /// derived model shows.
        /// </summary>
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication => supportedCommunication ?? (supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>() { { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration() { BaudRate = "9600" } } });
    }

    /// <summary>
    /// Gets both serial and Bluetooth defaults from the mobile base.
    /// </summary>
    class ZITB20DefaultPrinterConfiguration : ZITMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.ZITB20;

        public override string Name => "ZIT B20";
    }

    class ZITB30DefaultPrinterConfiguration : ZITMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.ZITB30;

        public override string Name => "ZIT B30";
    }
}
