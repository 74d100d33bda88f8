/*
 * Produces raw byte commands for a 32-character non-fiscal printer. Initialize sends three chunks
 * in order: the inherited SetDefault and SetDefaultFontSize sequences, then this class's own
 * three-byte SetEncoding sequence. Lines are encoded with the inherited Encoding and end with a
 * 0x0a chunk. Cutting, status, diagnostics and logo requests throw NotSupportedException.
 */
using System;
using System.Text;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

#pragma warning disable 1591

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyRPP02NPrinterCommandsGenerator : BaseNonFiscalCommandsGenerator
    {
        public DaisyRPP02NPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }

        public override int LineLength => 32;

        public override byte[][] MovePaper() => new[] { new byte[] { 0x0a } };

        protected override byte[] SetEncoding() => new byte[] {0x1B, 0x74, 0x07};

        public override byte[][] WriteNonFiscalLine(string text) => new[]
        {
            Encoding.GetBytes(text), 
            new byte[] {0x0a} 
        };

        public override byte[][] GetStatusBytes() => throw new NotSupportedException();

        public override byte[][] PrintDiagnostics() => throw new NotSupportedException();

        public override byte[][] PrintLogo() => throw new NotSupportedException();

        public override byte[][] CutPaper() => throw new NotSupportedException();

        public override byte[][] Initialize() => new[] { SetDefault(), SetDefaultFontSize(), SetEncoding() };
    }
}
