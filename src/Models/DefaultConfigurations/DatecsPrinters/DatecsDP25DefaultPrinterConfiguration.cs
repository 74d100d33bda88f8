/*
 * Names the Datecs DP-25 and links it to its enum value; everything else comes from the Datecs
 * Mobile base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatecsDP25DefaultPrinterConfiguration : DatecsMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsDP25;

        public override string Name => "Datecs DP-25";
    }
}
