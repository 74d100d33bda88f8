/*
 * Builds the serial command frames for one family of fiscal printers. Every public method turns
 * its arguments into a data string and passes it with a command enum to GenerateCommand.
 * GenerateCommand looks up the command byte in the virtual Commands table, wraps the encoded data
 * in a framed packet and appends a checksum from MakeCRC. Each method returns a one-element array
 * holding that frame. A method whose command has no entry in the effective Commands table throws
 * NotSupportedException when called.
 */
using Common.Helpers;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Base generator for this printer family. It is abstract, so Commands and
    /// SupportedRefundReasons come from the subclass at run time, and the fiscal commands it builds
    /// only work where that subclass lists them.
    /// </summary>
    internal abstract class EltradeBasePrinterCommandGenerator : BaseCommandsGenerator
    {
        protected EltradeBasePrinterCommandGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {

        }

        /// <summary>
        /// Maximum length of the seller, receiver and client names in PrintClientInformation, and
        /// the base width for the address lines.
        /// </summary>
        public override int ClientInfoDataLength => 36;

        /// <summary>
        /// Maps payments to their tender characters. Cash, WithOther and Bank all map to 'P', so
        /// the printer cannot tell them apart. A new dictionary is built on every access.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes => new Dictionary<PaymentEnum, char>()
        {
            {PaymentEnum.Cash,'P' },
            {PaymentEnum.Check,'N' },
            {PaymentEnum.WithCreditCard, 'M' },
            {PaymentEnum.WithDebitCard, 'L' },
            {PaymentEnum.RecipePayment, 'Q' },
            {PaymentEnum.VoucherPayment, 'C' },
            {PaymentEnum.CouponPayment, 'D' },
            {PaymentEnum.WithOther, 'P' },
            {PaymentEnum.Bank, 'P'}
        };

        public override EncodingEnum[] SupportedEncodings => new EncodingEnum[] { EncodingEnum.Windows1251 };

        /// <summary>
        /// Minimal table holding only non-fiscal and query commands. GenerateCommand reads this
        /// property through virtual dispatch, so a subclass table replaces it completely.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands => new Dictionary<PrinterCommandsEnum, byte>()
        {
            {PrinterCommandsEnum.GetStatusBytes, 0x4A },
            {PrinterCommandsEnum.GetCurrentDateTime, 0x3E },
            {PrinterCommandsEnum.MovePaper, 0x2C },
            {PrinterCommandsEnum.OpenNonFiscalDocument, 0x26 },
            {PrinterCommandsEnum.CloseNonFiscalDocument, 0x27 },
            {PrinterCommandsEnum.WriteNonFiscalLine, 0x2A },
            {PrinterCommandsEnum.PrintDiagnostics, 0x47 },
            {PrinterCommandsEnum.PrintSeparationLine, 0x5C },
            {PrinterCommandsEnum.GetPrinterSerialNumber, 0x5A },
            {PrinterCommandsEnum.SetDateTime, 0x3D }
        };

        /// <summary>
        /// Throws on any read, so callers must not enumerate transfer types here. MoneyTransfer
        /// tells transfers apart by comparing to CashOut instead.
        /// </summary>
        public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes => throw new NotSupportedException();

        /// <summary>
        /// Truncation width for both WriteFiscalLine and WriteNonFiscalLine.
        /// </summary>
        public override int LineLength => 34;

        public override int NonFiscalLineLenght => 30;

        /// <summary>
        /// Split in half by AddItemToFiscalDocument into two 30-character name rows.
        /// </summary>
        public override int MaxGoodFiscalNameLength => 60;

        /// <summary>
        /// The caller's format string decides the data sent, for example "ddMMyy HHmmss".
        /// </summary>
        public override byte[][] SetDateTime(DateTime dt, string format)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.SetDateTime, dt.ToString(format)) };
        }

        /// <summary>
        /// Frame layout is 0x01, length, sequence, command, data, 0x05, checksum, 0x03. With no
        /// data the length byte is 0x24.
        /// </summary>
        protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
        {
            // Checking first gives a NotSupportedException named after the command instead of a
            // KeyNotFoundException from the indexer.
            if (!Commands.ContainsKey(printerCommand))
            {
                throw new NotSupportedException(printerCommand.ToString());
            }
            // Null and empty data give the same frame.
            if (data == null)
                data = string.Empty;
            var result = new List<byte>() { 0x01 };
            // Length counts the four bytes from length to 0x05 plus the data characters, offset by
            // 0x20. The byte cast keeps only the low 8 bits, so data longer than 219 characters
            // wraps around.
            result.Add((byte)(0x20 + 0x04 + data.Length));
            result.Add((byte)Seq);
            result.Add(Commands[printerCommand]);
            if (!string.IsNullOrEmpty(data))
                result.AddRange(base.Encoding.GetBytes(data));
            result.Add(0x05);
            // The checksum covers the length byte through 0x05. It skips the leading 0x01 and is
            // computed before 0x03 is added.
            result.AddRange(MakeCRC(result.GetRange(1, result.Count - 1).ToArray()));
            result.Add(0x03);
            return result.ToArray();
        }

        /// <summary>
        /// Adds up every byte into an unsigned sum. For length 0x24, sequence 0x20, command 0x4A
        /// and 0x05 the sum is 0x93.
        /// </summary>
        protected override byte[] MakeCRC(byte[] data)
        {
            uint sum = 0;
            for (int i = 0; i < data.Length; i++)
            {
                sum += data[i];
            }

            // SplitNumber receives the sum with the "X4" hex format, and its bytes become the
            // checksum field.
            return SplitNumber(sum, "X4");
        }

        /// <summary>
        /// The password is not sent. The data is "clerk,uniqueSaleNumber".
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, string.Format("{0},{1}", clerkNumber, unicSaleNumber)) };
        }

        /// <summary>
        /// This overload sends "clerk,password".
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, string.Format("{0},{1}", clerkNumber, password)) };
        }

        /// <summary>
        /// Checks the reason against the subclass's table before building
        /// "clerk,saleNumber,S,fiscalMemory,reason,receiptNumber,date". The reason byte is cast to
        /// a single character, and the date is sent in ISO-like form.
        /// </summary>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            if (!SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");
            }
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, string.Format("{0},{1},S,{2},{3},{4},{5}", clerkNumber, unicSaleNumber, fiscalMemoryNumber, (char)SupportedRefundReasons[reason], receiptNumber, receiptDate.ToString("yyyy-MM-ddTHH:mm:ss"))) };
        }

        /// <summary>
        /// Sends "10", and adds ";" plus the negated discount when the discount is non-zero. A
        /// discount of 5 gives "10;-5", and -3 gives "10;3".
        /// </summary>
        public override byte[][] PrintSubTotal(decimal discount)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.SubTotal, $"10{(discount != 0 ? ($";{(decimal.MinusOne * discount).ToString(CultureInfo.InvariantCulture)}") : string.Empty)}") };
        }

        /// <summary>
        /// The name goes on one row if it has at most 30 characters. Otherwise characters 1-30 and
        /// 31-60 go on two rows joined by "\n", and anything after 60 is dropped. A 45-character
        /// name gives rows of 30 and 15.
        /// </summary>
        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            int first = MaxGoodFiscalNameLength / 2;
            int second = MaxGoodFiscalNameLength / 2;

            string fRow = goodName.Length > second ? goodName.Substring(0, Math.Min(goodName.Length, first)) : goodName;
            string sRow;
            if (!qtty.HasValue)
                sRow = goodName.Length > second ? goodName.Length > first ? goodName.Substring(first, Math.Min(second, goodName.Length - first)) : " " : string.Empty;
            else
                sRow = goodName.Length > second ? goodName.Substring(first, Math.Min(second, goodName.Length - first)) : string.Empty;

            // After a tab come the tax group, the line total rounded to 2 places (ToEven midpoint
            // rounding), and an optional negated discount. Price 1.5, quantity 3, group 'B' and
            // 10% give "\tB4.5,-10". A discount of 0 or one outside -100..100 is left out.
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.AddItemToFiscalDocument, $"{fRow}{(!string.IsNullOrEmpty(sRow) ? ("\n" + sRow) : "")}\t{taxGroup}{Math.Round(price * (qtty ?? 1), 2).ToString(CultureInfo.InvariantCulture)}{(discountPercent > -100 && discountPercent < 100 && discountPercent != 0 ? $",{Math.Round(decimal.MinusOne * discountPercent, 2).ToString(CultureInfo.InvariantCulture)}" : string.Empty)}") };
        }

        /// <summary>
        /// A negative amount is rejected. An amount of 0 sends only a tab with no tender character,
        /// and credit card 12.5 sends "\tM12.50".
        /// </summary>
        public override byte[][] FiscalPayment(PaymentEnum paymentMode = PaymentEnum.Cash, decimal amount = 0M)
        {
            if (!SupportedPaymentTypes.ContainsKey(paymentMode))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<PaymentEnum>.GetName(paymentMode)}!");
            }
            if (amount < 0)
                throw new ArgumentOutOfRangeException(nameof(amount));
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.FiscalPayment, $"\t{((amount != 0) ? $"{SupportedPaymentTypes[paymentMode]}{amount.ToString("F2", CultureInfo.InvariantCulture)}" : string.Empty)}") };
        }

        /// <summary>
        /// Text longer than 34 characters is cut at 34.
        /// </summary>
        public override byte[][] WriteFiscalLine(string text)
        {
            if (text.Length > LineLength)
            {
                text = text.Substring(0, LineLength);
            }
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.WriteFiscalLine, text) };
        }

        public override byte[][] CloseFiscalDocument()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.CloseFiscalDocument) };
        }

        public override byte[][] CancelFiscalDocument()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.CancelFiscalDocument) };
        }

        public override byte[][] PrintFiscalBarcode()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.PrintFiscalBarcode) };
        }

        public override byte[][] PrintFiscalDuplicate()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.PrintFiscalDuplicate, "1") };
        }

        /// <summary>
        /// Sends tab-separated fields: number, numeric type code, seller, receiver, client, tax
        /// number and address. Number and tax number are cut to 14 characters, names to 36, and
        /// null names become empty.
        /// </summary>
        public override byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName, string clientName, string taxNumber, string address)
        {
            // Only the identifier number is required. Blank or null input throws.
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentException(nameof(number));
            if (number.Length > 14)
                number = number.Substring(0, 14);
            sellerName = sellerName ?? string.Empty;
            if (sellerName.Length > ClientInfoDataLength)
                sellerName = sellerName.Substring(0, ClientInfoDataLength);
            receiverName = receiverName ?? string.Empty;
            if (receiverName.Length > ClientInfoDataLength)
                receiverName = receiverName.Substring(0, ClientInfoDataLength);
            clientName = clientName ?? string.Empty;
            if (clientName.Length > ClientInfoDataLength)
                clientName = clientName.Substring(0, ClientInfoDataLength);
            taxNumber = taxNumber ?? string.Empty;
            if (taxNumber.Length > 14)
                taxNumber = taxNumber.Substring(0, 14);
            address = address ?? string.Empty;
            // Newlines are removed so the caller cannot inject line breaks. The address is then
            // re-split into at most two lines joined by "\n".
            address = address.Replace("\n", "");
            string[] addLines = new string[2];
            int p = 1;
            // First pass (p=1): an address over 36 characters puts 29 characters on line one.
            // Second pass (p=0): a remainder over 36 puts 36 characters on line two, and the rest
            // is dropped. For 50 characters the lines are 29 and 21, and for 100 characters they
            // are 29 and 36.
            while (address.Length > ClientInfoDataLength && p >= 0)
            {
                addLines[(1 - p)] = address.Substring(0, ClientInfoDataLength - (p * 7));
                address = address.Substring(ClientInfoDataLength - (p * 7));
                p--;
            }
            // The leftover text fills the current line. A short address lands on line one and
            // leaves line two null, which string.Join writes as empty, giving "address\n".
            if (p >= 0)
                addLines[(1 - p)] = address;

            return new byte[][] { GenerateCommand(PrinterCommandsEnum.PrintClientInformation, $"{number}\t{(byte)numberType}\t{sellerName}\t{receiverName}\t{clientName}\t{taxNumber}\t{string.Join("\n", addLines)}") };
        }

        /// <summary>
        /// Sends "0" when data is to be cleared, and "2" otherwise.
        /// </summary>
        public override byte[][] DailyReport(bool clearData)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.DailyReport, clearData ? "0" : "2") };
        }

        /// <summary>
        /// Reversed dates are swapped so the range is always ascending. Both dates are sent as
        /// ddMMyy.
        /// </summary>
        public override byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            if (endDate < startDate)
            {
                var tmp = endDate;
                endDate = startDate;
                startDate = tmp;
            }
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, startDate.ToString("ddMMyy") + "," + endDate.ToString("ddMMyy")) };
        }

        public override byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            if (endDate < startDate)
            {
                var tmp = endDate;
                endDate = startDate;
                startDate = tmp;
            }
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, startDate.ToString("ddMMyy") + "," + endDate.ToString("ddMMyy")) };
        }

        /// <summary>
        /// Reversed numbers are swapped. The range is sent as "start,end" in decimal.
        /// </summary>
        public override byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            if (endNum < startNum)
            {
                var tmp = startNum;
                startNum = endNum;
                endNum = tmp;
            }
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.SummaryFiscalFromNumToNum, startNum.ToString() + "," + endNum.ToString()) };
        }

        public override byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            if (endNum < startNum)
            {
                var tmp = startNum;
                startNum = endNum;
                endNum = tmp;
            }
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.DetailedFiscalFromNumToNum, startNum.ToString() + "," + endNum.ToString()) };
        }

        public override byte[][] GetLastFiscalRecordDateTime()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetLastFiscalRecordDateTime) };
        }

        public override byte[][] GetStatusBytes()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetStatusBytes) };
        }

        public override byte[][] GetCurrentReceiptInfo()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetCurrentReceiptInfo) };
        }

        public override byte[][] GetNumberOfLastPrintedDocument()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetNumberOfLastPrintedDocument) };
        }

        public override byte[][] GetPrinterSerialNumber()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetPrinterSerialNumber) };
        }

        public override byte[][] GetPrinterFiscalMemoryNumber()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetPrinterFiscalMemoryNumber) };
        }

        public override byte[][] GetPrinterFirmwareDate()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareDate) };
        }

        public override byte[][] GetPrinterFirmwareRevision()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareRevision) };
        }

        public override byte[][] MovePaper()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.MovePaper) };
        }

        /// <summary>
        /// Clerk and password are ignored, and the frame carries no data.
        /// </summary>
        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.OpenNonFiscalDocument) };
        }

        public override byte[][] CloseNonFiscalDocument()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.CloseNonFiscalDocument) };
        }

        /// <summary>
        /// Cuts at LineLength (34), not NonFiscalLineLenght.
        /// </summary>
        public override byte[][] WriteNonFiscalLine(string text)
        {
            if (text.Length > LineLength)
            {
                text = text.Substring(0, LineLength);
            }
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.WriteNonFiscalLine, text) };
        }

        /// <summary>
        /// CashOut negates the amount, so 20 becomes "-20". Every other type is sent unchanged, and
        /// clerk and password are not used.
        /// </summary>
        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerckNumber, string password)
        {
            if (transferType == MoneyTransferEnum.CashOut)
            {
                amount *= decimal.MinusOne;
            }
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.MoneyTransfer, $"{amount.ToString(CultureInfo.InvariantCulture)}") };
        }

        public override byte[][] PrintDiagnostics()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.PrintDiagnostics) };
        }

        /// <summary>
        /// Neither this class's table nor EltradeFiscalPrinterCommandsGenerator's lists PrintLogo,
        /// so this throws NotSupportedException there. PrintFiscalBarcode behaves the same way.
        /// </summary>
        public override byte[][] PrintLogo()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.PrintLogo) };
        }

        public override byte[][] GetDateTime()
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.GetCurrentDateTime) };
        }

        /// <summary>
        /// Journal reading is not offered. Both journal methods throw.
        /// </summary>
        public override byte[][] GetJournalFirstRecord(DateTime startDate, DateTime endDate)
        {
            throw new NotSupportedException();
        }

        public override byte[][] GetJournalNextRecord()
        {
            throw new NotSupportedException();
        }
    }
}
