/*
 * Default settings for the Daisy 20RMP: everything comes from the Daisy Mobile base, except the
 * name, the enum value and IsFiscal, which is false.
 */
using PrinterService.Enums;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal  class Daisy20RMPDefaultPrinterConfiguration:DaisyMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.Daisy20RMP;

        public override bool IsFiscal => false;

        public override string Name => "Daisy 20RMP";
    }
}
