/*
 * Gives the DP05 model its own generator type that adds nothing to
 * DatecsFiscalPrinterCommandsGenerator and passes the shared property generator to the base.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Helpers;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsDP05PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsDP05PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }
    }
}
