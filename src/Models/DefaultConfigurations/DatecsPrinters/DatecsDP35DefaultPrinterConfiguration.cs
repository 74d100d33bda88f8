/*
 * Names the Datecs DP-35 and links it to its enum value; everything else comes from the Datecs
 * Mobile base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatecsDP35DefaultPrinterConfiguration : DatecsMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsDP35;

        public override string Name => "Datecs DP-35";
    }
}
