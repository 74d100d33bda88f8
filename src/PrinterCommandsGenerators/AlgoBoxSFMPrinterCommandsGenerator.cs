/*
 * Command generator for one printer model, built on BaseCommandsGenerator. It takes its shared
 * settings through the constructor and lists Windows-1251 as its one supported encoding.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators;
using PrinterService.BaseCommandsGenerators;

namespace PrinterService.PrinterCommandsGenerators
{
    class AlgoBoxSFMPrinterCommandsGenerator : BaseCommandsGenerator
    {
        /// <summary>
        /// The property generator goes straight to the base class. This class adds no state of its
        /// own.
        /// </summary>
        public AlgoBoxSFMPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        public override int LineLength => throw new NotImplementedException();

        public override int NonFiscalLineLenght => throw new NotImplementedException();

        public override int MaxGoodFiscalNameLength => throw new NotImplementedException();

        /// <summary>
        /// A new one-element array is built on every read, so changing the returned array does not
        /// affect later reads.
        /// </summary>
        public override EncodingEnum[] SupportedEncodings => new[] { EncodingEnum.Windows1251 };

        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes => throw new NotImplementedException();

        public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes => throw new NotImplementedException();

        public override IDictionary<PrinterCommandsEnum, byte> Commands => throw new NotImplementedException();

        public override int ClientInfoDataLength => throw new NotImplementedException();

        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            throw new NotImplementedException();
        }

        public override byte[][] CancelFiscalDocument()
        {
            throw new NotImplementedException();
        }

        public override byte[][] CloseFiscalDocument()
        {
            throw new NotImplementedException();
        }

        public override byte[][] CloseNonFiscalDocument()
        {
            throw new NotImplementedException();
        }

        public override byte[][] DailyReport(bool clearData)
        {
            throw new NotImplementedException();
        }

        public override byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public override byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            throw new NotImplementedException();
        }

        public override byte[][] FiscalPayment(PaymentEnum paymentType, decimal amount)
        {
            throw new NotImplementedException();
        }

        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetCurrentReceiptInfo()
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetDateTime()
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetJournalFirstRecord(DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetJournalNextRecord()
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetLastFiscalRecordDateTime()
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetNumberOfLastPrintedDocument()
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetPrinterFirmwareDate()
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetPrinterFirmwareRevision()
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetPrinterFiscalMemoryNumber()
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetPrinterSerialNumber()
        {
            throw new NotImplementedException();
        }

        public override byte[][] GetStatusBytes()
        {
            throw new NotImplementedException();
        }

        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password)
        {
            throw new NotImplementedException();
        }

        public override byte[][] MovePaper()
        {
            throw new NotImplementedException();
        }

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            throw new NotImplementedException();
        }

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password)
        {
            throw new NotImplementedException();
        }

        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            throw new NotImplementedException();
        }

        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            throw new NotImplementedException();
        }

        public override byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName, string clientName, string taxNumber, string address)
        {
            throw new NotImplementedException();
        }

        public override byte[][] PrintDiagnostics()
        {
            throw new NotImplementedException();
        }

        public override byte[][] PrintFiscalBarcode()
        {
            throw new NotImplementedException();
        }

        public override byte[][] PrintFiscalDuplicate()
        {
            throw new NotImplementedException();
        }

        public override byte[][] PrintLogo()
        {
            throw new NotImplementedException();
        }

        public override byte[][] PrintSubTotal(decimal discount)
        {
            throw new NotImplementedException();
        }

        public override byte[][] SetDateTime(DateTime dt, string format)
        {
            throw new NotImplementedException();
        }

        public override byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public override byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            throw new NotImplementedException();
        }

        public override byte[][] WriteFiscalLine(string text)
        {
            throw new NotImplementedException();
        }

        public override byte[][] WriteNonFiscalLine(string text)
        {
            throw new NotImplementedException();
        }

        protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
        {
            throw new NotImplementedException();
        }

        protected override byte[] MakeCRC(byte[] data)
        {
            throw new NotImplementedException();
        }
    }
}
