/*
 * Adapts the non-fiscal base generator to Datecs printers that take raw device bytes: it picks the
 * code page number for the configured encoding, feeds paper with a bare line feed and rejects
 * paper cutting. The class is abstract; concrete models derive from it.
 */
using System;
using PrinterService.Enums;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Routines for generic DatecsBelNonFiscalPrinter commands
    /// </summary>
    abstract class DatecsNonFiscalPrinterCommandsGenerator : BaseNonFiscalCommandsGenerator
    {
        protected DatecsNonFiscalPrinterCommandsGenerator(Models.BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        { } 

        /// <summary>
        /// ESC/POS command prefixes.
        /// </summary>
        protected const byte ESC = 0x1B, GS = 0x1D;

        /// <summary>
        /// Computed on first read and kept in encodingPresentation, so later reads return the
        /// cached value even if encoding changes. Windows-1251 yields 17, any other encoding 9.
        /// </summary>
        protected override byte EncodingPresentation
        {
            get
            {
                if (!encodingPresentation.HasValue)
                {
                    switch (this.encoding)
                    {
                        case EncodingEnum.Windows1251:
                            {
                                this.encodingPresentation = 17;
                            }
                            break;
                        default:
                            {
                                this.encodingPresentation = 9;
                            }
                            break;
                    }
                }
                return encodingPresentation.Value;
            }
        }

        /// <summary>
        /// Returns the single raw byte 0x0A with no frame, checksum or sequence number, unlike the
        /// framed Datecs fiscal commands.
        /// </summary>
        public override byte[][] MovePaper()
        {
            return new byte[][] { new byte[] { 0x0A } };
        }

        /// <summary>
        /// Always throws NotSupportedException.
        /// </summary>
        public override byte[][] CutPaper()
        {
            throw new NotSupportedException();
        }
    }
}
