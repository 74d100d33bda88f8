/*
 * Eltrade Epson TMT-810 FKL model entry built on the Eltrade static defaults (Bulgaria, serial at
 * 115200 baud). Besides type and name, it reports AutoCutter as true, overriding the inherited
 * value.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.EltradePrinters
{
    class EltradeEpsonTMT810FKLDefaultPrinterConfiguration : EltradeStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.EltradeEpsonTMT810FKL;
        public override string Name => "Eltrade Epson TMT-810 FKL";
        public override bool AutoCutter => true;
    }

}
