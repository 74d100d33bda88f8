/*
 * Turns receipt, report and query requests into byte frames for a fiscal printer. Each public
 * method builds a text payload from its arguments, with fields split by commas or tabs, and passes
 * it with a command key to GenerateCommand. GenerateCommand looks up the command byte in the
 * Commands table, which subclasses supply. It then wraps the payload with a start byte, a length
 * byte, the inherited Seq counter, an end marker, a checksum and a final byte. Each method returns
 * an array holding one frame. Arguments are truncated or reordered before framing so the payload
 * fits the printer's field limits.
 */
using Common.Resources;
using Common.Helpers;
using PrinterService.Enums;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace PrinterService.BaseCommandsGenerators
{
    internal abstract class ElectronicaBasePrinterCommandsGenerator : BaseCommandsGenerator
    {
        protected ElectronicaBasePrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        /// <summary>
        /// Client information fields share the 32-character receipt line width.
        /// </summary>
        public override int ClientInfoDataLength => LineLength;
        public override int LineLength => 32;

        public override int NonFiscalLineLenght => 30;

        public override int MaxGoodFiscalNameLength => 56;

        /// <summary>
        /// A new dictionary is built on each access. Cash and several other payment kinds all map
        /// to 'P', so the printer gets the same code for them.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes => new Dictionary<PaymentEnum, char>()
        {
            {PaymentEnum.Cash, 'P'},
            {PaymentEnum.Check, 'N'},
            {PaymentEnum.WithCreditCard, 'C'},
            {PaymentEnum.WithDebitCard, 'D'},
            {PaymentEnum.VoucherPayment, 'I'},
            {PaymentEnum.RecipePayment, 'P'},
            {PaymentEnum.WithOther, 'P'},
            {PaymentEnum.CouponPayment, 'P'},
            {PaymentEnum.Bank, 'P'}

        };

        public override EncodingEnum[] SupportedEncodings => new[] { EncodingEnum.Windows1251 };

        /// <summary>
        /// Frame layout is 0x01, the length byte, Seq, the command byte, the encoded data, 0x05,
        /// the checksum, then 0x03. A command missing from Commands throws NotSupportedException
        /// before anything is built.
        /// </summary>
        protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
        {
            if (!Commands.ContainsKey(printerCommand))
            {
                throw new NotSupportedException(printerCommand.ToString());
            }

            if (data == null)
            {
                data = string.Empty;
            }

            var commandAndData = new List<byte> { 0x01 };

            // The length byte is 36 plus the character count of data, not its encoded byte count.
            // Data "ab" gives 38.
            commandAndData.Add((byte)(36 + data.Length));
            commandAndData.Add((byte)Seq);
            commandAndData.Add(Commands[printerCommand]);

            if (!string.IsNullOrEmpty(data))
				commandAndData.AddRange(Encoding.GetBytes(data));

			commandAndData.Add(0x05);
			// The checksum covers everything after the leading 0x01, up to and including the 0x05
			// marker.
			commandAndData.AddRange(MakeCRC(commandAndData.GetRange(1, commandAndData.Count - 1).ToArray()));
			commandAndData.Add(0x03);
			return commandAndData.ToArray();
		}

		/// <summary>
		/// Adds up the bytes as an unsigned sum and hands the total to SplitNumber with a
		/// four-digit hex format. Bytes 36, 32, 48 and 5 sum to 121, which "X4" formats as "0079".
		/// </summary>
		protected override byte[] MakeCRC(byte[] data)
		{
			uint pSum = 0;
			for (var j = 0; j < data.Length; ++j)
			{
				pSum += data[j];
			}

			return SplitNumber(pSum, "X4");
		}

		public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
		{
			return new[]
				{
					GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber},{password},{unicSaleNumber}")
				};
		}

		public override byte[][] OpenFiscalDocument(string clerkNumber, string password)
		{
			return new[]
				{
					GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber},{password}")
				};

		}

		/// <summary>
		/// The payload is "10", plus "$" and the negated discount when the discount is non-zero. A
		/// discount of 5 gives "10$-5"; -3 gives "10$3".
		/// </summary>
		public override byte[][] PrintSubTotal(decimal discount)
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.SubTotal,
					$"10{(discount != 0 ? $"${(-1 * discount).ToString(CultureInfo.InvariantCulture)}" : string.Empty)}")
			};

		}

		/// <summary>
		/// The reason must be in SupportedRefundReasons or a localized NotSupportedException is
		/// thrown. Its byte value is written in decimal after "R", so Return gives "R0". The
		/// original sale is identified by receipt number, a dd-MM-yy HH:mm:ss date, and, after a
		/// tab, the fiscal memory number.
		/// </summary>
		public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
		{
			if (!SupportedRefundReasons.ContainsKey(reason))
			{
				throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");
			}

			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, $"{clerkNumber},{password},{unicSaleNumber}\tR{SupportedRefundReasons[reason]},{receiptNumber},{receiptDate.ToString("dd-MM-yy HH:mm:ss")}\t{fiscalMemoryNumber}")
			};
		}

		public override byte[][] PrintClientInformation(string number, ClientIdentificationTypeEnum numberType, string sellerName, string receiverName, string clientName, string taxNumber,
			string address)
		{
            // Only the client number is required. Blank input throws, and the number and tax
            // number are cut to 14 characters. Null text fields become empty, and names are cut to
            // 32 characters.
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentException(nameof(number));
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
            // Tabs are the field separator in this payload, so they are stripped from the address
            // before it is split.
            address = address.Replace("\t", "");

            var addressList = new List<string>();
			// The address is cut into 32-character chunks, and leading spaces are trimmed from
			// each remainder. A 70-character address without such spaces yields chunks of 32, 32
			// and 6. The last chunk is added even when empty.
			while (address.Length > ClientInfoDataLength)
			{
				addressList.Add(address.Substring(0, ClientInfoDataLength));
				address = address.Substring(ClientInfoDataLength).TrimStart();
			}

            addressList.Add(address);

            // The address is preceded by two tabs, so an empty field sits between the client name
            // and the first address chunk.
            return new[]
			{
				GenerateCommand(PrinterCommandsEnum.PrintClientInformation, $"{number}\t{taxNumber}\t{sellerName}\t{receiverName}\t{clientName}\t{"\t" + string.Join("\t", addressList.ToArray())}")
			};
		}

		/// <summary>
		/// The name is split into two 28-character halves, joined by "\n" when the second half is
		/// non-empty. Characters past 56 are dropped. A 40-character name gives 28 plus 12.
		/// </summary>
		public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty,
			decimal discountPercent)
		{
			var maxLengthPart = MaxGoodFiscalNameLength / 2;
            var minLengthPart = MaxGoodFiscalNameLength / 2;

            var goodNameFirst = goodName.Length > minLengthPart ? goodName.Substring(0, Math.Min(goodName.Length, maxLengthPart)) : goodName;
            string goodNameSecond;
            if (qtty != null)
            {
                goodNameSecond = goodName.Length > minLengthPart ? goodName.Substring(maxLengthPart, Math.Min(minLengthPart, goodName.Length - maxLengthPart)) : string.Empty;
            }
            else
            {
                goodNameSecond = goodName.Length > minLengthPart ? 
                    goodName.Length > maxLengthPart ? goodName.Substring(maxLengthPart, Math.Min(minLengthPart, goodName.Length - maxLengthPart)) : " " : string.Empty;
            }

            // The amount is price times quantity, or price alone when qtty is null, rounded to two
            // places with Math.Round's default to-even rounding. So 1.25 × 3 gives 3.75. A
            // discount strictly between -100 and 100 and non-zero is appended negated, so 10 adds
            // ",-10"; other discounts are omitted.
            return new[]
			{
				GenerateCommand(PrinterCommandsEnum.AddItemToFiscalDocument, $"{goodNameFirst}{(!string.IsNullOrEmpty(goodNameSecond) ? $"\n{goodNameSecond}" : "")}\t{taxGroup}\t{Math.Round(price * (qtty ?? 1), 2).ToString(CultureInfo.InvariantCulture)}{(discountPercent > -100 && discountPercent < 100 && discountPercent != 0 ? $",{Math.Round(-1 * discountPercent, 2).ToString(CultureInfo.InvariantCulture)}" : string.Empty)}")
			};
		}

		/// <summary>
		/// Unsupported modes and negative amounts throw. A zero amount sends only a tab with no
		/// payment code. Cash 12.50 sends "\tP12.50".
		/// </summary>
		public override byte[][] FiscalPayment(PaymentEnum paymentMode, decimal amount)
		{
			if (!SupportedPaymentTypes.ContainsKey(paymentMode))
			{
				throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<PaymentEnum>.GetName(paymentMode)}!");
			}

			if (amount < 0)
			{
				throw new ArgumentOutOfRangeException(nameof(amount));
			}

			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.FiscalPayment, $"\t{(amount != 0 ? $"{SupportedPaymentTypes[paymentMode]}{amount.ToString(CultureInfo.InvariantCulture)}" : string.Empty)}")
			};
		}

		/// <summary>
		/// Text is cut to the 32-character line width.
		/// </summary>
		public override byte[][] WriteFiscalLine(string text)
		{
			if (text.Length > LineLength)
			{
				text = text.Substring(0, LineLength);
			}

			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.WriteFiscalLine, text)
			};
		}

		public override byte[][] CloseFiscalDocument()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.CloseFiscalDocument)
			};
		}

		public override byte[][] CancelFiscalDocument()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.CancelFiscalDocument)
			};
		}

		/// <summary>
		/// PrintFiscalBarcode has no entry in the Electronica fiscal command table, so
		/// GenerateCommand throws NotSupportedException there.
		/// </summary>
		public override byte[][] PrintFiscalBarcode()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.PrintFiscalBarcode)
			};
		}

		public override byte[][] PrintFiscalDuplicate()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.PrintFiscalDuplicate, "1")
			};
		}

		/// <summary>
		/// clearData sends "0"; otherwise "2" is sent.
		/// </summary>
		public override byte[][] DailyReport(bool clearData)
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.DailyReport, clearData ? "0" : "2")
			};
		}

		/// <summary>
		/// Reversed dates are swapped so the earlier one goes first. Both are sent as ddMMyy,
		/// separated by a comma.
		/// </summary>
		public override byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate)
		{
			if (endDate < startDate)
			{
				var tmp = endDate;
				endDate = startDate;
				startDate = tmp;
			}

			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, startDate.ToString("ddMMyy") + "," + endDate.ToString("ddMMyy"))
			};
		}

		public override byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate)
		{
			if (endDate < startDate)
			{
				var tmp = endDate;
				endDate = startDate;
				startDate = tmp;
			}

			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, startDate.ToString("ddMMyy") + "," + endDate.ToString("ddMMyy"))
			};
		}

		/// <summary>
		/// Reversed numbers are swapped, and both are sent as plain decimal numbers.
		/// </summary>
		public override byte[][] SummaryFiscalFromNumToNum(ushort startNum, ushort endNum)
		{
			if (endNum < startNum)
			{
				var tmp = startNum;
				startNum = endNum;
				endNum = tmp;
			}

			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.SummaryFiscalFromNumToNum, startNum.ToString() + "," + endNum.ToString())
			};
		}

		public override byte[][] DetailedFiscalFromNumToNum(ushort startNum, ushort endNum)
		{
			if (endNum < startNum)
			{
				var tmp = startNum;
				startNum = endNum;
				endNum = tmp;
			}

			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.DetailedFiscalFromNumToNum, startNum.ToString() + "," + endNum.ToString())
			};
		}

		public override byte[][] GetLastFiscalRecordDateTime()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.GetLastFiscalRecordDateTime)
			};
		}

		public override byte[][] GetStatusBytes()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.GetStatusBytes)
			};
		}

		public override byte[][] GetCurrentReceiptInfo()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.GetCurrentReceiptInfo)
			};
		}

		public override byte[][] GetNumberOfLastPrintedDocument()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.GetNumberOfLastPrintedDocument)
			};
		}

		/// <summary>
		/// The serial number, fiscal memory number and the two firmware queries map to the same
		/// command byte and send no data. Their frames differ only by Seq.
		/// </summary>
		public override byte[][] GetPrinterSerialNumber()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.GetPrinterSerialNumber)
			};
		}

		public override byte[][] GetPrinterFiscalMemoryNumber()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.GetPrinterFiscalMemoryNumber)
			};
		}

		public override byte[][] GetPrinterFirmwareDate()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareDate)
			};
		}

		public override byte[][] GetPrinterFirmwareRevision()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.GetPrinterFirmwareRevision)
			};
		}

		public override byte[][] MovePaper()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.MovePaper)
			};
		}

		/// <summary>
		/// The clerk number and password are not sent; the command carries no data.
		/// </summary>
		public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.OpenNonFiscalDocument)
			};
		}

		public override byte[][] CloseNonFiscalDocument()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.CloseNonFiscalDocument)
			};
		}

		/// <summary>
		/// Cut to LineLength (32), not NonFiscalLineLenght.
		/// </summary>
		public override byte[][] WriteNonFiscalLine(string text)
		{
			if (text.Length > LineLength)
			{
				text = text.Substring(0, LineLength);
			}
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.WriteNonFiscalLine, text)
			};
		}

        /// <summary>
        /// Reading this property always throws; MoneyTransfer does not use it.
        /// </summary>
        public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes => throw new NotSupportedException();

        /// <summary>
        /// CashOut is sent as a negative amount and every other type as given; the clerk number and
        /// password are not sent. Withdrawing 20 sends "-20".
        /// </summary>
        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerckNumber,
		    string password)
        {
            if (transferType == MoneyTransferEnum.CashOut)
            {
                amount = amount * -1;
            }

            return new[]
            {
                GenerateCommand(PrinterCommandsEnum.MoneyTransfer, amount.ToString(CultureInfo.InvariantCulture))
            };
        }

		public override byte[][] PrintDiagnostics()
		{
			// A null payload becomes an empty data field in GenerateCommand.
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.PrintDiagnostics, null)
			};
		}

		/// <summary>
		/// PrintLogo has no entry in the Electronica fiscal command table, so this call throws
		/// NotSupportedException there.
		/// </summary>
		public override byte[][] PrintLogo()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.PrintLogo)
			};
		}

		/// <summary>
		/// The date is formatted with the caller's format string under the current culture.
		/// </summary>
		public override byte[][] SetDateTime(DateTime dt, string format)
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.SetDateTime, dt.ToString(format))
			};
		}

		public override byte[][] GetDateTime()
		{
			return new[]
			{
				GenerateCommand(PrinterCommandsEnum.GetCurrentDateTime)
			};
		}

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
