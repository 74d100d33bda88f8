/*
 * Daisy Perfect S 01 defaults: only the name and enum value are set here; serial/Bluetooth
 * communication and the rest come from the Daisy Mobile base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal class DaisyPerfectS01DefaultConfiguration : DaisyMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyPerfectS01;

        public override string Name => "Daisy Perfect S 01";
    }
}
