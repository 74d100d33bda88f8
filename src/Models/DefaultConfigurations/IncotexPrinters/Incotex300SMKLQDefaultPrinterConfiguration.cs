/*
 * Incotex-300SMKLQ model entry, shaped like the 300SKLQ one: it uses the Incotex static defaults
 * and adds its own type, its name and AutoCutter set to true.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.IncotexPrinters
{
    class Incotex300SMKLQDefaultPrinterConfiguration : IncotexStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.Incotex300SMKLQ;
        public override string Name => "Incotex-300SMKLQ";
        public override bool AutoCutter => true;
    }
}
