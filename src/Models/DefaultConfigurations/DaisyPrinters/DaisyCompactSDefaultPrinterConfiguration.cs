/*
 * Names the Daisy Compact S model and links it to its enum value; every other default is inherited
 * from the Daisy Mobile base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal class DaisyCompactSDefaultPrinterConfiguration : DaisyMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyCompactS;

        public override string Name => "Daisy Compact S";
    }
}
