/*
 * Gives the DP35 model its own generator type that adds nothing to
 * DatecsFiscalPrinterCommandsGenerator and passes the shared property generator to the base.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Helpers;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsDP35PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsDP35PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }
    }
}
