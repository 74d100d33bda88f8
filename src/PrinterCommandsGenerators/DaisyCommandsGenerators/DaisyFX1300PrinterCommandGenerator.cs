/*
 * Uses the shared Daisy fiscal command generation with wider limits: 48-character lines, 44
 * characters for non-fiscal text and 43 for client data. The item name length and all commands
 * come from DaisyFiscalPrinterCommandsGenerator.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyFX1300PrinterCommandGenerator : DaisyFiscalPrinterCommandsGenerator
    {
        public DaisyFX1300PrinterCommandGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }

        public override int LineLength
        {
            get
            {
                return 48;
            }
        }

        public override int NonFiscalLineLenght
        {
            get
            {
                return 44;
            }
        }
        public override int ClientInfoDataLength
        {
            get
            {
                return 43;
            }
        }
    }
}
