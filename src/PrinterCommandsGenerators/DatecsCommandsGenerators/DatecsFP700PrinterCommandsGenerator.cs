/*
 * Adds nothing to the fiscal command builder, so every command, length and mapping comes from the
 * base class.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsFP700PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsFP700PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }


    }
}
