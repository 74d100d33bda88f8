/*
 * ZIT B30 command generator with only a constructor, so every command comes from
 * ZITFiscalPrinterCommandsGenerator.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.ZITCommandsGenerators
{
    class ZITB30PrinterCommandsGenerator : ZITFiscalPrinterCommandsGenerator
    {
        public ZITB30PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
    }
}
