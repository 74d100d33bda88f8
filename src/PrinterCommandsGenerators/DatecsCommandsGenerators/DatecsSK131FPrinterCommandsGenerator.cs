/*
 * Takes every fiscal command and line length from the base builder, with the constructor
 * forwarding the base properties unchanged.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsSK131FPrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsSK131FPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

    }
}
