/*
 * Default settings for the AlgoBox SFM device. It lists NKorea as its only country, Windows as its
 * only platform and LAN as its only transport.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.AlgoBoxPrinters
{
    class AlgoBoxSFMDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// The device is declared as having no printer. DeviceDescription repeats this with
        /// IsHasPrinter false and allows only manual X and Z reports, with cash and period reports
        /// off.
        /// </summary>
        public override bool isHasPrinter => false;
        /// <summary>
        /// The list is built on the first read and stored in the inherited field, so later reads
        /// return the same instance. By contrast, МanufacturerInfo and DeviceDescription build a
        /// new object on every read.
        /// </summary>
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums => supportedcountryEnums ?? (supportedcountryEnums = new List<SupportedCountriesEnum> { SupportedCountriesEnum.NKorea });
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.AlgoBoxSFM;

        public override string Name => "AlgoBox";

        public override IPrinterManufacturer МanufacturerInfo => new AlgoBoxManufacturer();

        public override string UserPassword => "1";

        public override string UserCode => "1";

        public override Common.Interfaces.ISupportedOS OSPlatform => OSSupported.OnlyWindows();

        public override IDeviceDescriptionModel  DeviceDescription => new DeviceDescriptionModel() { ZReportManual = true, XReportManual = true, CashInIsCan = false, CashOutIsCan = false, DayReportIsCan = false, PreviouseMonthReportIsCan = false, CurrentMonthReportIsCan = false, IsHasPrinter = false };

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication => supportedCommunication ?? (supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>() { { SupportedCommunicationEnum.Lan, new LanDefaultConfiguration() { IP = "192.168.", Port = 1 } }});
    }
}
