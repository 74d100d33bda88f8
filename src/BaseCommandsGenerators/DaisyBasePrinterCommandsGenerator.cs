/*
 * Builds framed commands for a family of fiscal printers. Most public methods turn their arguments
 * into a comma- or tab-separated text payload and pass it, with a command key, to GenerateCommand.
 * GenerateCommand looks up the command byte in Commands, wraps the encoded payload with a start
 * byte, a length byte, a sequence number, a terminator and a checksum from MakeCRC, then closes
 * the frame. Text widths come from LineLength, ClientInfoDataLength and MaxGoodFiscalNameLength.
 * Payment codes come from SupportedPaymentTypes, which depends on the SpportedCountriesEnum field.
 * Each supported call returns exactly one frame inside a byte[][].
 */
using Common.Encodings;
using Common.Enums;
using Common.Helpers;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PrinterService.BaseCommandsGenerators
{
    internal abstract class DaisyBasePrinterCommandsGenerator : BaseCommandsGenerator
    {
        /// <summary>
        /// Selects the payment table in SupportedPaymentTypes. The constructor does not set it, so
        /// until something assigns it, it holds the enum's default value.
        /// </summary>
        public SupportedCountriesEnum SpportedCountriesEnum;

        public DaisyBasePrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
            {

        }

        /// <summary>
        /// Width to which client names and address lines are cut; it is 32 unless a subclass
        /// overrides LineLength.
        /// </summary>
        public override int ClientInfoDataLength
        {
            get
            {
                return this.LineLength;
            }
        }

        public override int LineLength
        {
            get { return 32; }
        }

        /// <summary>
        /// 28, four characters fewer than LineLength. WriteNonFiscalLine below truncates to
        /// LineLength, not to this value.
        /// </summary>
        public override int NonFiscalLineLenght => 28;

        /// <summary>
        /// AddItemToFiscalDocument splits item names into two halves of 56 / 2 = 28 characters.
        /// </summary>
        public override int MaxGoodFiscalNameLength => 56;


        /// <summary>
        /// Builds a new dictionary on each read, mapping each payment kind to its one-character
        /// code in the payment command. Georgia has four kinds, with the card and voucher codes
        /// swapped relative to the default table ('N'/'C' instead of 'C'/'N'). In the default
        /// table, six kinds share 'D'. A kind missing from the table, such as WithDebitCard for
        /// Georgia, is rejected by FiscalPayment.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes
        {
            get
            {
                switch (this.SpportedCountriesEnum)
                {
                    case SupportedCountriesEnum.Georgia:
                        {
                            return new Dictionary<PaymentEnum, char>()
                            {
                                {PaymentEnum.Cash, 'P'},
                                {PaymentEnum.WithCreditCard, 'N'},
                                {PaymentEnum.Bank,'D' },
                                {PaymentEnum.VoucherPayment,'C' },
                            };
                        }
                    default:
                        {
                            return new Dictionary<PaymentEnum, char>()
                            {
                                {PaymentEnum.Cash, 'P'},
                                {PaymentEnum.WithCreditCard, 'C'},
                                {PaymentEnum.WithDebitCard,'D' },
                                {PaymentEnum.VoucherPayment,'N' },
                                {PaymentEnum.WithOther,'D' },
                                {PaymentEnum.RecipePayment,'D' },
                                {PaymentEnum.CouponPayment,'D' },
                                {PaymentEnum.Check,'D' },
                                {PaymentEnum.Bank,'D' },
                            };
                        }
                }
            }
        }

        public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Only Windows-1251 is listed. It is a single-byte code page, so the character count that
        /// GenerateCommand puts in the length byte equals the number of payload bytes.
        /// </summary>
        public override EncodingEnum[] SupportedEncodings => new[]
        {
            EncodingEnum.Windows1251
        };

        protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
        {
            // An unknown command is rejected before any bytes are built; the exception message is
            // the command's name.
            if (!this.Commands.ContainsKey(printerCommand))
            {
                throw new NotSupportedException(printerCommand.ToString());
            }
            // Null data becomes an empty payload, so a command with no arguments still gets a
            // complete frame.
            if (data == null)
            {
                data = string.Empty;
            }
            List<byte> listOfbytes = new List<byte>()
            {
                0x01,
            };
            // Length byte: 36 plus the payload's character count. With no data it is 36 (0x24),
            // and with the payload "1" it is 37. The cast keeps only the low eight bits, so a
            // payload longer than 219 characters wraps around.
            listOfbytes.Add((byte)(36 + data.Length));
            // Sequence number taken from Seq and cut to one byte.
            listOfbytes.Add((byte)(this.Seq));
            listOfbytes.Add(this.Commands[printerCommand]);
            if (!string.IsNullOrEmpty(data))
                listOfbytes.AddRange(this.Encoding.GetBytes(data));
            // 0x05 ends the payload section, and it is included in the checksum.
            listOfbytes.Add(0x05);
            // The checksum covers every byte after the leading 0x01, up to and including the 0x05.
            listOfbytes.AddRange(this.MakeCRC(listOfbytes.GetRange(1, listOfbytes.Count - 1).ToArray()));
            // 0x03 closes the frame after the checksum bytes.
            listOfbytes.Add(0x03);
            return listOfbytes.ToArray();
        }
        protected override byte[] MakeCRC(byte[] data)
        {
            // Plain additive checksum: every byte is added into an unsigned int, and the total
            // goes to SplitNumber with format "X4". For example, bytes 0x25, 0x20, 0x30, 0x31 and
            // 0x05 sum to 0xAB, which X4 writes as "00AB".
            uint res = 0;
            for (int i = 0; i < data.Length; i++)
            {
                res += data[i];
            }
            return this.SplitNumber(res, "X4");
        }

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            // The payload is clerk, password and unique sale number joined by commas, e.g.
            // "1,0000,ABC".
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, string.Format("{0},{1},{2}", clerkNumber, password, unicSaleNumber))
            };
        }

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password)
        {
            // Same command without the sale number, e.g. "1,0000".
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, string.Format("{0},{1}", clerkNumber, password))
            };
        }

        public override byte[][] PrintSubTotal(decimal discount)
        {
            // The payload is "10", followed, only for a nonzero discount, by "$" and the discount
            // with its sign flipped. A discount of 5 gives "10$-5", -3 gives "10$3" and 0 gives
            // plain "10".
            return new byte[][]{
                this.GenerateCommand(
                    PrinterCommandsEnum.SubTotal,
                    string.Format("10{0}",
                    discount != 0m ? string.Format("${0}", (-1 * discount).ToString(
                        CultureInfo.InvariantCulture)) : string.Empty
                        )
                    )
            };
        }

        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            // The reason must be in SupportedRefundReasons, which also supplies the numeric code
            // written after "R".
            if (!SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");
            }
            // The payload has three tab-separated parts. The first is clerk, password and sale
            // number. The second is "R" plus the reason code, the original receipt number and its
            // date as dd-MM-yy HH:mm:ss. The third is the fiscal memory number.
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, string.Format("{0},{1},{2}\tR{3},{4},{5}\t{6}",
                clerkNumber, password, unicSaleNumber, this.SupportedRefundReasons[reason], receiptNumber, receiptDate.ToString("dd-MM-yy HH:mm:ss"), fiscalMemoryNumber))
            };
        }

        public override byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName, string clientName, string taxNumber, string address)
        {
            // A blank client number is refused; the exception's message is the text "number".
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentException(nameof(number));
            // The client number and tax number are cut to 14 characters, and the three names to
            // ClientInfoDataLength. Null optional values become empty strings first, so the length
            // checks never see null.
            if (number.Length > 14)
                number = number.Substring(0, 14);
            if (taxNumber == null)
                   taxNumber = string.Empty;                      
            if (taxNumber.Length > 14)
                taxNumber = taxNumber.Substring(0, 14);           
            if (sellerName == null)
                sellerName = string.Empty;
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

            // Tabs separate fields in the payload, so any tab inside the address is removed before
            // it is split.
            address = address.Replace("\t", "");
            List<string> addressLines = new List<string>();
            // Splits the address into chunks of ClientInfoDataLength characters, trimming leading
            // spaces from each remainder. With a width of 32, a 70-character address gives lines
            // of 32, 32 and 6 characters, or fewer if a remainder starts with spaces.
            while (address.Length > this.ClientInfoDataLength)
            {
                addressLines.Add(address.Substring(0, this.ClientInfoDataLength));
                address = address.Substring(this.ClientInfoDataLength).TrimStart();
            }
            // The last piece is always added, so an empty address still yields one empty line.
            addressLines.Add(address);
            // The fields are number, tax number, seller, receiver and client, then an extra tab
            // before the address lines. That leaves an empty field between the client name and the
            // first address line, and the address lines themselves are tab-separated.
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.PrintClientInformation, string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}",number,
                taxNumber, sellerName, receiverName, clientName, "\t"+ string.Join("\t", addressLines.ToArray())))
            };

        }

        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            // The name is split into two lines of 28 characters each. A name of 28 characters or
            // fewer goes on line one alone. A longer name has its first 28 characters on line one
            // and the next 28 at most on line two, and anything past 56 is dropped.
            int goodNameFirstHalfLength = MaxGoodFiscalNameLength / 2;
            int goodNameSecondHalfLength = MaxGoodFiscalNameLength / 2;
            string itemName1 = goodName.Length > goodNameSecondHalfLength ? goodName.Substring(0, Math.Min(goodName.Length, goodNameFirstHalfLength)) : goodName;
            string itemName2;
            if (qtty.HasValue)
            {
                itemName2 = goodName.Length > goodNameSecondHalfLength ? goodName.Substring(goodNameFirstHalfLength, Math.Min(goodNameSecondHalfLength, goodName.Length - goodNameFirstHalfLength)) : string.Empty;
            }
            else
            {
                itemName2 = goodName.Length > goodNameSecondHalfLength ? goodName.Length > goodNameFirstHalfLength ? goodName.Substring(goodNameFirstHalfLength, Math.Min(goodNameSecondHalfLength, goodName.Length - goodNameFirstHalfLength)) : " " : string.Empty;
            }
            // Payload: line one, a newline plus line two when there is one, a tab, the tax group,
            // then the line total. The total is price × quantity (quantity 1 when null), rounded
            // to 2 places with Math.Round's default banker's rounding. A nonzero discount strictly
            // between -100 and 100 is appended as a comma and its negation; any other discount is
            // left out. Example: "Milk", 'Б', price 1.25, qtty 3, discount 10 gives
            // "Milk\tБ3.75,-10".
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.AddItemToFiscalDocument, string.Format("{0}{1}{2}{3}{4}{5}",
                itemName1, (!string.IsNullOrEmpty(itemName2)) ? "\n" + itemName2 : "", "\t", taxGroup, Math.Round(price * (qtty ?? 1), 2).ToString(CultureInfo.InvariantCulture),
                ((-100 < discountPercent && discountPercent < 100) && discountPercent != 0) ?  string.Format(",{0}",(Math.Round(-1*discountPercent,2)).ToString(
                    CultureInfo.InvariantCulture)) :  string.Empty ))
            };
        }

        public override byte[][] FiscalPayment(PaymentEnum paymentMode, decimal amount)
        {
            // A payment kind missing from the current country's table is rejected, and so is a
            // negative amount.
            if (!this.SupportedPaymentTypes.ContainsKey(paymentMode))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<PaymentEnum>.GetName(paymentMode)}!");
            }
            if (amount < 0m)
            {
                throw new ArgumentOutOfRangeException(nameof(amount));
            }

            // The payload is a tab, then the payment code and the amount, e.g. Cash 20.50 gives
            // "\tP20.50", since decimal keeps its scale. A zero amount sends only the tab, with no
            // code.
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.FiscalPayment, "\t" + (amount != 0m ? this.SupportedPaymentTypes[paymentMode] + amount.ToString(CultureInfo.InvariantCulture)
                : string.Empty))
            };
        }

        public override byte[][] WriteFiscalLine(string text)
        {
            // Text longer than LineLength (32) is cut; shorter text is sent as is.
            if (text.Length > this.LineLength)
            {
                text = text.Substring(0, this.LineLength);
            }
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.WriteFiscalLine, text)
            };
        }

        public override byte[][] CloseFiscalDocument()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.CloseFiscalDocument)
            };
        }

        public override byte[][] CancelFiscalDocument()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.CancelFiscalDocument)
            };
        }

        public override byte[][] PrintFiscalBarcode()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.PrintFiscalBarcode)
            };
        }

        public override byte[][] PrintFiscalDuplicate()
        {
            // Sends the duplicate command with the fixed payload "1".
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.PrintFiscalDuplicate, "1")
            };
        }

        public override byte[][] DailyReport(bool clearData)
        {
            // clearData selects payload "0"; otherwise the payload is "2".
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.DailyReport, clearData ? "0" : "2")
            };
        }

        public override byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            // Reversed dates are swapped so the earlier one comes first. Both are sent as ddMMyy,
            // separated by a comma, with no time part.
            if (endDate < startDate)
            {
                DateTime tempDate = endDate;
                endDate = startDate;
                startDate = tempDate;
            }
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, startDate.ToString("ddMMyy") + "," + endDate.ToString("ddMMyy"))
            };
        }

        public override byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            // Same ordering and format as SummaryFiscalFromDateToDate.
            if (endDate < startDate)
            {
                DateTime tempDate = endDate;
                endDate = startDate;
                startDate = tempDate;
            }
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, startDate.ToString("ddMMyy") + "," + endDate.ToString("ddMMyy"))
            };
        }

        public override byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            // The numbers are put in ascending order and sent as plain decimals, e.g. (20, 5)
            // becomes "5,20".
            if (endNum < startNum)
            {
                ushort tempNum = startNum;
                startNum = endNum;
                endNum = tempNum;
            }
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.SummaryFiscalFromNumToNum, startNum.ToString() + "," + endNum.ToString())
            };
        }


        public override byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            // Same ordering and format as SummaryFiscalFromNumToNum.
            if (endNum < startNum)
            {
                ushort tempNum = startNum;
                startNum = endNum;
                endNum = tempNum;
            }
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.DetailedFiscalFromNumToNum, startNum.ToString() + "," + endNum.ToString())
            };
        }

        public override byte[][] GetLastFiscalRecordDateTime()
        {
            // This and the following queries send the command with an empty payload.
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.GetLastFiscalRecordDateTime)
            };
        }

        public override byte[][] GetStatusBytes()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.GetStatusBytes)
            };
        }

        public override byte[][] GetCurrentReceiptInfo()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.GetCurrentReceiptInfo)
            };
        }


        public override byte[][] GetNumberOfLastPrintedDocument()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.GetNumberOfLastPrintedDocument)
            };
        }


        public override byte[][] GetPrinterSerialNumber()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.GetPrinterSerialNumber)
            };
        }

        public override byte[][] GetPrinterFiscalMemoryNumber()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.GetPrinterFiscalMemoryNumber)
            };
        }

        public override byte[][] GetPrinterFirmwareDate()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareDate)
            };
        }

        public override byte[][] GetPrinterFirmwareRevision()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareRevision)
            };
        }

        public override byte[][] MovePaper()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.MovePaper)
            };
        }

        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            // Sent with an empty payload.
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.OpenNonFiscalDocument)
            };
        }

        public override byte[][] CloseNonFiscalDocument()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.CloseNonFiscalDocument)
            };
        }

        public override byte[][] WriteNonFiscalLine(string text)
        {
            // Cut to LineLength, 32, before framing.
            if (text.Length > this.LineLength)
            {
                text = text.Substring(0, this.LineLength);
            }

            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.WriteNonFiscalLine, text)
            };
        }

        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerckNumber, string password)
        {
            // Cash-out is sent as a negative amount, e.g. 50 becomes "-50"; any other transfer
            // type sends the amount unchanged. Only the amount goes into the payload.
            if (transferType == MoneyTransferEnum.CashOut)
            {
                amount *= -1;
            }
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.MoneyTransfer, amount.ToString(System.Globalization.CultureInfo.InvariantCulture))
            };
        }

        public override byte[][] PrintDiagnostics()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.PrintDiagnostics)
            };
        }

        public override byte[][] PrintLogo()
        {
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.PrintLogo)
            };
        }

        public override byte[][] SetDateTime(DateTime dt, string format)
        {

            // The caller's format decides the text; a null format gives DateTime's general "G"
            // form in the current culture.
            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.SetDateTime, dt.ToString(format))
            };
        }

        public override byte[][] GetDateTime()
        {

            return new byte[][]{
                this.GenerateCommand(PrinterCommandsEnum.GetCurrentDateTime)
            };
        }

        public override byte[][] GetJournalFirstRecord(DateTime startDate, DateTime endDate)
        {
            // Journal reading is not offered by this printer family.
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
