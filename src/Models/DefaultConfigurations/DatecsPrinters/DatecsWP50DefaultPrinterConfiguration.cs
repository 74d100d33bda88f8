/*
 * Names the Datecs WP-50 and links it to its enum value; everything else comes from the Datecs
 * Mobile base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatecsWP50DefaultPrinterConfiguration : DatecsMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsWP50;

        public override string Name => "Datecs WP-50";
    }
}
