/*
 * Uses the shared Daisy fiscal command generation with narrower limits: 36-character lines, 32
 * characters for non-fiscal text and client data, and 47 for a fiscal item name.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyFX1200CPrinterCommandGenerator : DaisyFiscalPrinterCommandsGenerator
    {
        public override int LineLength => 36;

        public override int NonFiscalLineLenght => 32;

        public override int ClientInfoDataLength => 32;

        public override int MaxGoodFiscalNameLength => 47;

        public DaisyFX1200CPrinterCommandGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) {}
    }
}
