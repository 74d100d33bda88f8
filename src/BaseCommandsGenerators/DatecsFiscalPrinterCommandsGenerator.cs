/*
 * Supplies the full fiscal command table and refund-reason codes for Datecs fiscal printers, on
 * top of the framing, trimming and payload building inherited from
 * DatecsBasePrinterCommandsGenerator. Each generator of the base class looks up its byte here
 * through GenerateCommand, so adding or removing an entry turns that operation on or off. Both
 * tables are rebuilt on each read.
 */
using System.Collections.Generic;
using PrinterService.Enums;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Routines for generic DatecsBelFiscalPrinter commands
    /// </summary>
    class DatecsFiscalPrinterCommandsGenerator : DatecsBasePrinterCommandsGenerator
    {
        /// <summary>
        /// Only forwards the shared settings; protected, so only derived classes create instances.
        /// </summary>
        protected DatecsFiscalPrinterCommandsGenerator(Models.BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        { } 

        /// <summary>
        /// Replaces the base table entirely, so entries also needed from it, such as
        /// GetJournalReport with 0x77 and PrintSeparationLine with 0x5C, are repeated here. The
        /// four printer-info queries share 0x5A, and CancelFiscalDocument uses 0x3C and
        /// OpenRefundFiscalDocument 0x2E, unlike the Daisy fiscal table.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands
        {
            get
            {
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
                                                    {PrinterCommandsEnum.PrintSeparationLine, 0x5C},

                                                    {PrinterCommandsEnum.CancelFiscalDocument, 0x3C},

                                                    {PrinterCommandsEnum.GetPrinterSerialNumber, 0x5A},
                                                    {PrinterCommandsEnum.GetPrinterFiscalMemoryNumber, 0x5A},
                                                    {PrinterCommandsEnum.GetPrinterFirmwareRevision, 0x5A},
                                                    {PrinterCommandsEnum.GetPrinterFirmwareDate, 0x5A},
                                                    {PrinterCommandsEnum.SetDateTime, 0x3D},
                                                    {PrinterCommandsEnum.GetLastFiscalRecordDateTime, 0x40},
                                                    {PrinterCommandsEnum.PrintClientInformation, 0x39},

                                                    {PrinterCommandsEnum.OpenRefundFiscalDocument, 0x2E},

                                                    {PrinterCommandsEnum.SubTotal, 0x33},

                                                    {PrinterCommandsEnum.GetJournalReport, 0x77 }
                                                };
            }
        }
        /// <summary>
        /// These bytes end up in the OpenRefundFiscalDocument payload as decimal text, so Return
        /// sends "1", OperatorMistake "0" and ReduceTaxBase "2"; the first two are the reverse of
        /// the Daisy fiscal table. A reason not listed makes OpenRefundFiscalDocument throw
        /// NotSupportedException.
        /// </summary>
        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons
        {
            get
            {
                return new Dictionary<RefundReasonEnum, byte>()
                                                {
                                                    {RefundReasonEnum.Return, 0x01},
                                                    {RefundReasonEnum.OperatorMistake, 0x00},
                                                    {RefundReasonEnum.ReduceTaxBase, 0x02},
                                                };
            }
        }
    }
}
