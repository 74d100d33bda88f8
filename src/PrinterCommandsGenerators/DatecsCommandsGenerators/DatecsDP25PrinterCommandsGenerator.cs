/*
 * Gives the DP25 model its own generator type that adds nothing to
 * DatecsFiscalPrinterCommandsGenerator and passes the shared property generator to the base.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Helpers;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsDP25PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsDP25PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }
    }
}
