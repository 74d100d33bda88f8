/*
 * Adds nothing of its own: all commands are inherited from TremolFiscalPrinterCommandsGenerator,
 * and the constructor passes baseProperty through.
 */
using Common.Helpers;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    internal class TremolS21PrinterCommandsGenerator : TremolFiscalPrinterCommandsGenerator
    {
        public TremolS21PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
