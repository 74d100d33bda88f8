/*
 * Relies fully on the inherited fiscal command builder and only forwards the base properties from
 * its constructor.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsFP650PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsFP650PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
