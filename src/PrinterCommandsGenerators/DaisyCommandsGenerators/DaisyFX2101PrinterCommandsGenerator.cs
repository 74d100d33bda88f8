/*
 * Uses the shared Daisy fiscal command generation unchanged, inheriting every command, limit and
 * line length.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyFX2101PrinterCommandsGenerator : DaisyFiscalPrinterCommandsGenerator
    {
        public DaisyFX2101PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }
    }
}
