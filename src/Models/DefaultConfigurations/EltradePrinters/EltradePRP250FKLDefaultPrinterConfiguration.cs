/*
 * Eltrade PRP-250 FKL model entry on the Eltrade static defaults. It replaces the inherited
 * operator password "1" with "0", while keeping user code "1" and the 115200-baud serial link.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.EltradePrinters
{
    class EltradePRP250FKLDefaultPrinterConfiguration : EltradeStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.EltradePRP250FKL;
        
        public override string Name => "Eltrade PRP-250 FKL";

        public override string UserPassword => "0";

    }
}
