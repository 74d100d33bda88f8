/*
 * Produces raw byte sequences for a 40-column non-fiscal receipt printer on top of the base
 * non-fiscal generator. Text lines, line feeds, a paper cut and an encoding setup are supported.
 * The status, diagnostics and logo commands throw.
 */
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using System;
using System.Text;
using Common.Resources;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.EpsonCommandsGenerators
{
    class EpsonGeneric40PrinterCommandsGenerator : BaseNonFiscalCommandsGenerator
    {

        public EpsonGeneric40PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        #region Overrides
        public override int LineLength
        {
            get
            {
                return 40;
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
            // The bytes that WriteNonFiscalLine gets from the inherited Encoding must agree with
            // what these bytes set on the device.
            return new byte[] { 27, 116, 17 };
        }


        public override byte[][] MovePaper()
        {
            return new byte[][] { new byte[] { 0x0A } };
        }

        public override byte[][] WriteNonFiscalLine(string text)
        {
            // Returns two arrays: the encoded text, then a line feed. The text is not cut to
            // LineLength here, so longer input is sent whole.
            return new byte[][] { Encoding.GetBytes(text), new byte[] { 0x0A } };
        }

        public override byte[][] GetStatusBytes()
        {
            // Throws, as do PrintDiagnostics and PrintLogo, so callers must not rely on these for
            // this printer.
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
