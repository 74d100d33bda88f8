/*
 * Daisy FX1200C defaults: the Daisy Static base supplies everything except the name, the enum
 * value and AutoCutter, which is set to true.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal  class DaisyFX1200CDefaultPrinterConfiguration:DaisyStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyFX1200C;

        public override string Name => "Daisy FX1200C";

        public override bool AutoCutter => true;
    }
}
