/*
 * Uses the shared Daisy fiscal command generation unchanged, inheriting every command, limit and
 * line length.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyCompactSPrinterCommandsGenerator : DaisyFiscalPrinterCommandsGenerator
    {
        public DaisyCompactSPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }
    }
}
