/*
 * Builds the framed byte commands sent to Datecs printers. Each public generator checks and trims
 * its arguments, formats them into a comma- or tab-separated text payload and passes it to
 * GenerateCommand. GenerateCommand looks up the command byte in the overridable Commands table,
 * wraps the encoded payload in a frame with length, sequence number and checksum, and returns it
 * as the single element of a byte[][]. Because Commands is virtual, derived classes decide which
 * operations are available: a command missing from their table makes GenerateCommand throw
 * NotSupportedException.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Globalization;
using System.Text;
using PrinterService.Enums;

namespace PrinterService.BaseCommandsGenerators
{
    abstract class DatecsBasePrinterCommandsGenerator: BaseCommandsGenerator
    {
        protected DatecsBasePrinterCommandsGenerator(Models.BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        { }

        /// <summary>
        /// Maximum length for the seller and receiver names and for the second address part in
        /// PrintClientInformation; the first address part is 7 shorter, 29 characters.
        /// </summary>
        public override int ClientInfoDataLength
        {
            get
            {
                return 36;
            }
        }

        /// <summary>
        /// Maps payment kinds to the one-letter code placed before the amount in FiscalPayment.
        /// Only credit card, debit card and voucher have their own letters; cash and every other
        /// listed kind share 'P'.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes
        {
            get
            {
                return new Dictionary<PaymentEnum, char>()
                                            {
                                                {PaymentEnum.Cash, 'P'},
                                                {PaymentEnum.WithCreditCard, 'N'},
                                                {PaymentEnum.WithDebitCard, 'C'},
                                                {PaymentEnum.VoucherPayment, 'I'},
                                                {PaymentEnum.RecipePayment, 'P'},
                                                {PaymentEnum.CouponPayment, 'P'},
                                                {PaymentEnum.WithOther, 'P'},
                                                {PaymentEnum.Check,'P' },
                                                {PaymentEnum.Bank,'P' }
                                            };
            }
        }


        /// <summary>
        /// Only Windows-1251 is offered; as a single-byte encoding it makes the character count
        /// used for the frame's length byte equal the number of data bytes.
        /// </summary>
        public override EncodingEnum[] SupportedEncodings
        {
            get
            {
                return new EncodingEnum[] { EncodingEnum.Windows1251 };
            }
        }

        /// <summary>
        /// Base table with only the non-fiscal and service commands; fiscal generators below throw
        /// NotSupportedException from GenerateCommand unless a derived class adds their bytes, as
        /// the Datecs fiscal generator does. Here PrintSeparationLine uses 0x5C.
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
                                                    {PrinterCommandsEnum.PrintSeparationLine, 0x5c },
                                                    
                                                    {PrinterCommandsEnum.GetPrinterSerialNumber, 0x5A },
                                                    {PrinterCommandsEnum.SetDateTime, 0x3D },
                                                    {PrinterCommandsEnum.GetJournalReport,0x77}
                                                };
            }
        }

        /// <summary>
        /// Cut-off for the texts of WriteFiscalLine and WriteNonFiscalLine.
        /// </summary>
        public override int LineLength
        {
            get
            {
                return 42;
            }
        }
        /// <summary>
        /// Position where AddItemToFiscalDocument breaks a long item name onto a second line;
        /// virtual so a model can change it.
        /// </summary>
        public virtual int FiscalLineLength
        {
            get { return 22; }
        }
        public override int NonFiscalLineLenght
        {
            get { return 36; }
        }
        /// <summary>
        /// Item names longer than this are cut before the line break is inserted, so a name becomes
        /// at most 22 characters, a newline and 22 more.
        /// </summary>
        public override int MaxGoodFiscalNameLength
        {
            get
            {
                return 44;
            }
        }

        /// <summary>
        /// The caller supplies the format string, so the data sent is exactly dt.ToString(format)
        /// in the current culture.
        /// </summary>
        public override byte[][] SetDateTime(DateTime dt, string format)
        {
            return new byte[][] { GenerateCommand(PrinterCommandsEnum.SetDateTime, dt.ToString(format)) };
        }

        /// <summary>
        /// Frame layout: 0x01, a length byte, the sequence number, the command byte, the encoded
        /// data, 0x05, the checksum bytes, 0x03. Each call reads Commands twice, and the tables
        /// rebuild their dictionary on each read.
        /// </summary>
        protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
        {
            // Checked before anything is built, so an unsupported command throws
            // NotSupportedException carrying the enum name and no frame is produced.
            if (!Commands.ContainsKey(printerCommand))
            {
                throw new NotSupportedException(printerCommand.ToString());
            }
            // Null and empty data give the same frame: no data bytes and a length byte of 36.
            if (data == null)
            {
                data = string.Empty;
            }
            List<byte> result = new List<byte>() { 0x01 };
            // Length is 36 plus the character count: empty data gives 36 (0x24), "N" gives 37. The
            // cast keeps only the low 8 bits, so more than 219 characters would wrap.
            result.Add((byte)(36 + data.Length));
            // Seq comes from the base class; the frame only copies it.
            result.Add((byte)Seq);
            result.Add(this.Commands[printerCommand]);
            if (!String.IsNullOrEmpty(data))
                result.AddRange(Encoding.GetBytes(data));
            // 0x05 closes the variable part and is itself included in the checksum.
            result.Add(5);
            // Checksum covers every byte after the leading 0x01 up to and including 0x05, so it
            // must be computed after those bytes are added and before 0x03 is appended.
            result.AddRange(this.MakeCRC(result.GetRange(1, result.Count - 1).ToArray()));
            // Trailing byte ends the frame.
            result.Add((byte)3);
            return result.ToArray();
        }

        /// <summary>
        /// Adds each byte into an unsigned sum and passes it with the "X4" hex format to
        /// SplitNumber. Example: length 0x24, sequence 0x20, command 0x4A and 0x05 sum to 0x93,
        /// which "X4" renders as "0093".
        /// </summary>
        protected override byte[] MakeCRC(byte[] data)
        {
            uint sum = 0;
            for (int i = 0; i < data.Length; i++)
            {
                sum += data[i];
            }
            return SplitNumber(sum, "X4");
        }
        #region GeneratingCommands

        /// <summary>
        /// Payload is "clerk,password,unicSaleNumber,1", with the arguments inserted as given.
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new byte[][] 
                        { 
                            this.GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, 
                            string.Format("{0},{1},{2},1",
                                clerkNumber, password, unicSaleNumber)) 
                        };
        }
        /// <summary>
        /// Payload is "clerk,password,1".
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password)
        {
            return new byte[][] 
                        { 
                            this.GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument,
                            string.Format("{0},{1},1",
                                clerkNumber, password)) 
                        };
        }

        /// <summary>
        /// Reason is checked first: one missing from SupportedRefundReasons throws
        /// NotSupportedException with a localized message. Payload order is clerk, password,
        /// unicSaleNumber, 1, reason, receipt number, receipt date, fiscal memory number. The
        /// reason byte is written as decimal text, so 0x01 goes out as "1", and the date as
        /// two-digit day, month, year, hour, minute and second with no separators.
        /// </summary>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, 
            string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, 
            RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            if (!this.SupportedRefundReasons.ContainsKey(reason))
                throw new NotSupportedException(string.Format("{0} {1}!",
                       Common.Resources.LocalizationService.GetValue("strNotSupported"), 
                       Common.Helpers.EnumHelper<RefundReasonEnum>.GetName(reason)));
            return new byte[][] 
                        { 
                            this.GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument,
                            string.Format("{0},{1},{2},1,{3},{4},{5},{6}",
                                clerkNumber, password, unicSaleNumber, SupportedRefundReasons[reason],
                                receiptNumber, receiptDate.ToString("ddMMyyHHmmss"), fiscalMemoryNumber)) 
                        };
        }

        /// <summary>
        /// Payload is "10" alone when discount is zero, otherwise "10;" plus the negated discount
        /// in invariant culture: a discount of 5 gives "10;-5" and -2.5 gives "10;2.5".
        /// </summary>
        public override byte[][] PrintSubTotal(decimal discount)
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.SubTotal,
                string.Format("10{0}",
                discount != 0 ? string.Format(";{0}", (decimal.MinusOne * discount).ToString(CultureInfo.InvariantCulture)) : string.Empty)) };
        }

        /// <summary>
        /// Payload: name, tab, tax group, comma, price times quantity (quantity 1 when null)
        /// rounded to 2 places, then a comma and the negated discount only when it is non-zero and
        /// strictly between -100 and 100. Example: "Bread", 'B', 1.25, 3, 10 gives
        /// "Bread\tB,3.75,-10". A null name throws NullReferenceException.
        /// </summary>
        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            if (goodName.Length > this.MaxGoodFiscalNameLength)
            {
                goodName = goodName.Substring(0, MaxGoodFiscalNameLength);
            }
            // Insert keeps all characters, so a 30-character name becomes 22 characters, a newline
            // and the remaining 8.
            if (goodName.Length > this.FiscalLineLength)
            {
                goodName = goodName.Insert(FiscalLineLength, "\n");
            }
            // Math.Round without a mode rounds midpoints to even: a total of 0.125 is sent as 0.12
            // and 0.135 as 0.14. Discounts of 100 or more, or -100 or less, are left out without
            // error.
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.AddItemToFiscalDocument,
                 goodName + "\t" + taxGroup +
                 "," + Math.Round(price * (qtty ?? decimal.One), 2).ToString(CultureInfo.InvariantCulture) +
                 ((-100 < discountPercent && discountPercent < 100 && discountPercent != 0)
                            ? string.Format(",{0}", Math.Round(decimal.MinusOne * discountPercent, 2).ToString(CultureInfo.InvariantCulture)) : string.Empty)) };
        }

        /// <summary>
        /// Unsupported payment kinds throw NotSupportedException and negative amounts
        /// ArgumentOutOfRangeException. Payload is a tab, then the payment letter and amount: cash
        /// 20.50 gives "\tP20.50". A zero amount, the default, sends just the tab with no letter.
        /// </summary>
        public override byte[][] FiscalPayment(PaymentEnum paymentMode = PaymentEnum.Cash, decimal amount = 0)
        {
            if (!this.SupportedPaymentTypes.ContainsKey(paymentMode))
            {
                throw new NotSupportedException(string.Format("{0} {1}!",
                    Common.Resources.LocalizationService.GetValue("strNotSupported"), Common.Helpers.EnumHelper<PaymentEnum>.GetName(paymentMode)));
            }
            if (amount < 0)
            {
                throw new ArgumentOutOfRangeException("amount");
            }
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.FiscalPayment,
               "\t" + (amount != 0 ? (this.SupportedPaymentTypes[paymentMode] + amount.ToString(CultureInfo.InvariantCulture)) : string.Empty) ) };
        }

        /// <summary>
        /// Texts longer than LineLength (42) are cut; shorter ones are sent unchanged. A null text
        /// throws NullReferenceException.
        /// </summary>
        public override byte[][] WriteFiscalLine(string text)
        {
            if (text.Length > this.LineLength)
            {
                text = text.Substring(0, LineLength);
            }
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.WriteFiscalLine,
                text ) };
        }

        public override byte[][] CloseFiscalDocument()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.CloseFiscalDocument,
                 null) };
        }

        public override byte[][] CancelFiscalDocument()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.CancelFiscalDocument,
                 null) };
        }

        public override byte[][] PrintFiscalBarcode()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.PrintFiscalBarcode,
                 null) };
        }

        /// <summary>
        /// Sends the fixed data "1" with the duplicate command.
        /// </summary>
        public override byte[][] PrintFiscalDuplicate()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.PrintFiscalDuplicate,
                 "1") };
        }

        /// <summary>
        /// number is required (null or whitespace throws ArgumentException) and cut to 14
        /// characters; the tax number is cut to 14, seller and receiver to ClientInfoDataLength,
        /// and null optional fields become empty. Fields are joined with tabs in the order number,
        /// numberType as its numeric value, seller, receiver, client, tax number, address.
        /// </summary>
        public override byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType,
                string sellerName, string receiverName, string clientName,
                string taxNumber, string address)
        {
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentException("number");
            if (number.Length > 14) number = number.Substring(0, 14);
            if (sellerName == null) sellerName = string.Empty;
            if (sellerName.Length > ClientInfoDataLength) sellerName = sellerName.Substring(0, ClientInfoDataLength);
            if (receiverName == null) receiverName = string.Empty;
            if (receiverName.Length > ClientInfoDataLength) receiverName = receiverName.Substring(0, ClientInfoDataLength);
            if (clientName == null) clientName = string.Empty;
            if (clientName.Length > this.LineLength) clientName = clientName.Substring(0, ClientInfoDataLength);
            if (taxNumber == null) taxNumber = string.Empty;
            if (taxNumber.Length > 14) taxNumber = taxNumber.Substring(0, 14);
            if (address == null) address = string.Empty;
            // Newlines are removed first so that the only line break in the address is the one
            // placed between the two parts below.
            address = address.Replace("\n", "");
            string[] finalAddress = new string[2];
            // Splits the address into at most two parts: the first pass (i = 1) takes up to 36 - 7
            // = 29 characters, the second (i = 0) up to 36, and anything beyond 65 characters is
            // dropped. Example: a 70-character address becomes 29 and 36 characters, losing the
            // last 5. The loop stops once the address is used up, leaving the second slot null.
            for (int i = 1; address.Length > 0 && i >= 0; i--)
            {
                int partLength = Math.Min(address.Length, ClientInfoDataLength - i * 7);
                finalAddress[1 - i] = address.Substring(0, partLength);
                address = address.Substring(partLength);
            }
            // string.Join treats null slots as empty, so an empty address sends "\n" and a short
            // one sends its text followed by "\n".
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.PrintClientInformation,
                string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}",
                number, (byte)numberType, sellerName, receiverName, clientName,
                taxNumber, string.Join("\n", finalAddress)))
            };
        }

        /// <summary>
        /// clearData selects data "0", otherwise "2".
        /// </summary>
        public override byte[][] DailyReport(bool clearData)
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.DailyReport, clearData ? "0" : "2")};
        }

        /// <summary>
        /// Reversed dates are swapped so the earlier one always goes first; both are sent as
        /// ddMMyy, comma-separated, so the time of day is dropped.
        /// </summary>
        public override byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            if (endDate < startDate)
            {
                var temp = endDate;
                endDate = startDate;
                startDate = temp;
            }

            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, 
                startDate.ToString("ddMMyy") + "," + endDate.ToString("ddMMyy"))};
        }

        /// <summary>
        /// Same swap and ddMMyy format as the summary report, with the detailed-report command
        /// byte.
        /// </summary>
        public override byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            if (endDate < startDate)
            {
                var temp = endDate;
                endDate = startDate;
                startDate = temp;
            }

            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.DetailedFiscalReportFromDateToDate,
                startDate.ToString("ddMMyy") + "," + endDate.ToString("ddMMyy"))};
        }

        /// <summary>
        /// Swaps a reversed range, so (20, 5) is sent as "5,20".
        /// </summary>
        public override byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            if (endNum < startNum)
            {
                var temp = startNum;
                startNum = endNum;
                endNum = temp;
            }

            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.SummaryFiscalFromNumToNum,
                startNum.ToString() + "," + endNum.ToString())};
        }

        /// <summary>
        /// Same ordering and format as the summary range report.
        /// </summary>
        public override byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            if (endNum < startNum)
            {
                var temp = startNum;
                startNum = endNum;
                endNum = temp;
            }

            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.DetailedFiscalFromNumToNum,
                startNum.ToString() + "," + endNum.ToString())};
        }

        /// <summary>
        /// This and the query commands below carry no data, so each frame has a length byte of 36.
        /// </summary>
        public override byte[][] GetLastFiscalRecordDateTime()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetLastFiscalRecordDateTime, null) };
        }

        public override byte[][] GetStatusBytes()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetStatusBytes, null) };
        }

        public override byte[][] GetCurrentReceiptInfo()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetCurrentReceiptInfo, null) };
        }

        public override byte[][] GetNumberOfLastPrintedDocument()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetNumberOfLastPrintedDocument, null) };
        }

        public override byte[][] GetPrinterSerialNumber()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetPrinterSerialNumber, null) };
        }

        /// <summary>
        /// In the Datecs fiscal table this and the other three printer-info queries share byte 0x5A
        /// and send no data, so their frames differ at most in the sequence number.
        /// </summary>
        public override byte[][] GetPrinterFiscalMemoryNumber()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetPrinterFiscalMemoryNumber, null) };
        }

        public override byte[][] GetPrinterFirmwareDate()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareDate, null) };
        }

        public override byte[][] GetPrinterFirmwareRevision()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareRevision, null) };
        }

        public override byte[][] MovePaper()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.MovePaper, null) };
        }

        /// <summary>
        /// Sends the non-fiscal opening command without data.
        /// </summary>
        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.OpenNonFiscalDocument, null) };
        }

        public override byte[][] CloseNonFiscalDocument()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.CloseNonFiscalDocument, null) };
        }

        /// <summary>
        /// Cut to LineLength (42), the same limit as fiscal lines.
        /// </summary>
        public override byte[][] WriteNonFiscalLine(string text)
        {
            if (text.Length > this.LineLength)
            {
                text = text.Substring(0, LineLength);
            }
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.WriteNonFiscalLine, text) };
        }

        /// <summary>
        /// Reading this property throws NotSupportedException; MoneyTransfer below does not read
        /// it.
        /// </summary>
        public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes => throw new NotSupportedException();

        /// <summary>
        /// CashOut amounts are negated and any other transfer type is sent as given, in invariant
        /// culture: a cash-out of 50 is sent as "-50", any other type with 50 as "50".
        /// </summary>
        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerckNumber, string password)
        {
            if (transferType == MoneyTransferEnum.CashOut)
            {
                amount *= decimal.MinusOne;
            }
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.MoneyTransfer, amount.ToString(CultureInfo.InvariantCulture)) };
        }

        public override byte[][] PrintDiagnostics()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.PrintDiagnostics, null) };
        }

        public override byte[][] PrintLogo()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.PrintLogo, null) };
        }

        public override byte[][] GetDateTime()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetCurrentDateTime, null )};
        }

        /// <summary>
        /// Reversed dates are swapped and the data is "R,A" followed by the start and end dates as
        /// ddMMyy, comma-separated. GetJournalNextRecord uses the same command byte with data "N".
        /// </summary>
        public override byte[][] GetJournalFirstRecord(DateTime startDate, DateTime endDate)
        {
            if (endDate < startDate)
            {
                var temp = endDate;
                endDate = startDate;
                startDate = temp;
            }
            
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetJournalReport, 
                string.Format("R,A{0},{1}", startDate.ToString("ddMMyy"), endDate.ToString("ddMMyy"))) };
        }

        /// <summary>
        /// Works only when the Commands table has GetJournalReport, as both Datecs tables do.
        /// </summary>
        public override byte[][] GetJournalNextRecord()
        {
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.GetJournalReport, "N") };
        }

        /// <summary>
        /// Throws NotSupportedException for any command and value.
        /// </summary>
        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
