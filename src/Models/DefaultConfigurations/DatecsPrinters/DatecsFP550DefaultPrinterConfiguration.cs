/*
 * Names the Datecs FP-550 and links it to its enum value; the other settings come from the Datecs
 * Static base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal  class DatecsFP550DefaultPrinterConfiguration : DatecsStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFP550;

        public override string Name => "Datecs FP-550";
    }
}
