/*
 * Supplies the complete command-byte map and the refund reason codes that the shared
 * packet-building methods of IncotexBasePrinterCommandsGenerator look up. It replaces the base
 * class's shorter map rather than adding to it.
 */
using System.Collections.Generic;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Фискален команден генератор за Incotex принтери
    /// </summary>
    internal class IncotexFiscalPrinterCommandsGenerator : IncotexBasePrinterCommandsGenerator
    {
        /// <summary>
        /// Protected, so only a derived generator can create one; it passes the adapter to the base
        /// class.
        /// </summary>
        protected IncotexFiscalPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// Several commands share one byte. Opening a sale, an invoice and a refund all use 48, and
        /// the four printer-information queries use 90 and all send "1", producing the same packet.
        /// PrintLogo and PrintFiscalBarcode are not listed, so GenerateCommand throws
        /// NotSupportedException for them.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands => 
            new Dictionary<PrinterCommandsEnum, byte>
        {
            [PrinterCommandsEnum.OpenFiscalDocument] = 48,
            [PrinterCommandsEnum.OpenFiscalInvoiceDocument] = 48,
            [PrinterCommandsEnum.AddItemToFiscalDocument] = 49,
            [PrinterCommandsEnum.FiscalPayment] = 53,
            [PrinterCommandsEnum.WriteFiscalLine] = 54,
            [PrinterCommandsEnum.CloseFiscalDocument] = 56,
            [PrinterCommandsEnum.PrintFiscalDuplicate] = 109,
            [PrinterCommandsEnum.DailyReport] = 69,
            [PrinterCommandsEnum.SummaryFiscalReportFromDateToDate] = 79,
            [PrinterCommandsEnum.DetailedFiscalReportFromDateToDate] = 94,
            [PrinterCommandsEnum.SummaryFiscalFromNumToNum] = 95,
            [PrinterCommandsEnum.DetailedFiscalFromNumToNum] = 73,
            [PrinterCommandsEnum.GetStatusBytes] = 74,
            [PrinterCommandsEnum.GetCurrentReceiptInfo] = 103,
            [PrinterCommandsEnum.GetNumberOfLastPrintedDocument] = 113,
            [PrinterCommandsEnum.GetCurrentDateTime] = 62,
            [PrinterCommandsEnum.MovePaper] = 44,
            [PrinterCommandsEnum.OpenNonFiscalDocument] = 38,
            [PrinterCommandsEnum.CloseNonFiscalDocument] = 39,
            [PrinterCommandsEnum.WriteNonFiscalLine] = 42,
            [PrinterCommandsEnum.MoneyTransfer] = 70,
            [PrinterCommandsEnum.PrintDiagnostics] = 71,
            [PrinterCommandsEnum.PrintSeparationLine] = 92,
            [PrinterCommandsEnum.CancelFiscalDocument] = 60,
            [PrinterCommandsEnum.GetPrinterSerialNumber] = 90,
            [PrinterCommandsEnum.GetPrinterFiscalMemoryNumber] = 90,
            [PrinterCommandsEnum.GetPrinterFirmwareRevision] = 90,
            [PrinterCommandsEnum.GetPrinterFirmwareDate] = 90,
            [PrinterCommandsEnum.SetDateTime] = 61,
            [PrinterCommandsEnum.GetLastFiscalRecordDateTime] = 64,
            [PrinterCommandsEnum.PrintClientInformation] = 57,

            [PrinterCommandsEnum.OpenRefundFiscalDocument] = 48,
            [PrinterCommandsEnum.SubTotal] = 51,
        };

        /// <summary>
        /// Only these three reasons pass OpenRefundFiscalDocument's check. There each byte is
        /// written as a character, twice.
        /// </summary>
        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons =>
        new Dictionary<RefundReasonEnum, byte>
        {
            {RefundReasonEnum.Return,      0x53},
            {RefundReasonEnum.OperatorMistake,      0x52},
            {RefundReasonEnum.ReduceTaxBase,      0x56}
        };

    }
}
