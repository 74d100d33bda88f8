/*
 * Incotex 181 LQ command generator with only a constructor, so every command comes from
 * IncotexFiscalPrinterCommandsGenerator.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.IncotexCommandsGenerators
{
    class Incotex181LQPrinterCommandsGeneretor : IncotexFiscalPrinterCommandsGenerator
    {
        public Incotex181LQPrinterCommandsGeneretor(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
    }
}
