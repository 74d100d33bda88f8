/*
 * Adds nothing to the shared Daisy fiscal command generation: commands, limits and line lengths
 * are all inherited.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyeXpertSXPrinterCommandsGenerator : DaisyFiscalPrinterCommandsGenerator
    {
        public DaisyeXpertSXPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }
    }
}
