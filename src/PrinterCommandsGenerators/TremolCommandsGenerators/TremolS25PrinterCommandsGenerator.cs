/*
 * Adds nothing of its own: every command is inherited from TremolFiscalPrinterCommandsGenerator,
 * and the constructor simply forwards baseProperty.
 */
using Common.Helpers;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    internal class TremolS25PrinterCommandsGenerator : TremolFiscalPrinterCommandsGenerator
    {
        public TremolS25PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
