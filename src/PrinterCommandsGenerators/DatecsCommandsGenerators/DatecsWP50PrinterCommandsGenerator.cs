/*
 * Keeps all behaviour of the fiscal command builder for this model, and the constructor only hands
 * the base properties on.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsWP50PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsWP50PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

    }
}
