/*
 * Supplies the reduced command table for a non-fiscal Daisy printer: only status, clock, paper,
 * non-fiscal document, diagnostics, separation-line, serial-number and set-clock commands are
 * listed, so fiscal operations have no byte here. Framing and sending stay in
 * DaisyBasePrinterCommandsGenerator.
 */
using System.Collections.Generic;
using PrinterService.Enums;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Routines for generic DaisyBelNonFiscalPrinter commands
    /// </summary>
    class DaisyNonFiscalPrinterCommandsGenerator : DaisyBasePrinterCommandsGenerator
    {
        /// <summary>
        /// The constructor is protected, so instances come only from derived classes even though
        /// the class is not abstract.
        /// </summary>
        protected DaisyNonFiscalPrinterCommandsGenerator(Models.BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        { }

        /// <summary>
        /// New dictionary on every read; each byte matches the same entry in the Daisy fiscal
        /// table, including 0x36 for PrintSeparationLine.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands
        {
            get
            {
                return new Dictionary<PrinterCommandsEnum, byte>()
                                                {
                                                    {PrinterCommandsEnum.GetStatusBytes, 0x4A },
                                                    {PrinterCommandsEnum.GetCurrentDateTime, 0x3E },
                                                    {PrinterCommandsEnum.MovePaper, 0x2C },

                                                    {PrinterCommandsEnum.OpenNonFiscalDocument, 0x26 },
                                                    {PrinterCommandsEnum.CloseNonFiscalDocument, 0x27 },
                                                    {PrinterCommandsEnum.WriteNonFiscalLine, 0x2A },
                                                    {PrinterCommandsEnum.PrintDiagnostics, 0x47 },
                                                    {PrinterCommandsEnum.PrintSeparationLine, 0x36 },

                                                    {PrinterCommandsEnum.GetPrinterSerialNumber, 0x5A },
                                                    {PrinterCommandsEnum.SetDateTime, 0x3D }
                                                };
            }
        }
    }
}
