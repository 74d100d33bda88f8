/*
 * Eltrade generator for the Epson TM-T810F KL model. It inherits every command and overrides only
 * the line, non-fiscal line and item-name lengths, setting them to 54, 46 and 60.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.EltradeCommandsGenerators
{
    class EltradeEpsonTMT810FKLPrinterCommandsGenerator : EltradeFiscalPrinterCommandsGenerator
    {
        public EltradeEpsonTMT810FKLPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        public override int LineLength => 54;

        public override int NonFiscalLineLenght => 46;

        public override int MaxGoodFiscalNameLength => 60;
    }
}
