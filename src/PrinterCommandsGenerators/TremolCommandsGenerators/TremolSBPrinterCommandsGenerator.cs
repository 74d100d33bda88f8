/*
 * Adds nothing of its own: the commands come from TremolFiscalPrinterCommandsGenerator, and the
 * constructor only hands baseProperty to it.
 */
using Common.Helpers;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    internal class TremolSBPrinterCommandsGenerator : TremolFiscalPrinterCommandsGenerator
    {
        public TremolSBPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
