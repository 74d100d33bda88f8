/*
 * Incotex 777 command generator with only a constructor, so every command comes from
 * IncotexFiscalPrinterCommandsGenerator.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.IncotexCommandsGenerators
{
    class Incotex777PrinterCommandsGenerator : IncotexFiscalPrinterCommandsGenerator
    {
        public Incotex777PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
    }
}
