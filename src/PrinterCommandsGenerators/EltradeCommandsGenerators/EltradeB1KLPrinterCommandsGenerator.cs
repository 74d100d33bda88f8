/*
 * Eltrade B1 KL command generator with only a constructor, so all behaviour is inherited from
 * EltradeFiscalPrinterCommandsGenerator.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.EltradeCommandsGenerators
{
    class EltradeB1KLPrinterCommandsGenerator : EltradeFiscalPrinterCommandsGenerator
    {
        public EltradeB1KLPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
    }
}
