/*
 * Builds byte commands on top of BaseNonFiscalCommandsGenerator with the same chunks as the
 * 40-column sibling above: a two-byte cut, a line feed for moving paper, and encoded text plus a
 * line feed for each line. Status, diagnostics and logo printing throw NotSupportedException.
 */
using System;
using System.Text;
using PrinterService.Attributes;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.ZonerichCommandsGenerators
{
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_48)]
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_48B)]
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_48C)]
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_48M)]
    [PrinterCommand(PrinterModelEnum.Zonerich_Generic_48L)]
    internal class ZonerichGeneric48PrinterCommandsGenerators : BaseNonFiscalCommandsGenerator
    {
        public ZonerichGeneric48PrinterCommandsGenerators(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        public override int LineLength => 40;

        /// <summary>
        /// One two-byte chunk with no feed before the cut.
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
        /// Two chunks: the bytes of the text in the inherited Encoding, then 0x0a (ASCII line
        /// feed). No length check is made.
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
