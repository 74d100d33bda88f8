/*
 * Produces raw byte commands for a 40-character non-fiscal printer, each method returning an array
 * of byte chunks. Initialize returns an empty array, so nothing is sent at start. Lines and paper
 * moves end with a 0x0a byte, and status, diagnostics and logo requests throw
 * NotSupportedException.
 */
using System;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.CitizenCommandsGenerators
{
    internal class CitizenGeneric40PrinterCommandsGenerator : BaseNonFiscalCommandsGenerator
    {
        public CitizenGeneric40PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }

        public override int LineLength => 40;

        public override byte[][] Initialize() => new byte[0][];

        public override byte[][] CutPaper() => new[] { new byte[] { 0x1b, 0x6d } };

        public override byte[][] MovePaper() => new[] { new byte[] { 0x0a } };

        /// <summary>
        /// The text is encoded with the inherited Encoding as one chunk, and the 0x0a ending
        /// follows as a separate chunk.
        /// </summary>
        public override byte[][] WriteNonFiscalLine(string text) => new[]
        {
            Encoding.GetBytes(text), 
            new byte[] {0x0a} 
        };

        public override byte[][] GetStatusBytes() => throw new NotSupportedException();

        public override byte[][] PrintDiagnostics() => throw new NotSupportedException();

        public override byte[][] PrintLogo() => throw new NotSupportedException();
    }
}
