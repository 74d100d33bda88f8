/*
 * Builds raw byte commands for a printer 48 characters wide, through the non-fiscal generator
 * base. Each method returns its output as an array of byte blocks, and a method with nothing to
 * send returns an empty array.
 */
using Common.Helpers;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators;
using System;
using System.Text;

namespace PrinterService.PrinterCommandsGenerators.CitizenCommandsGenerators
{
	internal class CitizenGeneric48PrinterCommandsGenerator : BaseNonFiscalCommandsGenerator
	{
		public CitizenGeneric48PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
		{
		}
		public override int LineLength { get => 48; }
		public override byte[][] Initialize() => new byte[0][];
		public override byte[][] CutPaper() => new byte[][] { new byte[] { 27, 109} };
		public override byte[][] MovePaper() => new byte[][] { new byte[] { 10 } };
		/// <summary>
		/// Text is encoded with the configured encoding and followed by a line feed; lines longer
		/// than LineLength are not split here.
		/// </summary>
		public override byte[][] WriteNonFiscalLine(string text) => new byte[][] { this.Encoding.GetBytes(text), new byte[] { 10 } };
		/// <summary>
		/// Status, diagnostics and logo are unsupported and throw.
		/// </summary>
		public override byte[][] GetStatusBytes() => throw new NotSupportedException();
		public override byte[][] PrintDiagnostics() => throw new NotSupportedException();
		public override byte[][] PrintLogo() => throw new NotSupportedException();
	}
}
