/*
 * Uses the shared fiscal command builder unchanged for this model and passes the base properties
 * straight to its constructor.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsFP550PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsFP550PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }


    }
}
