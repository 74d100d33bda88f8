/*
 * Names the Daisy Compact M model and links it to its enum value; the connection, country and
 * login defaults all come from the Daisy Mobile base.
 */
using Common.Models;

using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal class DaisyCompactMDefaultPrinterConfiguration : DaisyMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyCompactM;

        public override string Name => "Daisy Compact M";
    }
}
