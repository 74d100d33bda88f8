/*
 * Builds byte frames for fiscal printer operations. Each public method turns a receipt, report or
 * query request into a text payload and hands it to GenerateCommand. GenerateCommand looks up the
 * opcode in Commands, frames the payload with the sequence number and appends the checksum from
 * MakeCRC. Every method that returns gives an array of exactly one frame.
 * ZITFiscalPrinterCommandsGenerator supplies the opcode table and the refund reason codes that the
 * base methods look up. Payload fields are separated by tabs or commas, and decimals are written
 * in invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.BaseCommandsGenerators
{
    /// <summary>
    /// Fixes the line widths, payment letters and encoding, and implements every operation as a
    /// single-frame command. The opcodes come from a subclass's Commands table.
    /// </summary>
    abstract class ZITBasePrinterCommandsGenerator : BaseCommandsGenerator
    {
        public ZITBasePrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }

        /// <summary>
        /// Client name fields share the 32-character receipt line width.
        /// </summary>
        public override int ClientInfoDataLength => LineLength;

        public override int LineLength => 32;

        public override int NonFiscalLineLenght => 28;

        public override int MaxGoodFiscalNameLength => 60;

        /// <summary>
        /// Several payment types share one letter: Check and VoucherPayment both send 'N', and five
        /// types send 'D'. The printer therefore cannot tell these types apart.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes => new Dictionary<PaymentEnum, char>
        {
            [PaymentEnum.Cash] = 'P',
            [PaymentEnum.Check] = 'N',
            [PaymentEnum.WithCreditCard] = 'C',
            [PaymentEnum.WithDebitCard] = 'D',
            [PaymentEnum.VoucherPayment] = 'N',
            [PaymentEnum.WithOther] = 'D',
            [PaymentEnum.RecipePayment] = 'D',
            [PaymentEnum.CouponPayment] = 'D',
            [PaymentEnum.Bank] = 'D'
        };

        /// <summary>
        /// Reading this property throws, so callers must not enumerate transfer types for this
        /// generator.
        /// </summary>
        public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes => throw new NotImplementedException();

        public override EncodingEnum[] SupportedEncodings { get; } = {
            EncodingEnum.Windows1251
        };

        /// <summary>
        /// Генерира командата<br />
        /// <b>0x01 Len Seq Cmd Data 0x05 CRC 0x03</b>
        /// </summary>
        protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
        {
            // Any operation missing from the subclass's Commands table throws here. With
            // ZITFiscalPrinterCommandsGenerator, PrintFiscalBarcode and PrintLogo throw this way.
            if (!Commands.ContainsKey(printerCommand)) throw new NotSupportedException(printerCommand.ToString());
            // A null payload becomes empty so that the length byte can be computed and an empty
            // body sent.
            if (data == null) data = string.Empty;

            // The length byte is 36 plus the character count of data, so a 10-character payload
            // gives 46 (0x2E).
            List<byte> result = new List<byte>(new byte[] {
                0x01,
                (byte)(32 + 4 + data.Length)
            });

            result.Add((byte)Seq);
            result.Add(Commands[printerCommand]);

            if (!string.IsNullOrEmpty(data)) result.AddRange(Encoding.GetBytes(data));

            result.Add(0x05);

            // The checksum covers the length byte through the 0x05 marker and leaves out the
            // leading 0x01. For GetStatusBytes it sums 0x24, Seq, 0x4A and 0x05.
            byte[] crc = MakeCRC(result.GetRange(1, result.Count - 1).ToArray());
            result.AddRange(crc);
            result.Add(0x03);

            return result.ToArray();
        }

        /// <summary>
        /// Adds every byte into an unsigned sum and hands the sum, with format "X4", to SplitNumber
        /// to produce the checksum bytes.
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

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber) => new byte[][]
        {
            GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, string.Format("{0},{1},{2}", clerkNumber, password, unicSaleNumber))
        };

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password) => new byte[][]
        {
            GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, string.Format("{0},{1}", clerkNumber, password))
        };

        /// <summary>
        /// The payload always starts with "10". A nonzero discount is appended after "$" with its
        /// sign flipped, so discount 5 gives "10$-5" and discount -3 gives "10$3".
        /// </summary>
        public override byte[][] PrintSubTotal(decimal discount) => new byte[][]
        {
            GenerateCommand(PrinterCommandsEnum.SubTotal, string.Format("10{0}",
                discount != 0m ? string.Format("${0}", ((decimal)-1*discount).ToString(CultureInfo.InvariantCulture)) : string.Empty))
        };

        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber,
            string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {

            // The reason is validated before the payload is built. Its byte code is written as a
            // number after "R", so OperatorMistake yields "R1". The original receipt's date uses
            // the pattern dd-MM-yy HH:mm:ss.
            if (!SupportedRefundReasons.ContainsKey(reason)) throw new NotSupportedException
                    (string.Format("{0} {1}!", Common.Resources.LocalizationService.GetValue("strNotSupported"), Common.Helpers.EnumHelper<RefundReasonEnum>.GetName(reason)));

            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, string.Format("{0},{1},{2}\tR{3},{4},{5}\t{6}",
                 clerkNumber, password, unicSaleNumber, SupportedRefundReasons[reason], receiptNumber, receiptDate.ToString("dd-MM-yy HH:mm:ss"), fiscalMemoryNumber))
            };
        }

        public override byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType,
            string sellerName, string receiverName, string clientName, string taxNumber, string address)
        {
            // Only the client number is required. A missing tax number, name or address is sent as
            // an empty field instead of failing.
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentException("number");

            if (number.Length > 14) number = number.Substring(0, 14);
            if (taxNumber == null) taxNumber = string.Empty;
            if (taxNumber.Length > 14) taxNumber = taxNumber.Substring(0, 14);

            if (sellerName == null) sellerName = string.Empty;
            if (sellerName.Length > ClientInfoDataLength) sellerName = sellerName.Substring(0, ClientInfoDataLength);

            if (receiverName == null) receiverName = string.Empty;
            if (receiverName.Length > ClientInfoDataLength) receiverName = receiverName.Substring(0, ClientInfoDataLength);

            if (clientName == null) clientName = string.Empty;
            if (clientName.Length > ClientInfoDataLength) clientName = clientName.Substring(0, ClientInfoDataLength);

            if (address == null) address = string.Empty;
            // Tabs are removed because tabs separate the fields. The address is then cut into
            // 32-character lines, with leading spaces of each remainder trimmed, so a 70-character
            // address without spaces becomes lines of 32, 32 and 6.
            address = address.Replace("\t", "");
            List<string> addLines = new List<string>();
            while (address.Length > ClientInfoDataLength)
            {
                addLines.Add(address.Substring(0, ClientInfoDataLength));
                address = address.Substring(ClientInfoDataLength).TrimStart();
            }
            addLines.Add(address);


            // The extra "\t" before the joined address lines puts two tabs after the client name.
            // An empty address therefore ends the payload with "\t\t".
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.PrintClientInformation,
                string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}", number, taxNumber, sellerName, receiverName, clientName, "\t" + string.Join("\t", addLines.ToArray())))
            };
        }

        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            // Both halves are 30 characters. A name up to 30 characters fits on one line, and a
            // longer name is split after character 30 onto a second line, with anything past 60
            // characters dropped. Because half equals half2, both quantity branches yield the same
            // second line.
            int half = (MaxGoodFiscalNameLength) / 2;
            int half2 = (MaxGoodFiscalNameLength) / 2;
            string name1 = goodName.Length > half2 ? goodName.Substring(0, Math.Min(goodName.Length, half)) : goodName;
            string name2 = string.Empty;
            if (qtty == null)
                name2 = goodName.Length > half2 ? goodName.Length > half ? goodName.Substring(half, Math.Min(half2, goodName.Length - half)) : " " : string.Empty;
            else name2 = goodName.Length > half2 ? goodName.Substring(half, Math.Min(half2, goodName.Length - half)) : string.Empty;

            // Only the total, price times quantity rounded to 2 places with banker's rounding, is
            // sent. The discount is appended after a comma only when it lies strictly between -100
            // and 100. Price 1.25, quantity 2 and discount 0 give "Bread\tB\t2.50,0".
            return new[]
            {
                GenerateCommand(PrinterCommandsEnum.AddItemToFiscalDocument,
                name1 + (!string.IsNullOrEmpty(name2) ? "\n" + name2 : "") + "\t" + taxGroup + "\t" +
                (Math.Round(price * (qtty ?? 1), 2)).ToString(CultureInfo.InvariantCulture) +
                (discountPercent > -100 && discountPercent < 100 ?
                string.Format(",{0}", Math.Round(discountPercent, 2).ToString(CultureInfo.InvariantCulture)) : string.Empty)
                )
            };
        }

        public override byte[][] FiscalPayment(PaymentEnum paymentMode, decimal amount)
        {
            if (!SupportedPaymentTypes.ContainsKey(paymentMode))
                throw new NotSupportedException
                        (string.Format("{0} {1}!", Common.Resources.LocalizationService.GetValue("strNotSupported"), Common.Helpers.EnumHelper<PaymentEnum>.GetName(paymentMode)));

            // Negative amounts are rejected. A zero amount sends only "\t" with no payment letter,
            // while cash 10.5 sends "\tP10.5".
            if (amount < 0) throw new ArgumentOutOfRangeException("amount");

            return new[]{
                GenerateCommand(PrinterCommandsEnum.FiscalPayment, "\t"+
                (amount != 0?
                    SupportedPaymentTypes[paymentMode] + amount.ToString(CultureInfo.InvariantCulture):
                    string.Empty))
            };
        }


        public override byte[][] WriteFiscalLine(string text)
        {
            // Longer text is cut to LineLength, 32 characters, so each line fits the printed
            // width.
            if (text.Length > LineLength)
            {
                text = text.Substring(0, LineLength);
            }

            return new[]{
                GenerateCommand(PrinterCommandsEnum.WriteFiscalLine, text)
            };

        }

        public override byte[][] CloseFiscalDocument()
        {
            return new[]{
                GenerateCommand(PrinterCommandsEnum.CloseFiscalDocument,null)
            };
        }

        public override byte[][] CancelFiscalDocument() => new[]
        {
                GenerateCommand(PrinterCommandsEnum.CancelFiscalDocument,null)
        };

        public override byte[][] PrintFiscalBarcode() => new[]
        {
                GenerateCommand(PrinterCommandsEnum.PrintFiscalBarcode,null)
        };

        /// <summary>
        /// The duplicate command always sends the fixed argument "1".
        /// </summary>
        public override byte[][] PrintFiscalDuplicate() => new[]
        {
                GenerateCommand(PrinterCommandsEnum.PrintFiscalDuplicate,"1")
        };

        /// <summary>
        /// clearData chooses the argument "0", otherwise "2" is sent.
        /// </summary>
        public override byte[][] DailyReport(bool clearData) => new[]
        {
                GenerateCommand(PrinterCommandsEnum.DailyReport,clearData?"0":"2")
        };

        public override byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            // A reversed range is swapped so the earlier date is always sent first. Both dates use
            // the six-digit ddMMyy form, joined by a comma.
            if (endDate < startDate)
            {
                DateTime deteTime = endDate;
                endDate = startDate;
                startDate = deteTime;
            }
            return new[]
            {
                GenerateCommand(PrinterCommandsEnum.SummaryFiscalReportFromDateToDate,
                    startDate.ToString("ddMMyy") +","+ endDate.ToString("ddMMyy"))
            };
        }

        public override byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate)
        {
            // Reversed dates are swapped the same way as in the summary report, then sent as
            // "ddMMyy,ddMMyy".
            if (endDate < startDate)
            {
                DateTime deteTime = endDate;
                endDate = startDate;
                startDate = deteTime;
            }
            return new[]
            {
                GenerateCommand(PrinterCommandsEnum.DetailedFiscalReportFromDateToDate,
                    startDate.ToString("ddMMyy") +","+ endDate.ToString("ddMMyy"))
            };
        }

        public override byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            // Numbers are ordered before sending, so (9, 3) is sent as "3,9".
            if (endNum < startNum)
            {
                ushort uBuff = startNum;
                startNum = endNum;
                endNum = uBuff;
            }
            return new[]
            {
                GenerateCommand(PrinterCommandsEnum.SummaryFiscalFromNumToNum, startNum.ToString() + "," + endNum.ToString())
            };
        }

        public override byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum)
        {
            // Reversed bounds are swapped, and the result has the same "start,end" form as the
            // summary range.
            if (endNum < startNum)
            {
                ushort uBuff = startNum;
                startNum = endNum;
                endNum = uBuff;
            }
            return new[]
            {
                GenerateCommand(PrinterCommandsEnum.DetailedFiscalFromNumToNum, startNum.ToString() + "," + endNum.ToString())
            };
        }

        public override byte[][] GetLastFiscalRecordDateTime() => new[]
        {
                GenerateCommand(PrinterCommandsEnum.GetLastFiscalRecordDateTime,null)
        };

        public override byte[][] GetStatusBytes() => new[]
        {
                GenerateCommand( PrinterCommandsEnum.GetStatusBytes,null)
        };

        public override byte[][] GetCurrentReceiptInfo() => new[]
        {
            GenerateCommand(PrinterCommandsEnum.GetCurrentReceiptInfo,null)
        };


        public override byte[][] GetNumberOfLastPrintedDocument() => new[]
        {
            GenerateCommand(PrinterCommandsEnum.GetNumberOfLastPrintedDocument, null)
        };

        /// <summary>
        /// This command sends no data. With the subclass's table, this and the other three printer
        /// info requests all use opcode 0x5A, so their frames differ only in sequence number.
        /// </summary>
        public override byte[][] GetPrinterSerialNumber() => new[]
        {
            GenerateCommand(PrinterCommandsEnum.GetPrinterSerialNumber,null)
        };

        public override byte[][] GetPrinterFiscalMemoryNumber() => new[]
        {
            GenerateCommand(PrinterCommandsEnum.GetPrinterFiscalMemoryNumber,null)
        };

        public override byte[][] GetPrinterFirmwareDate() => new[]
        {
            GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareDate,null)
        };

        public override byte[][] GetPrinterFirmwareRevision() => new[]
        {
            GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareRevision,null)
        };

        public override byte[][] MovePaper() => new[]
        {
                GenerateCommand(PrinterCommandsEnum.MovePaper,null)
        };

        /// <summary>
        /// The clerk number and password are not sent. The frame carries no data.
        /// </summary>
        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password) => new[]
        {
                GenerateCommand(PrinterCommandsEnum.OpenNonFiscalDocument,null)
        };

        public override byte[][] CloseNonFiscalDocument() => new[]
        {
                GenerateCommand(PrinterCommandsEnum.CloseNonFiscalDocument,null)
        };

        public override byte[][] WriteNonFiscalLine(string text)
        {
            // The cut uses LineLength, 32 characters, and not NonFiscalLineLenght.
            if (text.Length > LineLength)
            {
                text = text.Substring(0, LineLength);
            }

            return new[]{
                GenerateCommand(PrinterCommandsEnum.WriteNonFiscalLine, text)
            };
        }

        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerckNumber, string password)
        {
            // A cash-out is sent as a negative amount and any other transfer type as given, so a
            // cash-out of 20 sends "-20". The clerk number and password are not sent.
            if (transferType == MoneyTransferEnum.CashOut)
            {
                amount = -1 * amount;
            }

            return new[]{
                GenerateCommand(PrinterCommandsEnum.MoneyTransfer,amount.ToString(CultureInfo.InvariantCulture))
            };
        }

        public override byte[][] PrintDiagnostics() => new[]
        {
            GenerateCommand(PrinterCommandsEnum.PrintDiagnostics,null)
        };

        public override byte[][] PrintLogo() => new[]{
            GenerateCommand(PrinterCommandsEnum.PrintLogo,null)
        };

        /// <summary>
        /// The caller's format string fully decides the date text the printer receives.
        /// </summary>
        public override byte[][] SetDateTime(DateTime dt, string format) => new[]
        {
            GenerateCommand(PrinterCommandsEnum.SetDateTime, dt.ToString(format))
        };

        public override byte[][] GetDateTime() => new[]
        {
            GenerateCommand(PrinterCommandsEnum.GetCurrentDateTime,null)
        };

        /// <summary>
        /// Journal reading has no command here, and any call throws.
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
            // Generic commands are refused with NotSupportedException.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Supplies the opcode table and the refund reason codes. Both dictionaries are built anew on
    /// every access.
    /// </summary>
    abstract class ZITFiscalPrinterCommandsGenerator : ZITBasePrinterCommandsGenerator
    {
        protected ZITFiscalPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }

        /// <summary>
        /// Some operations share an opcode. OpenFiscalDocument and OpenRefundFiscalDocument both
        /// use 0x30 and differ only by the tab-separated refund fields in the payload.
        /// WriteFiscalLine and PrintSeparationLine both use 0x36.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands => new Dictionary<PrinterCommandsEnum, byte>
        {
            [PrinterCommandsEnum.OpenFiscalDocument] = 0x30,
            [PrinterCommandsEnum.AddItemToFiscalDocument] = 0x31,
            [PrinterCommandsEnum.FiscalPayment] = 0x35,
            [PrinterCommandsEnum.WriteFiscalLine] = 0x36,
            [PrinterCommandsEnum.CloseFiscalDocument] = 0x38,
            [PrinterCommandsEnum.PrintFiscalDuplicate] = 0x6D,
            [PrinterCommandsEnum.DailyReport] = 0x45,
            [PrinterCommandsEnum.SummaryFiscalReportFromDateToDate] = 0x4F,
            [PrinterCommandsEnum.DetailedFiscalReportFromDateToDate] = 0x5E,
            [PrinterCommandsEnum.SummaryFiscalFromNumToNum] = 0x5F,
            [PrinterCommandsEnum.DetailedFiscalFromNumToNum] = 0x49,
            [PrinterCommandsEnum.GetStatusBytes] = 0x4A,
            [PrinterCommandsEnum.GetCurrentReceiptInfo] = 0x67,
            [PrinterCommandsEnum.GetNumberOfLastPrintedDocument] = 0x71,
            [PrinterCommandsEnum.GetCurrentDateTime] = 0x3E,
            [PrinterCommandsEnum.MovePaper] = 0x2C,
            [PrinterCommandsEnum.OpenNonFiscalDocument] = 0x26,
            [PrinterCommandsEnum.CloseNonFiscalDocument] = 0x27,
            [PrinterCommandsEnum.WriteNonFiscalLine] = 0x2A,
            [PrinterCommandsEnum.MoneyTransfer] = 0x46,
            [PrinterCommandsEnum.PrintDiagnostics] = 0x47,
            [PrinterCommandsEnum.PrintSeparationLine] = 0x36,
            [PrinterCommandsEnum.CancelFiscalDocument] = 0x82,
            [PrinterCommandsEnum.GetPrinterSerialNumber] = 0x5A,
            [PrinterCommandsEnum.GetPrinterFiscalMemoryNumber] = 0x5A,
            [PrinterCommandsEnum.GetPrinterFirmwareRevision] = 0x5A,
            [PrinterCommandsEnum.GetPrinterFirmwareDate] = 0x5A,
            [PrinterCommandsEnum.SetDateTime] = 0x3D,
            [PrinterCommandsEnum.GetLastFiscalRecordDateTime] = 0x40,
            [PrinterCommandsEnum.PrintClientInformation] = 0x39,
            [PrinterCommandsEnum.OpenRefundFiscalDocument] = 0x30,
            [PrinterCommandsEnum.SubTotal] = 0x33
        };

        /// <summary>
        /// These codes become the digit after "R" in the refund payload, from "R0" for Return to
        /// "R2" for ReduceTaxBase. Any other reason makes OpenRefundFiscalDocument throw.
        /// </summary>
        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons => new Dictionary<RefundReasonEnum, byte>
        {
            [RefundReasonEnum.Return] = 0x00,
            [RefundReasonEnum.OperatorMistake] = 0x01,
            [RefundReasonEnum.ReduceTaxBase] = 0x02
        };
    }
}
