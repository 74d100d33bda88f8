/*
 * Reuses DatecsFiscalPrinterCommandsGenerator as is, except that non-fiscal lines are 40
 * characters wide through the NonFiscalLineLenght override.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Helpers;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsDP150PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsDP150PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }

        public override int NonFiscalLineLenght => 40;
    }
}
