/*
 * Uses the inherited fiscal command builder as is and only passes the base properties through its
 * constructor.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsSK121FPrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsSK121FPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
