/*
 * Adds no behavior: every command comes from TremolFiscalPrinterCommandsGenerator, and the
 * constructor only forwards baseProperty.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    internal class TremolA19PlusPrinterCommandsGenerator : TremolFiscalPrinterCommandsGenerator
    {
        public TremolA19PlusPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
