/*
 * Incotex 300SM KLQ command generator with only a constructor, so every command comes from
 * IncotexFiscalPrinterCommandsGenerator.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.IncotexCommandsGenerators
{
    class Incotex300SMKLQPrinterCommandsGenerator : IncotexFiscalPrinterCommandsGenerator
    {
        public Incotex300SMKLQPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
    }
}
