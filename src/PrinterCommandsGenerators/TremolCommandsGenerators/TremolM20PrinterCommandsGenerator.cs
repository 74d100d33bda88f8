/*
 * Adds nothing of its own: all commands are inherited from TremolFiscalPrinterCommandsGenerator,
 * and the constructor just forwards baseProperty.
 */
using Common.Helpers;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    internal class TremolM20PrinterCommandsGenerator : TremolFiscalPrinterCommandsGenerator
    {
        public TremolM20PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
