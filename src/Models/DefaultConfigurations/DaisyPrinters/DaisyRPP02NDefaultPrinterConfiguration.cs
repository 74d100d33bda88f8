/*
 * Daisy RPP02N defaults on the Daisy Mobile base, marked non-fiscal through IsFiscal false; the
 * name and enum value are the only other members set.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal class DaisyRPP02NDefaultPrinterConfiguration: DaisyMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyRPP02N;

        public override bool IsFiscal => false;

        public override string Name => "Daisy RPP02N";
    }
}
