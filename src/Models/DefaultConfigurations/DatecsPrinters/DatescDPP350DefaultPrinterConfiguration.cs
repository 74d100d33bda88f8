/*
 * Datecs DPP-350C defaults on the Datecs Mobile base, set as non-fiscal with AutoCutter false. It
 * repeats the base's manufacturer override, and the enum value used is DatecsDPP350C.
 */
using PrinterService.Interfaces;
using PrinterService.Enums;
using PrinterService.Models.Manufacturers;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatescDPP350DefaultPrinterConfiguration : DatecsMobileDefaultPrinterConfiguration
    {
        public override IPrinterManufacturer МanufacturerInfo => new DatecsManufacturer();

        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsDPP350C;

        public override string Name => "Datecs DPP-350C";

        public override bool IsFiscal => false;

        public override bool AutoCutter => false;
    }
}
