/*
 * Builds raw byte commands for a 40-column printer family on top of
 * BaseNonFiscalCommandsGenerator. Each method returns byte chunks for the caller to send. Cutting
 * uses a two-byte sequence, unlike the four-byte one in the 40- and 48-column siblings that
 * accompany this class. Written lines are encoded text plus a line feed. Status, diagnostics and
 * logo requests throw NotSupportedException.
 */
using System;
using System.Text;
using PrinterService.Attributes;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.ZonerichCommandsGenerators
{
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_40C)]
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_40M)]
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_40L)]
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_40B)]
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_40)]
    internal class ZonerichGeneric40PrinterCommandsGenerators : BaseNonFiscalCommandsGenerator
    {
        public ZonerichGeneric40PrinterCommandsGenerators(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        public override int LineLength => 40;

        /// <summary>
        /// A single two-byte chunk; no paper feed is added before the cut.
        /// </summary>
        public override byte[][] CutPaper()
        {
            return new byte[][] { new byte[] { 0x1b, 0x69 } };
        }

        protected override byte[] SetEncoding()
        {
            return new byte[] { 0x1b, 0x74, 17 };
        }

        public override byte[][] MovePaper()
        {
            return new byte[][] { new byte[] { 0x0a } };
        }

        /// <summary>
        /// Returns the text bytes from the inherited Encoding and a separate 0x0a (ASCII line feed)
        /// chunk; text is not wrapped or trimmed.
        /// </summary>
        public override byte[][] WriteNonFiscalLine(string text)
        {
            return new byte[][] { this.Encoding.GetBytes(text), new byte[] { 0x0a } };
        }

        public override byte[][] GetStatusBytes()
        {
            throw new NotSupportedException();
        }

        public override byte[][] PrintDiagnostics()
        {
            throw new NotSupportedException();
        }

        public override byte[][] PrintLogo()
        {
            throw new NotSupportedException();
        }
    }
}
