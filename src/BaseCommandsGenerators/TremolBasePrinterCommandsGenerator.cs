/*
 * Builds byte frames for one family of fiscal printers. Each public builder checks and trims its
 * arguments, formats them into a text payload separated by semicolons or tabs, and passes it to
 * GenerateCommand with a command kind. GenerateCommand looks that kind up in the Commands table
 * that a derived class supplies. It wraps the payload with a header and the next Seq value, then
 * appends the MakeCRC checksum and a closing byte. Seq holds state across calls, so every frame
 * built advances it. Most builders return their frame as the only element of an array, while a few
 * members throw NotSupportedException instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Commands, SupportedRefundReasons and SupportedPaymentTypes come from the derived classes in
    /// this document, so the same builders produce different command bytes and codes per subclass.
    /// </summary>
    abstract class TremolBasePrinterCommandsGenerator : BaseCommandsGenerator
    {
        public TremolBasePrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
        /// <summary>
        /// Reading this changes state. It returns seq plus one, except that once seq has reached
        /// 0xA0 it wraps to 0x20. Starting from 0x9F, three reads give 0xA0, 0x20 and 0x21, so any
        /// extra read outside GenerateCommand skips a value in the next frame.
        /// </summary>
        protected override int Seq
        {
            get { return seq == 0xA0 ? (seq = 0x20) : (++seq); }
        }
        /// <summary>
        /// Client names and each address line in PrintClientInformation are cut to this width,
        /// which is the 30-character LineLength.
        /// </summary>
        public override int ClientInfoDataLength
        {
            get { return LineLength; }
        }
        public override char? Separator
        {
            get { return ';'; }
        }
        public override int LineLength
        {
            get { return 30; }
        }
        public override int NonFiscalLineLenght
        {
            get { return 30; }
        }
        /// <summary>
        /// AddItemToFiscalDocument checks names against this width, but then truncates and pads
        /// them with the literal 36, so changing this alone does not change the field width.
        /// </summary>
        public override int MaxGoodFiscalNameLength
        {
            get { return 36; }
        }
        public override EncodingEnum[] SupportedEncodings
        {
            get { return new EncodingEnum[] { EncodingEnum.Windows1251 }; }
        }
        /// <summary>
        /// Throws NotSupportedException for any kind missing from the subclass's Commands table. A
        /// null payload is treated as empty, so parameterless commands still get a complete frame.
        /// </summary>
        protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
        {
            if (!this.Commands.ContainsKey(printerCommand))
            {
                throw new NotSupportedException(printerCommand.ToString());
            }
            if (data == null)
            {
                data = string.Empty;
            }
            // The header is the 0x02 byte, then a length byte equal to 35 plus the payload's
            // character count, then the sequence byte, then the command byte. For the payload "X"
            // the length byte is 36.
            List<byte> list = new List<byte>
            {
                0x02,
                (byte)(35 + data.Length),
                (byte)Seq,
                this.Commands[printerCommand]
            };
            if (!string.IsNullOrEmpty(data))
                list.AddRange(Encoding.GetBytes(data));
            // The checksum covers everything after the leading byte (length, sequence, command and
            // payload) because the range starts at index 1.
            list.AddRange(MakeCRC(list.GetRange(1, list.Count - 1).ToArray()));
            list.Add(0x0A);
            return list.ToArray();
        }
        /// <summary>
        /// Every byte is XORed into one value, so byte order does not affect the result. For the
        /// bytes 0x24, 0x21 and 0x30 the value is 0x35, which is then handed to SplitNumber with
        /// the X2 format.
        /// </summary>
        protected override byte[] MakeCRC(byte[] data)
        {
            uint num = 0u;
            for (int i = 0; i < data.Length; i++)
            {
                num ^= (uint)data[i];
            }
            return SplitNumber(num, "X2");
        }
        /// <summary>
        /// Leading zeros are stripped from the clerk number, so "0005" is sent as "5". This
        /// overload appends the unique sale number after a $ to the same payload that the shorter
        /// overload builds.
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, string.Format("{0};{1};0;0;4${2}", clerkNumber.TrimStart('0'), password, unicSaleNumber)) };
        }
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, string.Format("{0};{1};0;0;4", clerkNumber.TrimStart('0'), password)) };
        }
        /// <summary>
        /// The discount's sign is flipped before it is sent. A discount of 5 gives "1;0:-5", -3
        /// gives "1;0:3", and zero sends just "1;0".
        /// </summary>
        public override byte[][] PrintSubTotal(decimal discount)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.SubTotal, string.Format("1;0{0}", discount != decimal.Zero ? string.Format(":{0}", (decimal.MinusOne * discount).ToString(CultureInfo.InvariantCulture)) : string.Empty)) };
        }
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            // An unmapped reason fails here, before any formatting, with a localized message that
            // names the reason.
            if (!SupportedRefundReasons.ContainsKey(reason))
                throw new NotSupportedException(string.Format("{0} {1}!", Common.Resources.LocalizationService.GetValue("strNotSupported"), Common.Helpers.EnumHelper<RefundReasonEnum>.GetName(reason)));
            // The payload order is clerk, password, two fixed fields, D, the reason code, the
            // receipt number without leading zeros, the receipt date and time, the fiscal memory
            // number and, last, the unique sale number.
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, string.Format("{0};{1};0;1;D;{2};{3};{4};{5};{6}", clerkNumber.TrimStart('0'), password, SupportedRefundReasons[reason], receiptNumber.TrimStart('0'), receiptDate.ToString("dd-MM-yy HH:mm:ss"), fiscalMemoryNumber, unicSaleNumber)) };
        }

        public override byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName, string clientName, string taxNumber, string address)
        {

            // The identification number is the only required field. A blank or whitespace value
            // throws ArgumentException before any truncation happens.
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentException("number");

            // The number and the tax number are each cut to 14 characters. Null text fields become
            // empty, so every tab-separated slot is still present in the payload.
            if (number.Length > 14)
                number = number.Substring(0, 14);

            if (taxNumber == null)
                taxNumber = string.Empty;

            if (taxNumber.Length > 14)
                taxNumber = taxNumber.Substring(0, 14);

            if (sellerName == null)
                sellerName = string.Empty;

            // Seller, receiver and client names are each cut to ClientInfoDataLength, which is 30
            // characters.
            if (sellerName.Length > this.ClientInfoDataLength)
                sellerName = sellerName.Substring(0, this.ClientInfoDataLength);

            if (receiverName == null)
                receiverName = string.Empty;

            if (receiverName.Length > this.ClientInfoDataLength)
                receiverName = receiverName.Substring(0, this.ClientInfoDataLength);

            if (clientName == null)
                clientName = string.Empty;

            if (clientName.Length > this.ClientInfoDataLength)
                clientName = clientName.Substring(0, this.ClientInfoDataLength);

            if (address == null)
                address = string.Empty;

            // Tabs separate the fields in the payload built below, so any tab left inside the
            // address would shift the address lines into extra fields.
            address = address.Replace("\t", "");

            List<string> linesAddres = new List<string>();

            // Splits the address into 30-character lines and trims leading whitespace from each
            // remainder. A 70-character address with no spaces at the cuts gives lines of 30, 30
            // and 10. The loop ends because each pass removes at least 30 characters.
            while (address.Length > ClientInfoDataLength)
            {
                linesAddres.Add(address.Substring(0, this.ClientInfoDataLength));
                address = address.Substring(this.ClientInfoDataLength)
                                 .TrimStart();
            }

            // The final remainder is always added, so an empty address still yields one empty
            // line.
            linesAddres.Add(address);

            // The extra tab before the joined address leaves an empty field between the client
            // name and the first address line.
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.PrintClientInformation, string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}",
                                  number, taxNumber, sellerName,
                                  receiverName, clientName,
                                  "\t" + String.Join("\t", linesAddres.ToArray()))) };
        }

        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            // A name longer than MaxGoodFiscalNameLength is cut to 36 characters, and shorter
            // names are padded to exactly 36 below, so the name field always has a fixed width.
            if (goodName.Length > this.MaxGoodFiscalNameLength)
            {
                goodName = goodName.Substring(0, 36);
            }

            goodName = goodName.PadRight(36);
            // Price times quantity (a null quantity counts as 1) is rounded to two places with
            // banker's rounding and sent with a fixed quantity of 1. For example, 2.50 times 3
            // becomes "7.50*1", and a total of 2.345 becomes 2.34. A discount is appended with its
            // sign flipped only when it is non-zero and strictly between -100 and 100, so 10 gives
            // ",-10".
            return new[] { this.GenerateCommand(PrinterCommandsEnum.AddItemToFiscalDocument, string.Format("{0};{1};{2}*1{3}", goodName, taxGroup, Math.Round(price * (qtty ?? decimal.One), 2).ToString(CultureInfo.InvariantCulture), discountPercent > -100 && discountPercent < 100 && discountPercent != decimal.Zero ? string.Format(",{0}", Math.Round(decimal.MinusOne * discountPercent, 2).ToString(CultureInfo.InvariantCulture)) : string.Empty)) };
        }
        /// <summary>
        /// An unmapped payment type throws NotSupportedException with a localized message. Negative
        /// amounts throw ArgumentOutOfRangeException, while zero is allowed.
        /// </summary>
        public override byte[][] FiscalPayment(PaymentEnum paymentMode, decimal amount)
        {
            if (!this.SupportedPaymentTypes.ContainsKey(paymentMode))
            {
                throw new NotSupportedException(string.Format("{0} {1}!", Common.Resources.LocalizationService.GetValue("strNotSupported"), Common.Helpers.EnumHelper<PaymentEnum>.GetName(paymentMode)));
            }
            if (amount < decimal.Zero)
            {
                throw new ArgumentOutOfRangeException("amount");
            }
            // The payload is the payment code, then 0, then the amount, so cash of 12.5 gives
            // "0;0;12.5". A zero amount sends a double-quote character in place of the number.
            return new[] { this.GenerateCommand(PrinterCommandsEnum.FiscalPayment, String.Format("{0};0;{1}", SupportedPaymentTypes[paymentMode], amount != decimal.Zero ? amount.ToString(CultureInfo.InvariantCulture) : "\"")) };
        }
        public override byte[][] WriteFiscalLine(string text)
        {
            // Text longer than LineLength (30) is cut, not wrapped onto another line.
            if (text.Length > LineLength)
            {
                text = text.Substring(0, LineLength);
            }
            return new[] { this.GenerateCommand(PrinterCommandsEnum.WriteFiscalLine, text) };
        }
        public override byte[][] CloseFiscalDocument()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.CloseFiscalDocument) };
        }
        public override byte[][] CancelFiscalDocument()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.CancelFiscalDocument) };
        }
        public override byte[][] PrintFiscalBarcode()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.PrintFiscalBarcode) };
        }
        public override byte[][] PrintFiscalDuplicate()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.PrintFiscalDuplicate) };
        }
        public override byte[][] DailyReport(bool clearData)
        {
            // Sends "Z" when clearData is true and "X" otherwise.
            return new[] { this.GenerateCommand(PrinterCommandsEnum.DailyReport, clearData ? "Z" : "X") };
        }
        public override byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            // A reversed range is swapped rather than rejected. Both dates are sent as six digits:
            // day, month and two-digit year.
            if (endDate < startDate)
            {
                DateTime tmp = endDate;
                endDate = startDate;
                startDate = tmp;
            }
            return new[] { this.GenerateCommand(PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, string.Format("{0};{1}", startDate.ToString("ddMMyy"), endDate.ToString("ddMMyy"))) };
        }
        public override byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            if (endDate < startDate)
            {
                DateTime tmp = endDate;
                endDate = startDate;
                startDate = tmp;
            }
            return new[] { GenerateCommand(PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, string.Format("{0};{1}", startDate.ToString("ddMMyy"), endDate.ToString("ddMMyy"))) };
        }
        public override byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            // A reversed range is swapped, so (10, 5) sends "5;10".
            if (endNum < startNum)
            {
                ushort tmp = startNum;
                startNum = endNum;
                endNum = tmp;
            }
            return new[] { GenerateCommand(PrinterCommandsEnum.SummaryFiscalFromNumToNum, string.Format("{0};{1}", startNum, endNum)) };
        }
        public override byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            if (endNum < startNum)
            {
                ushort tmp = startNum;
                startNum = endNum;
                endNum = tmp;
            }
            return new[] { GenerateCommand(PrinterCommandsEnum.DetailedFiscalFromNumToNum, string.Format("{0};{1}", startNum, endNum)) };
        }
        public override byte[][] GetLastFiscalRecordDateTime()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.GetLastFiscalRecordDateTime) };
        }
        public override byte[][] GetStatusBytes()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.GetStatusBytes) };
        }
        public override byte[][] GetCurrentReceiptInfo()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.GetCurrentReceiptInfo) };
        }
        public override byte[][] GetNumberOfLastPrintedDocument()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.GetNumberOfLastPrintedDocument) };
        }
        public override byte[][] GetPrinterSerialNumber()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.GetPrinterSerialNumber) };
        }
        public override byte[][] GetPrinterFiscalMemoryNumber()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.GetPrinterFiscalMemoryNumber) };
        }
        public override byte[][] GetPrinterFirmwareDate()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareDate) };
        }
        public override byte[][] GetPrinterFirmwareRevision()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareRevision) };
        }
        public override byte[][] MovePaper()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.MovePaper) };
        }
        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            // The clerk number has its leading zeros stripped, as in the fiscal opener, and the
            // last two fields are fixed at 1.
            return new[] { GenerateCommand(PrinterCommandsEnum.OpenNonFiscalDocument, string.Format("{0};{1};1;1", clerkNumber.TrimStart('0'), password)) };
        }
        public override byte[][] CloseNonFiscalDocument()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.CloseNonFiscalDocument) };
        }
        public override byte[][] WriteNonFiscalLine(string text)
        {
            if (text.Length > LineLength)
            {
                text = text.Substring(0, LineLength);
            }
            return new[] { GenerateCommand(PrinterCommandsEnum.WriteNonFiscalLine, text) };
        }
        /// <summary>
        /// Reading this property throws. MoneyTransfer below does not use it.
        /// </summary>
        public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes => throw new NotSupportedException();

        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerckNumber, string password)
        {
            // A cash-out is sent as a negative amount, so 20 becomes "-20" and the payload reads
            // "clerk;password;0;-20$1".
            if (transferType == MoneyTransferEnum.CashOut)
            {
                amount *= decimal.MinusOne;
            }
            return new[] { GenerateCommand(PrinterCommandsEnum.MoneyTransfer, string.Format("{0};{1};0;{2}$1", clerckNumber.TrimStart('0'), password, amount.ToString(CultureInfo.InvariantCulture))) };
        }
        public override byte[][] PrintDiagnostics()
        {
            return new[] { GenerateCommand(PrinterCommandsEnum.PrintDiagnostics) };
        }
        public override byte[][] PrintLogo()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.PrintLogo) };
        }
        public override byte[][] SetDateTime(DateTime dt, string format)
        {
            // The caller's format string decides the payload layout, and the date is formatted
            // with the current culture.
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.SetDateTime, dt.ToString(format)) };
        }
        public override byte[][] GetDateTime()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetCurrentDateTime) };
        }

        /// <summary>
        /// The journal reads and GenericPrinterCommand build no frame and always throw
        /// NotSupportedException.
        /// </summary>
        public override byte[][] GetJournalFirstRecord(DateTime startDate, DateTime endDate)
        {
            throw new NotSupportedException();
        }

        public override byte[][] GetJournalNextRecord()
        {
            throw new NotSupportedException();
        }

        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            throw new NotSupportedException();
        }
    }
}
