/*
 * Adds nothing of its own: commands and payment codes come from
 * TremolReworkedBasePrinterCommandsGenerator, and the constructor forwards baseProperty.
 */
using Common.Helpers;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    internal class TremolSKLV2PrinterCommandsGenerator : TremolReworkedBasePrinterCommandsGenerator
    {
        public TremolSKLV2PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
