/*
 * Builds byte commands for 48-column printers on top of BaseNonFiscalCommandsGenerator, matching
 * the 40-column sibling except for LineLength. Each method returns byte chunks for the caller to
 * send. Initialize returns no chunks, and a written line is the encoded text followed by a line
 * feed. Status, diagnostics and logo requests throw NotSupportedException.
 */
using System;
using System.Text;
using PrinterService.Attributes;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.StarCommandsGenerators
{
    [PrinterCommand(PrinterModelEnum.Star_Generic_48)]
    [PrinterCommand(PrinterModelEnum.Star_Generic_48B)]
    [PrinterCommand(PrinterModelEnum.Star_Generic_48C)]
    [PrinterCommand(PrinterModelEnum.Star_Generic_48M)]
    [PrinterCommand(PrinterModelEnum.Star_Generic_48L)]
    internal class StarGeneric48PrinterCommandsGenerators : BaseNonFiscalCommandsGenerator
    {
        public StarGeneric48PrinterCommandsGenerators(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// Only reported to callers; nothing in this class trims or wraps to 48 characters.
        /// </summary>
        public override int LineLength => 48;

        public override byte[][] CutPaper()
        {
            return new byte[][] { new byte[] { 0x1b, 0x64, 0x02, 0x32 } };
        }

        /// <summary>
        /// An empty outer array, not null: initialization emits nothing.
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
        /// Encodes the text with the inherited Encoding as one chunk and adds a separate 0x0a
        /// (ASCII line feed) chunk; no length check is made.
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
