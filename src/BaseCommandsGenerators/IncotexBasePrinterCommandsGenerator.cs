/*
 * Builds request packets for Incotex devices. Each public method turns its arguments into a text
 * field, using commas, tabs or newlines as separators, and passes it with a command enum to
 * GenerateCommand. GenerateCommand looks up the command byte in Commands, frames the data with a
 * length byte and the Seq byte, and appends the MakeCRC checksum. Methods that build a packet
 * return a one-element array, so callers send the entries in order. Commands and the length and
 * payment properties are virtual, so a subclass can replace them; any command missing from the
 * active map makes GenerateCommand throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Common.Enums;
using Common.Helpers;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Базов команден генератор за Incotex принтери
    /// </summary>
    internal abstract class IncotexBasePrinterCommandsGenerator : BaseCommandsGenerator
    {
        public SupportedCountriesEnum SpportedCountriesEnum;
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="baseProperty">Адаптер</param>
        public IncotexBasePrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// Client info fields share the 38-character line width: PrintClientInformation cuts
        /// seller, receiver and client names to it, and the address part lengths are derived from
        /// it.
        /// </summary>
        public override int ClientInfoDataLength => this.LineLength;
        public override int LineLength => 38;
        public override int NonFiscalLineLenght => 34;



        /// <summary>
        /// AddItemToFiscalDocument splits an item name into two halves of half this limit, 30
        /// characters each.
        /// </summary>
        public override int MaxGoodFiscalNameLength => 60;

        /// <summary>
        /// A new dictionary is built on each access. Several payment kinds share one code
        /// character, so the device receives the same code for them. FiscalPayment rejects any kind
        /// not listed here.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes
        => new Dictionary<PaymentEnum, char>
        {
            {PaymentEnum.Cash,             'P'},
            {PaymentEnum.Check,            'N'},
            {PaymentEnum.WithCreditCard,   'D'},
            {PaymentEnum.WithDebitCard,    'C'},
            {PaymentEnum.RecipePayment,    'P'},
            {PaymentEnum.VoucherPayment,    'P'},
            {PaymentEnum.CouponPayment,    'P'},
            {PaymentEnum.WithOther,        'P'},
            {PaymentEnum.Bank             ,'P'}
        };

        public override EncodingEnum[] SupportedEncodings
                => new[] { EncodingEnum.Windows1251 };

        /// <summary>
        /// This base map holds only the commands listed here. A derived generator replaces it as a
        /// whole rather than merging with it.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands => 
            new Dictionary<PrinterCommandsEnum, byte>
        {
             {PrinterCommandsEnum.GetStatusBytes,              74 },
             {PrinterCommandsEnum.GetCurrentDateTime,          62 },
             {PrinterCommandsEnum.MovePaper,                   44 },
             {PrinterCommandsEnum.OpenNonFiscalDocument,       38 },
             {PrinterCommandsEnum.CloseNonFiscalDocument,      39 },
             {PrinterCommandsEnum.WriteNonFiscalLine,          42 },
             {PrinterCommandsEnum.PrintDiagnostics,            71 },
             {PrinterCommandsEnum.PrintSeparationLine,         54 },
             {PrinterCommandsEnum.GetPrinterSerialNumber,      90 },

             {PrinterCommandsEnum.SetDateTime,                 61 }
        };

        /// <summary>
        /// The date text is whatever dt.ToString(format) yields; no format is fixed here.
        /// </summary>
        public override byte[][] SetDateTime(DateTime dt, string format)
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.SetDateTime, dt.ToString(format)) };
        }

        /// <summary>
        /// Метод за генериране  на съобщение към принтера
        /// </summary>
        /// <param name="printerCommand">Команда на принтера</param>
        /// <param name="data">Параметри към команда</param>
        /// <returns>Готова за изпращане заявка</returns>
        protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
        {
            // Fails before any byte is built for every command absent from the active Commands
            // map.
            if (!Commands.ContainsKey(printerCommand))
                throw new NotSupportedException(printerCommand.ToString());

            // Null data is treated as empty, so the packet then carries no data bytes and its
            // length byte is 36.
            if (data == null)
                data = string.Empty;

            // Packet layout is 0x01, length, sequence, command byte, data bytes, 0x05, checksum,
            // 0x03. The length byte is 36 plus the data's character count. The cast keeps only the
            // low 8 bits, so data longer than 219 characters wraps the value around.
            var result = new List<byte>
            {
                0x01
            };
            
            //Дължина на пакет
            result.Add((byte) (36 + data.Length)); 
           
            //Пореден номер
            result.Add((byte) Seq);

            //Команда
            result.Add(Commands[printerCommand]);

            // If Encoding is the single-byte Windows-1251 listed in SupportedEncodings, each
            // character yields one byte, which keeps the length byte in step with the bytes sent.
            if (!String.IsNullOrEmpty(data))
                result.AddRange(Encoding.GetBytes(data));

            // The checksum covers everything from the length byte up to and including this 0x05,
            // but not the leading 0x01.
            result.Add(0x05);

            //CRC
            result.AddRange(MakeCRC(result.GetRange(1, result.Count - 1).ToArray()));

            //End
            result.Add(0x03);

            return result.ToArray();
        }


        /// <summary>
        /// A plain byte sum, not a polynomial CRC. For a status request with sequence 32, the bytes
        /// 36, 32, 74 and 5 sum to 147. That sum is passed to SplitNumber with the four-digit hex
        /// format "X4".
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

        /// <summary>
        /// Извличане на текущите дата и час от принтера
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] GetDateTime()
        {
            // Takes no data, so the packet is 0x01, 36, sequence, 62, 0x05, checksum, 0x03.
            return new[] { GenerateCommand(PrinterCommandsEnum.GetCurrentDateTime) };
        }
        

        /// <summary>
        /// Извеждане на генерици данни
        /// </summary>
        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            // Generic commands are not offered here; every call throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The sale number fills the slot that the other overload gives to the password. Leading
        /// zeros are stripped from the clerk number, so "007" is sent as "7".
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber.TrimStart('0')},{unicSaleNumber},0")};
        }

        /// <summary>
        /// Отваряне на фискален документ
        /// </summary>
        /// <param name="clerkNumber">Номер на продавач</param>
        /// <param name="password">Парола на оператора</param>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password)
        {
            // Data is "clerk,password,0". A clerk number made only of zeros trims to an empty
            // first field.
            return new[] {this.GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber.TrimStart('0')},{password},0") };
        }

        /// <summary>
        /// Отваряне на сторниращ касов бон
        /// </summary>
        /// <param name="clerkNumber">Номер на продавач</param>
        /// <param name="password">Парола на отговорно лице</param>
        /// <param name="unicSaleNumber">УНП на операцията</param>
        /// <param name="receiptNumber">Номер на оригинала</param>
        /// <param name="receiptDate">Датата на издаване на документа - оригинал</param>
        /// <param name="fiscalMemoryNumber">Номера на фискалната памет на касовия апарат</param>
        /// <param name="reason">Причина за сторно</param>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            // Only reasons present in SupportedRefundReasons are accepted. The message joins the
            // localized "strNotSupported" text with the reason's name.
            if (!SupportedRefundReasons.ContainsKey(reason))
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");

            // Data fields are the clerk, sale number, original receipt number, then the reason
            // byte as a character written twice followed by 0. After those come the original's
            // date as dd-MM-yy HH:mm:ss and the fiscal memory number.
            return new[] { this.GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, $"{clerkNumber.TrimStart('0')},{unicSaleNumber},{receiptNumber},{Convert.ToChar(SupportedRefundReasons[reason])}{Convert.ToChar(SupportedRefundReasons[reason])}{0},{receiptDate.ToString("dd-MM-yy HH:mm:ss")},{fiscalMemoryNumber}") };
        }

        /// <summary>
        /// Печат на междинна сума (субтотал)
        /// </summary>
        /// <param name="discount">Отстъпка вел. число от 0 до 99.99</param>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] PrintSubTotal(decimal discount)
        {
            // Data is "10", followed by ";" and the negated discount when the discount is
            // non-zero. A discount of 5 sends "10;-5", while zero sends just "10". Invariant
            // culture keeps a dot as the decimal separator on any host locale.
            return new[] { this.GenerateCommand(PrinterCommandsEnum.SubTotal,
                        $"10{(discount != 0 ? $";{(-1 * discount).ToString(CultureInfo.InvariantCulture)}" : string.Empty)}") };
        }


        /// <summary>
        /// Добавяне на стока към фискален бон
        /// </summary>
        /// <param name="goodName">Име на стока</param>
        /// <param name="taxGroup">мапнат номер + ДДС група (A, Б,В, Г)</param>
        /// <param name="price">Единична цена</param>
        /// <param name="qtty">Количество</param>
        /// <param name="discountPercent">Отстъпка</param>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            // Names of 30 characters or fewer go on one line. A 45-character name becomes 30
            // characters, a newline and the remaining 15. For a 70-character name, the second line
            // takes characters 30 to 59 and the rest is dropped.
            int cnt1 = (MaxGoodFiscalNameLength / 2);
            int cnt2 = (MaxGoodFiscalNameLength / 2);

            string firstLine = goodName.Length > cnt2 ? goodName.Substring(0, Math.Min(goodName.Length, cnt1)) : goodName;
            string secondLine;

            if(qtty.HasValue)
            {
                secondLine = goodName.Length > cnt2 ? goodName.Substring(cnt1, Math.Min(cnt2, goodName.Length - cnt1)) : string.Empty;
            }
            else
            {
                secondLine = goodName.Length > cnt2 ? goodName.Length > cnt1 ? goodName.Substring(cnt1, Math.Min(cnt2, goodName.Length - cnt1)): " " : string.Empty;
            }

            // Data is the name, a tab, the tax group, and price times quantity (1 when null)
            // rounded to two decimals. A ",-discount" part follows only for a non-zero discount
            // strictly between -100 and 100. Example: "Milk", 'A', 1.20, 3, 10 gives
            // "Milk\tA3.60,-10", and a discount of 100 is left out.
            return new[] { 
                this.GenerateCommand(PrinterCommandsEnum.AddItemToFiscalDocument,
                        $"{firstLine}{(!String.IsNullOrEmpty(secondLine) ? "\n" + secondLine : "")}" +
                        $"\t{taxGroup}" +
                        $"{Math.Round(price * (qtty ?? 1m), 2).ToString(CultureInfo.InvariantCulture) }" +
                        $"{(-100 < discountPercent && discountPercent < 100 && discountPercent != 0 ?
                            $",{Math.Round(-1 * discountPercent, 2).ToString(CultureInfo.InvariantCulture)}"
                            : string.Empty)}"
                    )
                };
        }

        /// <summary>
        /// Плащане във фискален бон
        /// </summary>
        /// <param name="paymentMode">Вид плащане</param>
        /// <param name="amount"> Сума за плащане</param>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] FiscalPayment(PaymentEnum paymentMode = PaymentEnum.Cash, decimal amount = 0)
        {
            // Unlisted payment kinds throw before the amount is checked.
            if (!SupportedPaymentTypes.ContainsKey(paymentMode))
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<PaymentEnum>.GetName(paymentMode)}!");

            // Example: WithCreditCard with 25.50 sends a tab followed by "D25.50", with no
            // separator between the code and the amount.
            if (amount < 0)
                throw new ArgumentOutOfRangeException(nameof(amount));

            // A non-zero amount is sent after the type code, and zero sends just the tab (the
            // device pays the balance in cash).
            return new[] {this.GenerateCommand(
                    PrinterCommandsEnum.FiscalPayment,
                   $"\t{(amount != 0 ? SupportedPaymentTypes[paymentMode] + amount.ToString(CultureInfo.InvariantCulture) : string.Empty)}")};
        }


        /// <summary>
        /// Писане на текст във фискален бон
        /// </summary>
        /// <param name="text">Текст</param>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] WriteFiscalLine(string text)
        {
            // Longer text is cut to 38 characters, not wrapped. A null text throws when Length is
            // read.
            if (text.Length > LineLength)
                text = text.Substring(0, LineLength);

            return new[] { this.GenerateCommand(PrinterCommandsEnum.WriteFiscalLine, text) };
        }

        /// <summary>
        /// Затваряне на фискален документ
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] CloseFiscalDocument()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.CloseFiscalDocument) };
        }

        /// <summary>
        /// Анулиране на фискален документ
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] CancelFiscalDocument()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.CancelFiscalDocument) };
        }

        /// <summary>
        /// Печат на фискален баркод
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] PrintFiscalBarcode()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.PrintFiscalBarcode) };
        }

        /// <summary>
        /// Печат на фискален дубликат
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] PrintFiscalDuplicate()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.PrintFiscalDuplicate,"1")};
        }

        //Печат на информация за продавач и получател
        public override byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName,
            string clientName, string taxNumber, string address)
        {
            // Only the identifier is required; other null fields become empty strings. The
            // identifier and tax number are cut to 14 characters and the names to 38.
            if (String.IsNullOrWhiteSpace(number))
                throw new ArgumentException(nameof(number));

            if (number.Length > 14)
                number = number.Substring(0, 14);

            if (sellerName == null)
                sellerName = String.Empty;

            if (sellerName.Length > ClientInfoDataLength)
                sellerName = sellerName.Substring(0, ClientInfoDataLength);

            if (receiverName == null)
                receiverName = String.Empty;

            if (receiverName.Length > ClientInfoDataLength)
                receiverName = receiverName.Substring(0, ClientInfoDataLength);

            if (clientName == null)
                clientName = String.Empty;

            if (clientName.Length > LineLength)
                clientName = clientName.Substring(0, ClientInfoDataLength);

            if (taxNumber == null)
                taxNumber = String.Empty;

            if (taxNumber.Length > 14)
                taxNumber = taxNumber.Substring(0, 14);

            if (address == null)
                address = String.Empty;
            // Newlines are removed so that the only line break in the address field is the one
            // inserted between the two parts below.
            address = address.Replace("\n", "");

            var addr = new string[2];
            // Splits the address into at most two parts: the first up to 31 characters (38 minus
            // 7), the second up to 38, and anything past 69 is dropped. An 80-character address
            // gives parts of 31 and 38 characters and loses 11. A 20-character address fills only
            // the first part.
            for (int i = 1; address.Length > 0 && i >= 0; i--)
            {
                int partLength = Math.Min(address.Length, ClientInfoDataLength - i * 7);
                addr[1 - i] = address.Substring(0, partLength);
                address = address.Substring(partLength);

            }

            // Fields are tab-separated, and the identifier type is written as its numeric value.
            // String.Join writes an empty string for a null part, so a short address ends with a
            // newline and an empty one is just "\n".
            return new[] { this.GenerateCommand(PrinterCommandsEnum.PrintClientInformation, $"{number}\t{(byte)numberType}\t{sellerName}\t{receiverName}\t{clientName}\t{taxNumber}\t{String.Join("\n", addr)}") };
        }



        /// <summary>
        /// Дневен финансов отчет
        /// </summary>
        /// <param name="clearData">С нулиране</param>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] DailyReport(bool clearData)
        {
            // Data is "0" when clearing and "2" otherwise.
            return new[] {  this.GenerateCommand(PrinterCommandsEnum.DailyReport, clearData ? "0" : "2" ) };
        }

        public override byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            // Reversed bounds are swapped so start never exceeds end. Dates go as ddMMyy without
            // separators, unlike the detailed report's dd-MM-yy.
            if (endDate < startDate)
            {
                DateTime tmpDate = endDate;
                endDate = startDate;
                startDate = tmpDate;
            }

            return new[] { this.GenerateCommand(PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, $"{startDate.ToString("ddMMyy")},{endDate.ToString("ddMMyy")}") };
        }

        public override byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            // Uses the same swap as the summary report, but the dates carry dashes as dd-MM-yy.
            if (endDate < startDate)
            {
                DateTime tmpDate = endDate;
                endDate = startDate;
                startDate = tmpDate;
            }

            return new[] { this.GenerateCommand(PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, $"{startDate.ToString("dd-MM-yy")},{endDate.ToString("dd-MM-yy")}") };
        }

        public override byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            // Reversed numbers are swapped, so 20 and 5 are sent as "5,20".
            if (endNum < startNum)
            {
                ushort tmpNum = startNum;
                startNum = endNum;
                endNum = tmpNum;
            }

            return new[] { this.GenerateCommand(PrinterCommandsEnum.SummaryFiscalFromNumToNum, $"{startNum.ToString()},{endNum.ToString()}") };
        }

        public override byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            // Same ordering and "start,end" data as the summary range; only the command differs.
            if (endNum < startNum)
            {
                ushort tmpNum = startNum;
                startNum = endNum;
                endNum = tmpNum;
            }

            return new[] { this.GenerateCommand(PrinterCommandsEnum.DetailedFiscalFromNumToNum, $"{startNum.ToString()},{endNum.ToString()}") };
        }


        /// <summary>
        /// Дата и час на последен фискален запис
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] GetLastFiscalRecordDateTime()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.GetLastFiscalRecordDateTime) };
        }

        /// <summary>
        /// Получява статус на устройството
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] GetStatusBytes()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.GetStatusBytes) };
        }

        /// <summary>
        /// Получава информация за текущия фискален бон
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] GetCurrentReceiptInfo()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.GetCurrentReceiptInfo) };
        }

        /// <summary>
        /// Получава номер на документ от апарат
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] GetNumberOfLastPrintedDocument()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.GetNumberOfLastPrintedDocument) };
        }


        ////////////////////////////////////////////////////////////////////////////////////
        //
        //                           Нефискални функции
        //
        ////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Получава сериен номер на принтер
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] GetPrinterSerialNumber()
        {
            // The serial number, fiscal memory number, firmware date and firmware revision
            // requests all send "1" as data. Their command bytes come from whichever Commands map
            // is active.
            return new[] { this.GenerateCommand(PrinterCommandsEnum.GetPrinterSerialNumber,"1") };
        }

        public override byte[][] GetPrinterFiscalMemoryNumber()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.GetPrinterFiscalMemoryNumber, "1") };
        }

        public override byte[][] GetPrinterFirmwareDate()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareDate, "1") };
        }

        public override byte[][] GetPrinterFirmwareRevision()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareRevision, "1") };
        }

        /// <summary>
        /// Смяна на ред
        /// </summary>
        /// <returns>Последователност от байтове за изпращане</returns>
        public override byte[][] MovePaper()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.MovePaper) };
        }

        /// <summary>
        /// The packet carries no data fields.
        /// </summary>
        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.OpenNonFiscalDocument) };
        }

        public override byte[][] CloseNonFiscalDocument()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.CloseNonFiscalDocument)};
        }

        /// <summary>
        /// Text is cut to LineLength, 38 characters.
        /// </summary>
        public override byte[][] WriteNonFiscalLine(string text)
        {
            if (text.Length > LineLength)
                text = text.Substring(0, LineLength);

            return new[] { this.GenerateCommand(PrinterCommandsEnum.WriteNonFiscalLine, text)};
        }

        /// <summary>
        /// Reading this property always throws NotSupportedException.
        /// </summary>
        public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes => throw new NotSupportedException();

        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerckNumber, string password)
        {
            // The sign carries the direction: a cash-out of 20 is sent as "-20". Every other
            // transfer type sends the amount as given.
            if (transferType == MoneyTransferEnum.CashOut)
                amount *= -1;

            return new[] { this.GenerateCommand(PrinterCommandsEnum.MoneyTransfer, amount.ToString(CultureInfo.InvariantCulture)) };
        }

        public override byte[][] PrintDiagnostics()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.PrintDiagnostics) };
        }



        /// <summary>
        /// PrintLogo is absent from both Commands maps in these classes, so with them
        /// GenerateCommand throws NotSupportedException.
        /// </summary>
        public override byte[][] PrintLogo()
        {
            return new[] { this.GenerateCommand(PrinterCommandsEnum.PrintLogo) };
        }

        /// <summary>
        /// Journal reading is not offered; both journal methods throw.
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
