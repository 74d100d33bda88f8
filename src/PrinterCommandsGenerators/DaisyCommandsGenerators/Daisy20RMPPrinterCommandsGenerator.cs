/*
 * Produces raw byte commands for a 32-character non-fiscal printer that has no paper cut. Lines
 * are encoded with the inherited Encoding and end with a 0x0a chunk. Cutting, status, diagnostics
 * and logo requests throw NotSupportedException, and Initialize is left to the base class.
 */
using System;
using System.Text;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class Daisy20RMPPrinterCommandsGenerator : BaseNonFiscalCommandsGenerator
    {
        public Daisy20RMPPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }

        public override int LineLength => 32;

        public override byte[][] MovePaper() => new[] { new byte[] { 0x0a } };

        public override byte[][] WriteNonFiscalLine(string text) => new[]
        {
            Encoding.GetBytes(text), 
            new byte[] {0x0a} 
        };

        public override byte[][] GetStatusBytes() => throw new NotSupportedException();

        public override byte[][] PrintDiagnostics() => throw new NotSupportedException();

        public override byte[][] PrintLogo() => throw new NotSupportedException();

        public override byte[][] CutPaper() => throw new NotSupportedException();
    }
}
