/*
 * Daisy Perfect M 01 defaults: only the name and enum value are set here, and serial/LAN
 * communication and the other settings come from the Daisy Static base.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal class DaisyPerfectM01DefaultConfiguration:DaisyStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyPerfectM01;

        public override string Name => "Daisy Perfect M 01";
    }
}
