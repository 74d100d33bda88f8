/*
 * Adds nothing of its own: every command comes from TremolFiscalPrinterCommandsGenerator, and the
 * constructor only forwards baseProperty.
 */
using Common.Helpers;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    internal class TremolM23PrinterCommandsGenerator : TremolFiscalPrinterCommandsGenerator
    {
        public TremolM23PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
