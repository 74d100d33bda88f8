/*
 * Sends raw bytes to a 48-column non-fiscal receipt printer through the base non-fiscal generator:
 * text lines, line feeds, a paper cut and an encoding setup. Status, diagnostics and logo requests
 * throw NotSupportedException.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using System;
using System.Text;
using Common.Resources;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.EpsonCommandsGenerators
{
    class EpsonGeneric48PrinterCommandsGenerator : BaseNonFiscalCommandsGenerator
    {

        public EpsonGeneric48PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        #region Overrides
        public override int LineLength
        {
            get
            {
                return 48;
            }
        }



        public override byte[][] Initialize()
        {
            return new byte[][] { };
        }

        public override byte[][] CutPaper()
        {

            return new byte[][] { new byte[] { 0x1d, 0x56, 0x41 } };
        }

        protected override byte[] SetEncoding()
        {
            return new byte[] { 27, 116, 17 };
        }


        public override byte[][] MovePaper()
        {
            // A single line feed, the same byte WriteNonFiscalLine adds after each line.
            return new byte[][] { new byte[] { 0x0A } };
        }

        public override byte[][] WriteNonFiscalLine(string text)
        {
            // The inherited Encoding turns the text into bytes, with no cut to the 48-column
            // width.
            return new byte[][] { Encoding.GetBytes(text), new byte[] { 0x0A } };
        }

        public override byte[][] GetStatusBytes()
        {
            // Throws; PrintDiagnostics and PrintLogo below do the same.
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
        #endregion


    }
}
