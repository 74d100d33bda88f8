/*
 * Names the Datecs SK1-31F and links it to its enum value; the other settings come from the Datecs
 * Static base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal  class DatecsSK131FDefaultPrinterConfiguration : DatecsStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsSK131F;

        public override string Name => "Datecs SK1-31F";
    }
}
