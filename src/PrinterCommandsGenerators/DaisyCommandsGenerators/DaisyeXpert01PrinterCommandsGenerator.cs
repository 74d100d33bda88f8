/*
 * Uses the shared Daisy fiscal command generation unchanged, inheriting every command, limit and
 * line length.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyeXpert01PrinterCommandsGenerator: DaisyFiscalPrinterCommandsGenerator
    {
        public DaisyeXpert01PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }
    }
}
