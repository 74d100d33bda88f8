/*
 * Gives the DaisyFX2101 enum value the display name "Daisy NX21 01" and inherits all other
 * defaults from the Daisy Mobile base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal class DaisyFX2101DefaultPrinterConfiguration: DaisyMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyFX2101;

        public override string Name => "Daisy NX21 01";

    }
}
