/*
 * Daisy FX1300 defaults: the Daisy Static base supplies everything except the name, the enum value
 * and AutoCutter, which is set to true.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal  class DaisyFX1300DefaultPrinterConfiguration:DaisyStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyFX1300;

        public override string Name => "Daisy FX1300";

        public override bool AutoCutter => true;
    }
}
