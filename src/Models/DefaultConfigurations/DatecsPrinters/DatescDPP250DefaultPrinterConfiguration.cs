/*
 * Datecs DPP-250 defaults on the Datecs Mobile base, set as non-fiscal with AutoCutter false. It
 * repeats the base's manufacturer override, which likewise returns a new DatecsManufacturer on
 * each read.
 */
using PrinterService.Interfaces;
using PrinterService.Enums;
using PrinterService.Models.Manufacturers;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatescDPP250DefaultPrinterConfiguration : DatecsMobileDefaultPrinterConfiguration
    {
        public override IPrinterManufacturer МanufacturerInfo => new DatecsManufacturer();

        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsDPP250;

        public override string Name => "Datecs DPP-250";

        public override bool IsFiscal => false;

        public override bool AutoCutter => false;
    }
}
