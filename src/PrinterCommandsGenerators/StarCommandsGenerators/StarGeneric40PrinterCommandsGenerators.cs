/*
 * Builds raw byte commands for 40-column printers on top of BaseNonFiscalCommandsGenerator. Each
 * method returns an array of byte chunks rather than sending anything itself. Initialize yields no
 * chunks, and line writing encodes text with the inherited Encoding and ends it with a line feed.
 * Status, diagnostics and logo printing throw NotSupportedException.
 */
using System;
using System.Text;
using PrinterService.Attributes;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.StarCommandsGenerators
{
    [PrinterCommand(PrinterModelEnum.Star_Generic_40C)]
    [PrinterCommand(PrinterModelEnum.Star_Generic_40M)]
    [PrinterCommand(PrinterModelEnum.Star_Generic_40L)]
    [PrinterCommand(PrinterModelEnum.Star_Generic_40B)]
    [PrinterCommand(PrinterModelEnum.Star_Generic_40)]
    internal class StarGeneric40PrinterCommandsGenerators : BaseNonFiscalCommandsGenerator
    {
        public StarGeneric40PrinterCommandsGenerators(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// The column count callers can read; this class itself never wraps or cuts text to fit it.
        /// </summary>
        public override int LineLength => 40;

        public override byte[][] CutPaper()
        {
            return new byte[][] { new byte[] { 0x1b, 0x64, 0x02, 0x32 } };
        }

        /// <summary>
        /// Returns an empty outer array rather than null, so no bytes are produced for
        /// initialization.
        /// </summary>
        public override byte[][] Initialize()
        {
            return new byte[0][];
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
        /// Two chunks: the text bytes from the inherited Encoding, then 0x0a (ASCII line feed).
        /// Text longer than LineLength is passed through unchanged.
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
