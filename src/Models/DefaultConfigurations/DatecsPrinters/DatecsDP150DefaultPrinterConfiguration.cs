/*
 * Names the Datecs DP-150 and links it to its enum value; the other settings come from the Datecs
 * Static base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal  class DatecsDP150DefaultPrinterConfiguration : DatecsStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsDP150;

        public override string Name => "Datecs DP-150";
    }
}
