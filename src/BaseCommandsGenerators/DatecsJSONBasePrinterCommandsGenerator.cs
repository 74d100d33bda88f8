/*
 * Defines a generator for Datecs JSON printers whose only working member is the encoding list;
 * every other property and operation throws NotSupportedException. Because the base constructor
 * validates against SupportedEncodings, only Windows1251 passes, and any other encoding stops
 * construction. The constructor is protected, so instances come only from subclasses, and a
 * subclass keeps every throwing member it does not override.
 */
using Common.Enums;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Models;
using System.Collections.Generic;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Not abstract, yet it fills in every abstract member of the base. A subclass therefore
    /// compiles without overriding any of them, and a missing override only shows up as
    /// NotSupportedException at run time.
    /// </summary>
    internal class DatecsJSONBasePrinterCommandsGenerator : BaseCommandsGenerator
    {
        /// <summary>
        /// Passes straight to the base constructor, which selects the Windows-1251 encoder and the
        /// country-based VAT letters.
        /// </summary>
        protected DatecsJSONBasePrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        #region ABSTRACT PROPERTY

        /// <summary>
        /// Any code that truncates names or wraps lines using these length limits fails when it
        /// reads them, so a subclass must override them before such text can be built.
        /// </summary>
        public override int LineLength
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public override int NonFiscalLineLenght
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }


        public override int MaxGoodFiscalNameLength
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// The base constructor reads this during validation, before this class's constructor body
        /// runs. It builds a fresh one-element array on each read and depends on no instance state,
        /// so it is valid that early.
        /// </summary>
        public override EncodingEnum[] SupportedEncodings
        {
            get
            {
                return new EncodingEnum[1] { EncodingEnum.Windows1251 };
            }
        }

        /// <summary>
        /// The payment and money-transfer maps both throw on read, so not even a lookup such as
        /// ContainsKey can be used to test support.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// There is no command table, and the frame builders below also throw, so none of the
        /// document or report methods can produce bytes unless a subclass replaces them.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        public override int ClientInfoDataLength
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        #endregion ABSTRACT PROPERTY

        #region ABSTRACT METHODS

        /// <summary>
        /// Throws for every command and value type rather than returning an empty frame array,
        /// unlike generators that skip the commands they do not handle.
        /// </summary>
        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Each fiscal document method from here on throws without checking its arguments, so
        /// invalid input and unsupported calls look the same to the caller.
        /// </summary>
        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] CancelFiscalDocument()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] CloseFiscalDocument()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] CloseNonFiscalDocument()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] DailyReport(bool clearData)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] DetailedFiscalFromDateToDate(System.DateTime startDate, System.DateTime endDate)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] FiscalPayment(PaymentEnum paymentType, decimal amount)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetCurrentReceiptInfo()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetDateTime()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The journal pair also throws, so a loop that reads the first record and then the next
        /// ones fails on its very first call.
        /// </summary>
        public override byte[][] GetJournalFirstRecord(System.DateTime startDate, System.DateTime endDate)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetJournalNextRecord()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetLastFiscalRecordDateTime()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetNumberOfLastPrintedDocument()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetPrinterFirmwareDate()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetPrinterFirmwareRevision()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetPrinterFiscalMemoryNumber()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetPrinterSerialNumber()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] GetStatusBytes()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] MovePaper()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The default reason of Return matches the base declaration. In C# the default used at a
        /// call site comes from the declared type of the reference, not from this override.
        /// </summary>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, System.DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName, string clientName, string taxNumber, string address)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] PrintDiagnostics()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] PrintFiscalBarcode()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] PrintFiscalDuplicate()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] PrintLogo()
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] PrintSubTotal(decimal discount)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] SetDateTime(System.DateTime dt, string format)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] SummaryFiscalFromDateToDate(System.DateTime startDate, System.DateTime endDate)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] WriteFiscalLine(string text)
        {
            throw new System.NotSupportedException();
        }

        public override byte[][] WriteNonFiscalLine(string text)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Both frame-building helpers throw, so a subclass whose overrides call GenerateCommand or
        /// MakeCRC must override these as well.
        /// </summary>
        protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
        {
            throw new System.NotSupportedException();
        }

        protected override byte[] MakeCRC(byte[] data)
        {
            throw new System.NotSupportedException();
        }

        #endregion ABSTRACT METHODS
    }
}
