/*
 * Datecs FMP-10 defaults on the Datecs Mobile base. UserCode repeats the base's "1", and
 * UserPassword changes from "1" to "0".
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatecsFMP10DefaultPrinterConfiguration : DatecsMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFMP10;

        public override string Name => "Datecs FMP-10";

        public override string UserCode => "1";

        public override string UserPassword => "0";
    }
}
