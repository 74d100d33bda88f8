/*
 * Declares a contract for turning printer operations into raw command bytes, and every method
 * returns a byte[][], so one call may yield several separate byte arrays for the caller to send.
 * Its properties expose per-device limits such as line and name lengths, the tax-group and payment
 * characters, a text encoding, and dictionaries that map the shared command, payment and
 * refund-reason enums onto one implementation's byte or char codes. GetJournalNextRecord takes no
 * arguments, so any position it continues from is not passed in by the caller.
 */
using Common.Encodings;
using PrinterService.Enums;
using PrinterService.Models;
using System;
using System.Collections.Generic;

namespace PrinterService.Interfaces
{
    public interface IPrinterCommandsGenerator
    {
        BasePropertyCommandGenerator _baseProperty { get; }
        int LineLength { get; }
        int ClientInfoDataLength { get; }
        int MaxGoodFiscalNameLength { get; }
        int NonFiscalLineLenght { get; }
        char[] VATGroups { get; }
        char[] VATGroupsNonFiscal { get; }
        BaseEncoding Encoding { get; }
        /// <summary>
        /// Nullable, so an implementation can report that it uses no separator character at all.
        /// </summary>
        char? Separator { get; }
        EncodingEnum[] SupportedEncodings { get; }
        /// <summary>
        /// Indexing an IDictionary with a missing key throws KeyNotFoundException, so check with
        /// ContainsKey or TryGetValue when a type may be unsupported.
        /// </summary>
        IDictionary<PaymentEnum, char> SupportedPaymentTypes { get; }
        IDictionary<RefundReasonEnum, byte> SupportedRefundReasons { get; }
        IDictionary<PrinterCommandsEnum, byte> Commands { get; }

        byte[][] PlaySound(string notes = null);
        byte[][] Initialize();
        byte[][] CutPaper();
        /// <summary>
        /// qtty is nullable, so the quantity can be omitted, and taxGroup is a single char, the
        /// same type as the entries of VATGroups.
        /// </summary>
        byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent);
        byte[][] CancelFiscalDocument();
        byte[][] CloseFiscalDocument();
        byte[][] CloseNonFiscalDocument();
        byte[][] DailyReport(bool clearData);
        byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate);
        byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum);
        byte[][] FiscalPayment(PaymentEnum paymentType, decimal amount = 0);
        byte[][] GetCurrentReceiptInfo();
        byte[][] GetDateTime();
        byte[][] GetLastFiscalRecordDateTime();
        byte[][] GetNumberOfLastPrintedDocument();
        byte[][] GetPrinterSerialNumber();
        byte[][] GetPrinterFiscalMemoryNumber();
        byte[][] GetPrinterFirmwareDate();
        byte[][] GetPrinterFirmwareRevision();
        byte[][] GetStatusBytes();
        byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password);
        byte[][] MovePaper();
        byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber);
        /// <summary>
        /// Overload without unicSaleNumber, for callers that have no sale number.
        /// </summary>
        byte[][] OpenFiscalDocument(string clerkNumber, string password);
        byte[][] PrintSubTotal(decimal discount);
        byte[][] OpenRefundFiscalDocument(string clerkNumber, string password,
            string unicSaleNumber, string receiptNumber, DateTime receiptDate,
            string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return);
        byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType,
            string sellerName, string receiverName, string clientName, string taxNumber, string address);
        byte[][] OpenNonFiscalDocument(string clerkNumber, string password);
        byte[][] PrintDiagnostics();
        byte[][] PrintFiscalBarcode();
        byte[][] PrintFiscalDuplicate();
        byte[][] PrintLogo();
        byte[][] SetDateTime(DateTime dt, string format = null);
        byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate);
        byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum);
        byte[][] WriteFiscalLine(string text);
        byte[][] WriteNonFiscalLine(string text);
        // Journal
        byte[][] GetJournalFirstRecord(DateTime startDate, DateTime endDate);
        byte[][] GetJournalNextRecord();

        /// <summary>
        /// Both type parameters are unconstrained, so any command and value types compile against
        /// this method.
        /// </summary>
        byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value);
    }
}
