/*
 * Incotex 300S KLQ command generator with only a constructor, so every command comes from
 * IncotexFiscalPrinterCommandsGenerator.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.IncotexCommandsGenerators
{
    class Incotex300SKLQPrinterCommandsGenerator : IncotexFiscalPrinterCommandsGenerator
    {
        public Incotex300SKLQPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
    }
}
