/*
 * Eltrade A3 command generator that keeps every inherited command. It fixes the line, non-fiscal
 * line and item-name lengths at 54, 46 and 60 in place of the base values.
 */
using PrinterService.Enums;
using PrinterService.Models;
using Common.Helpers;
using Common.Resources;
using PrinterService.BaseCommandsGenerators;

namespace PrinterService.PrinterCommandsGenerators.EltradeCommandsGenerators
{
    class EltradeA3CommandsGenerator : EltradeFiscalPrinterCommandsGenerator
    {
        public EltradeA3CommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        public override int LineLength => 54;

        public override int NonFiscalLineLenght => 46;

        public override int MaxGoodFiscalNameLength => 60;
    }
}
