/*
 * Non-fiscal command generator for a 48-column printer that emits raw byte sequences for a paper
 * cut, a line feed and a text line. It rejects status, diagnostics and logo requests with
 * NotSupportedException.
 */
using Common.Enums;
using PrinterService.Enums;
using PrinterService.Models;
using System;
using System.Text;
using PrinterService.BaseCommandsGenerators;

namespace PrinterService.PrinterCommandsGenerators._3LogicCommandsGenerator
{
    class _3LogicA80PrinterCommandsGenerator : BaseNonFiscalCommandsGenerator
    {
        public override int LineLength => 48;

        public _3LogicA80PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// The cut is one fixed two-byte command with no parameters.
        /// </summary>
        public override byte[][] CutPaper()
        {
            return new byte[][]
                   {
                        new byte[] { 0x1B, 0x6D }
                   };
        }

        public override byte[][] MovePaper()
        {
            return new byte[][]
                   {
                        new byte[]{ 0x0a }
                   };
        }

        /// <summary>
        /// Returns two chunks: the text encoded with the generator's Encoding, and a separate line
        /// feed. The text is not trimmed or wrapped to LineLength here.
        /// </summary>
        public override byte[][] WriteNonFiscalLine(string text)
        {
            return new byte[][] { Encoding.GetBytes(text), new byte[] { 0x0A } };
        }

        /// <summary>
        /// Status, diagnostics and logo all throw, so callers must not send these requests to this
        /// model.
        /// </summary>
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
