/*
 * Daisy Perfect SA defaults: only the name and enum value are set here; serial/Bluetooth
 * communication and the rest come from the Daisy Mobile base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal class DaisyPerfectSADefaultConfiguration : DaisyMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyPerfectSA;

        public override string Name => "Daisy Perfect SA";
    }
}
