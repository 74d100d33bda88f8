/*
 * Names the Datecs DP-05 and links it to its enum value; everything else comes from the Datecs
 * Mobile base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal  class DatecsDP05DefaultPrinterConfiguration : DatecsMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsDP05;

        public override string Name => "Datecs DP-05";
    }
}
