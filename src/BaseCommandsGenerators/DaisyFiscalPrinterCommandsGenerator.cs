/*
 * Supplies the command-byte table and refund-reason codes for a fiscal Daisy printer, on top of
 * the framing and sending logic inherited from DaisyBasePrinterCommandsGenerator. Each getter
 * builds a new dictionary on every read, so the tables act as fixed constants rather than shared
 * mutable state. The class is abstract; a concrete device generator derives from it and can
 * override either table again.
 */
using System.Collections.Generic;
using PrinterService.Enums;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Routines for generic DaisyBelFiscalPrinter commands
    /// </summary>
    abstract class DaisyFiscalPrinterCommandsGenerator : DaisyBasePrinterCommandsGenerator
    {
        /// <summary>
        /// Only passes the shared settings to the base class; derived classes call it.
        /// </summary>
        protected DaisyFiscalPrinterCommandsGenerator(Models.BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        { }
        /// <summary>
        /// Maps each supported command to the single command byte placed in the frame; a command
        /// with no entry here has no byte to send. Several commands share one byte: the four
        /// printer-info queries all use 0x5A, OpenFiscalDocument and OpenRefundFiscalDocument both
        /// use 0x30, and WriteFiscalLine and PrintSeparationLine both use 0x36.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands
        {
            get
            {
                // A fresh dictionary is returned on each read, so a caller that changes the result
                // does not affect later reads.
                return new Dictionary<PrinterCommandsEnum, byte>()
                                                {
                                                    {PrinterCommandsEnum.OpenFiscalDocument, 0x30},
                                                    {PrinterCommandsEnum.AddItemToFiscalDocument, 0x31},

                                                    {PrinterCommandsEnum.FiscalPayment, 0x35},
                                                    {PrinterCommandsEnum.WriteFiscalLine, 0x36},
                                                    {PrinterCommandsEnum.CloseFiscalDocument, 0x38},
                                                    {PrinterCommandsEnum.PrintFiscalDuplicate, 0x6D},
                                                    {PrinterCommandsEnum.DailyReport, 0x45},

                                                    {PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, 0x4F},
                                                    {PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, 0x5E},
                                                    {PrinterCommandsEnum.SummaryFiscalFromNumToNum, 0x5F},
                                                    {PrinterCommandsEnum.DetailedFiscalFromNumToNum, 0x49},

                                                    {PrinterCommandsEnum.GetStatusBytes, 0x4A},
                                                    {PrinterCommandsEnum.GetCurrentReceiptInfo, 0x67},
                                                    {PrinterCommandsEnum.GetNumberOfLastPrintedDocument, 0x71},
                                                    {PrinterCommandsEnum.GetCurrentDateTime, 0x3E},
                                                    {PrinterCommandsEnum.MovePaper, 0x2C},

                                                    {PrinterCommandsEnum.OpenNonFiscalDocument, 0x26},
                                                    {PrinterCommandsEnum.CloseNonFiscalDocument, 0x27},
                                                    {PrinterCommandsEnum.WriteNonFiscalLine, 0x2A},
                                                    {PrinterCommandsEnum.MoneyTransfer, 0x46},
                                                    {PrinterCommandsEnum.PrintDiagnostics, 0x47},
                                                    {PrinterCommandsEnum.PrintSeparationLine, 0x36},

                                                    {PrinterCommandsEnum.CancelFiscalDocument, 0x82},

                                                    {PrinterCommandsEnum.GetPrinterSerialNumber, 0x5A},
                                                    {PrinterCommandsEnum.GetPrinterFiscalMemoryNumber, 0x5A},
                                                    {PrinterCommandsEnum.GetPrinterFirmwareRevision, 0x5A},
                                                    {PrinterCommandsEnum.GetPrinterFirmwareDate, 0x5A},
                                                    {PrinterCommandsEnum.SetDateTime, 0x3D},
                                                    {PrinterCommandsEnum.GetLastFiscalRecordDateTime, 0x40},
                                                    {PrinterCommandsEnum.PrintClientInformation, 0x39},

                                                    {PrinterCommandsEnum.OpenRefundFiscalDocument, 0x30},

                                                    {PrinterCommandsEnum.SubTotal, 0x33},

                                                    {PrinterCommandsEnum.Programming, 0x6B},
                                                    {PrinterCommandsEnum.SaleByPLU, 0x3A },
                                                    {PrinterCommandsEnum.ReportsByPLUs, 0x6F }
                                                };
            }
        }
        /// <summary>
        /// Translates a refund reason into the byte the printer receives: Return is 0,
        /// OperatorMistake 1 and ReduceTaxBase 2. The Datecs fiscal table swaps the codes of Return
        /// and OperatorMistake, so the two tables are not interchangeable.
        /// </summary>
        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons
        {
            get
            {
                return new Dictionary<RefundReasonEnum, byte>()
                                                {
                                                    {RefundReasonEnum.Return, 0x00},
                                                    {RefundReasonEnum.OperatorMistake, 0x01},
                                                    {RefundReasonEnum.ReduceTaxBase, 0x02},
                                                };
            }
        }
    }
}
