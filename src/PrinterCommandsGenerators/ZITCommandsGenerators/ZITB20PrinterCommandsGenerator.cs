/*
 * ZIT B20 command generator with only a constructor, so every command comes from
 * ZITFiscalPrinterCommandsGenerator.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.ZITCommandsGenerators
{
    class ZITB20PrinterCommandsGenerator : ZITFiscalPrinterCommandsGenerator
    {
        public ZITB20PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
    }
}
