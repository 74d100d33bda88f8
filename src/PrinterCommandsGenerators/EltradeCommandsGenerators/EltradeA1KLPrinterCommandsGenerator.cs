/*
 * Eltrade A1 KL command generator that adds nothing of its own: every command and setting comes
 * from EltradeFiscalPrinterCommandsGenerator.
 */
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.BaseCommandsGenerators;

namespace PrinterService.PrinterCommandsGenerators.EltradeCommandsGenerators
{
    class EltradeA1KLPrinterCommandsGenerator : EltradeFiscalPrinterCommandsGenerator
    {
        public EltradeA1KLPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
    }
}
