/*
 * Datecs FP-800 defaults on the Datecs Static base, with password "0" in place of "1" and
 * AutoCutter set to true.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatecsFP800DefaultPrinterConfiguration : DatecsStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFP800;

        public override string Name => "Datecs FP-800";

        public override string UserPassword => "0";

        public override bool AutoCutter => true;
    }
}
