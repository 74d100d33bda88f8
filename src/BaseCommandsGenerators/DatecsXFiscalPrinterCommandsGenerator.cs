using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.BaseCommandsGenerators
{
  /// <summary>
  /// class for instructions to datecs X fiscal printers
  /// </summary>
  internal class DatecsXFiscalPrinterCommandsGenerator : DatecsBasePrinterCommandsGenerator
  {
    /// <summary>
    /// overrides seq
    /// </summary>
    protected override int Seq
    {
      get
      {
        // After 255 the counter restarts at 32, so the sequence byte cycles through 32..255 and
        // never falls into the range below 32.
        return this.seq == (int) byte.MaxValue ? this.seq = 32 : ++this.seq;
      }
    }

    /// <summary>
    /// max length of data for cmd
    /// </summary>
    protected virtual byte MaxDataLenght
    {
      // 255 - 32 - 10 = 213. GenerateCommand encodes the length as 32 + data length + 10, so 213
      // characters is the most that keeps this total at 255.
      get { return byte.MaxValue - 32 - 10; }
    }

    public override char? Separator {
      get { return '\t'; }
    }

    /// <summary>
    /// override commands
    /// </summary>
    public override IDictionary<PrinterCommandsEnum, byte> Commands
    {
      get
      {
        // Several keys share one code, for example 0x5E for both date-range reports and 0x5A for
        // the four info queries. The data sent with the code tells the variants apart.
        return new Dictionary<PrinterCommandsEnum, byte>
        {
          {PrinterCommandsEnum.OpenFiscalDocument, 0x30},
          {PrinterCommandsEnum.AddItemToFiscalDocument, 0x31},
          {PrinterCommandsEnum.FiscalPayment, 0x35},
          {PrinterCommandsEnum.WriteFiscalLine, 0x36 },
          {PrinterCommandsEnum.CloseFiscalDocument, 0x38 },
          {PrinterCommandsEnum.PrintFiscalDuplicate, 0x6D },
          {PrinterCommandsEnum.DailyReport, 0x45},
          {PrinterCommandsEnum.SummaryFiscalReportFromDateToDate,0x5E},
          {PrinterCommandsEnum.DetailedFiscalReportFromDateToDate,0x5E},
          {PrinterCommandsEnum.SummaryFiscalFromNumToNum, 0x5F},
          {PrinterCommandsEnum.DetailedFiscalFromNumToNum, 0x49},
          {PrinterCommandsEnum.GetStatusBytes, 0x4A},
          {PrinterCommandsEnum.GetCurrentReceiptInfo, 0x67},
          {PrinterCommandsEnum.GetNumberOfLastPrintedDocument, 0x7B},
          {PrinterCommandsEnum.GetCurrentDateTime, 0x3E},
          {PrinterCommandsEnum.MovePaper,0x2C},
          {PrinterCommandsEnum.OpenNonFiscalDocument, 0x26},
          {PrinterCommandsEnum.CloseNonFiscalDocument,0x27},
          {PrinterCommandsEnum.WriteNonFiscalLine, 0x2A},
          {PrinterCommandsEnum.MoneyTransfer, 0x46},
          {PrinterCommandsEnum.PrintDiagnostics, 0x47},
          {PrinterCommandsEnum.PrintSeparationLine, 0x5C},
          {PrinterCommandsEnum.CancelFiscalDocument, 0x3C},
          {PrinterCommandsEnum.GetPrinterSerialNumber, 0x5A},
          {PrinterCommandsEnum.GetPrinterFiscalMemoryNumber, 0x5A},
          {PrinterCommandsEnum.GetPrinterFirmwareRevision, 0x5A},
          {PrinterCommandsEnum.GetPrinterFirmwareDate, 0x5A},
          {PrinterCommandsEnum.SetDateTime, 0x3D},
          {PrinterCommandsEnum.GetLastFiscalRecordDateTime, 0x40},
          {PrinterCommandsEnum.PrintClientInformation, 0x39},
          {PrinterCommandsEnum.OpenRefundFiscalDocument, 0x2B},
          {PrinterCommandsEnum.SubTotal, 0x33},
          {PrinterCommandsEnum.Programming, 0xff}
        };
      }
    }

    /// <summary>
    /// override supported refund reasons
    /// </summary>
    public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons
    {
      get
      {
        return new Dictionary<RefundReasonEnum, byte>
        {
          {RefundReasonEnum.OperatorMistake, 0},
          {RefundReasonEnum.Return, 1},
          {RefundReasonEnum.ReduceTaxBase, 2}
        };
      }
    }

    /// <summary>
    /// override supported payment types
    /// </summary>
    public override IDictionary<PaymentEnum, char> SupportedPaymentTypes
    {
      get
      {
        // Every payment kind without its own code maps to '0', the same code as cash, so the
        // printer records them as cash.
        return new Dictionary<PaymentEnum, char>
        {
          {PaymentEnum.Cash, '0'},
          {PaymentEnum.WithCreditCard, '1'},
          {PaymentEnum.WithDebitCard, '2'},
          {PaymentEnum.VoucherPayment, '3'},
          {PaymentEnum.RecipePayment, '0'},
          {PaymentEnum.WithOther, '0'},
          {PaymentEnum.CouponPayment, '0'},
          {PaymentEnum.Check,'0'},
          {PaymentEnum.Bank,'0' }
        };
      }
    }

    /// <summary>
    /// move money transfer types
    /// </summary>
    public override IDictionary<MoneyTransferEnum, int> MoneyTransferTypes
    {
      get
      {
        return new Dictionary<MoneyTransferEnum, int>
        {
          {MoneyTransferEnum.CashIn, 0},
          {MoneyTransferEnum.CashOut, 1}
        };
      }
    }

    /// <summary>
    /// override Vat groups
    /// </summary>
    public override char[] VATGroupsNonFiscal
    {
      get
      {
        // Each read overwrites the shared vatGroups field, so VATGroups and VATGroupsNonFiscal
        // replace each other's stored value.
        switch (SupportedCountriesEnum)
        {
          case Common.Enums.SupportedCountriesEnum.Bulgaria:
            // Bulgaria and Serbia have 16 letter groups; every other country has 8 digit groups.
            // Indexes must line up with VATGroups.
            this.vatGroups= new[] { 'Б', 'А', 'В', 'Г', 'Д', 'Е', 'Ж', 'З', 'И', 'Й', 'К', 'Л', 'М', 'Н', 'О', 'П' };
            break;
          case Common.Enums.SupportedCountriesEnum.Serbia:
            this.vatGroups = new[] { 'А', 'Б', 'В', 'Г', 'Д', 'Е', 'Ж', 'З', 'И', 'Й', 'К', 'Л', 'М', 'Н', 'О', 'П' };
            break;
          default:
            this.vatGroups= new[] { '1', '2', '3', '4', '5', '6', '7', '8' };
            break;
        }

        return vatGroups;
      }
    }
    public override char[] VATGroups
    {
      get
      {
        switch (SupportedCountriesEnum)
        {
          case Common.Enums.SupportedCountriesEnum.Bulgaria:
            // In Bulgaria the first two groups are swapped: index 0 sends '2' and index 1 sends
            // '1'. This matches the order of the Б/А letters in VATGroupsNonFiscal.
            this.vatGroups = new[] { '2', '1', '3', '4', '5', '6', '7', '8' };
            break;
          case Common.Enums.SupportedCountriesEnum.Serbia:
            this.vatGroups = new[] { '1', '2', '3', '4', '5', '6', '7', '8' };
            break;
          default:
            this.vatGroups = new[] { '1', '2', '3', '4', '5', '6', '7', '8' };
            break;
        }

        return vatGroups;
      }
    }

    /// <summary>
    /// max fiscal good name length
    /// </summary>
    public override int MaxGoodFiscalNameLength
    {
      get { return 72; }
    }

    /// <summary>
    /// set date time to printer
    /// </summary>
    /// <param name="dt"></param>
    /// <param name="format"></param>
    /// <returns></returns>
    public override byte[][] SetDateTime(DateTime dt, string format)
    {
      // The caller's format string decides the date layout. A trailing tab closes the field.
      return new[] { GenerateCommand(PrinterCommandsEnum.SetDateTime, dt.ToString(format) + "\t") };
    }

    /// <summary>
    /// print txt in non fiscal recept - override length
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public override byte[][] WriteNonFiscalLine(string text)
    {
      // Text longer than LineLength is truncated rather than rejected. A null text throws when
      // Length is read.
      if (text.Length > this.LineLength)
        text = text.Substring(0, this.LineLength);

      // The trailing tabs leave the remaining fields of the command empty.
      return new[] { GenerateCommand(PrinterCommandsEnum.WriteNonFiscalLine, string.Format("{0}\t\t\t\t\t\t", text)) };
    }

    /// <summary>
    /// movepaper out of cords
    /// </summary>
    /// <returns></returns>
    public override byte[][] MovePaper()
    {
      return new[] { GenerateCommand(PrinterCommandsEnum.MovePaper, $"{1}\t") };
    }

    /// <summary>
    /// added items to fiscal receipt - not supporting domestic,tobacco
    /// </summary>
    /// <param name="goodName"></param>
    /// <param name="taxGroup"></param>
    /// <param name="price"></param>
    /// <param name="qtty"></param>
    /// <param name="discountPercent"></param>
    /// <returns></returns>
    public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
    {
      // Percentages outside -100..100 are rejected. Zero means no discount.
      if (discountPercent < -100 || discountPercent > 100)
      {
        throw new ArgumentOutOfRangeException(nameof(discountPercent));
      }

      if (string.IsNullOrWhiteSpace(goodName))
        throw new ArgumentException(nameof(goodName));

      // Names are cut to 72 characters instead of being rejected, so they never reach the data
      // length limit on their own.
      if (goodName.Length > this.MaxGoodFiscalNameLength)
      {
        goodName = goodName.Substring(0, this.MaxGoodFiscalNameLength);
      }

      // The discount type is 0 for none, 1 for a negative percent and 2 for a positive one; the
      // printer gets the absolute value rounded to 2 places. For example, -10.456 sends
      // "1\t10.46". A null qtty is sent as "1.000".
      return new[] { GenerateCommand(PrinterCommandsEnum.AddItemToFiscalDocument, $"{goodName}\t{taxGroup}\t{price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}\t{qtty.GetValueOrDefault(1m).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)}\t{(discountPercent == decimal.Zero ? 0 : (discountPercent < decimal.Zero ? 1 : 2))}\t{(discountPercent == decimal.Zero ? string.Empty : Math.Round(Math.Abs(discountPercent), 2).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))}\t{0}\t") };
    }

    /// <summary>
    /// print sub total 
    /// </summary>
    /// <param name="discount">+(-)</param>
    /// <returns></returns>
    public override byte[][] PrintSubTotal(decimal discount)
    {
      // The subtotal discount uses types 3 for a negative amount and 4 for a positive one, with
      // the absolute value rounded to 2 places. For example, 2.5 sends "4\t2.50".
      return new[] { GenerateCommand(PrinterCommandsEnum.SubTotal, $"{1}\t{0}\t{(discount == decimal.Zero ? 0 : (discount < decimal.Zero ? 3 : 4))}\t{(discount == decimal.Zero ? string.Empty : Math.Round(Math.Abs(discount), 2).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))}\t") };
    }

    /// <summary>
    /// open refund uneditable
    /// </summary>
    /// <param name="clerkNumber"></param>
    /// <param name="password"></param>
    /// <param name="unicSaleNumber"></param>
    /// <param name="receiptNumber"></param>
    /// <param name="receiptDate"></param>
    /// <param name="fiscalMemoryNumber"></param>
    /// <param name="reason"></param>
    /// <returns></returns>
    public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
    {
      // A reason missing from SupportedRefundReasons throws before any bytes are built.
      if (!this.SupportedRefundReasons.ContainsKey(reason))
        throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {Common.Helpers.EnumHelper<RefundReasonEnum>.GetName(reason)}!");

      // In "dd-MM-yy HH:mm:ss", the ':' is the current culture's time separator, while '-' is a
      // literal hyphen.
      return new[] { GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, $"{clerkNumber}\t{password}\t{1}\t{this.SupportedRefundReasons[reason] }\t{receiptNumber}\t{receiptDate.ToString("dd-MM-yy HH:mm:ss")}\t{fiscalMemoryNumber}\t\t\t\t{unicSaleNumber}\t") };
    }

    public override byte[][] FiscalPayment(PaymentEnum paymentMode = PaymentEnum.Cash, decimal amount = decimal.Zero)
    {
      if (!this.SupportedPaymentTypes.ContainsKey(paymentMode))
        throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {Common.Helpers.EnumHelper<PaymentEnum>.GetName(paymentMode)}!");

      // Zero is allowed. The amount keeps its own decimal places, using the invariant culture's
      // '.' separator, with no fixed two-digit format.
      if (amount < decimal.Zero)
        throw new ArgumentOutOfRangeException(nameof(amount));

      // Amounts are written in invariant culture so the decimal separator is always '.'.
      return new[] { GenerateCommand(PrinterCommandsEnum.FiscalPayment, $"{this.SupportedPaymentTypes[paymentMode]}\t{amount.ToString(System.Globalization.CultureInfo.InvariantCulture) }\t") };
    }

    /// <summary>
    /// write txt in fiscal receipt
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public override byte[][] WriteFiscalLine(string text)
    {
      if(text.Length > this.LineLength)
        text = text.Substring(0,this.LineLength);

      // The trailing tabs leave the remaining fields of the command empty, the same as for the
      // non-fiscal line.
      return new[] { GenerateCommand(PrinterCommandsEnum.WriteFiscalLine, string.Format("{0}\t\t\t\t\t\t",text)) };
    }

    /// <summary>
    /// open fiscal doc
    /// </summary>
    /// <param name="clerkNumber"></param>
    /// <param name="password"></param>
    /// <param name="unicSaleNumber"></param>
    /// <returns></returns>
    public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
    {
      return new[] { GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber}\t{password}\t{unicSaleNumber}\t{1}\t\t") };
    }

    /// <summary>
    /// print daily report - X Report, or Z Report when clearing data
    /// </summary>
    /// <param name="clearData"></param>
    /// <returns></returns>
    public override byte[][] DailyReport(bool clearData)
    {
      // "Z" clears the daily data after printing; "X" only reports it.
      return new[] { GenerateCommand(PrinterCommandsEnum.DailyReport, clearData ? "Z\t" : "X\t") };
    }

    /// <summary>
    /// print fiscal rep from start to end dates
    /// </summary>
    /// <param name="startDate"></param>
    /// <param name="endDate"></param>
    /// <returns></returns>
    public override byte[][] SummaryFiscalFromDateToDate(DateTime startDate, DateTime endDate)
    {
      return new[]
      {
        GenerateCommand(PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, $"0\t{startDate.ToString("dd-MM-yy")}\t{endDate.ToString("dd-MM-yy")}\t")
      };
    }

    /// <summary>
    /// detailed fiscal rep from start to end dates
    /// </summary>
    /// <param name="startDate"></param>
    /// <param name="endDate"></param>
    /// <returns></returns>
    public override byte[][] DetailedFiscalFromDateToDate(DateTime startDate, DateTime endDate)
    {
      return new[]
      {
        GenerateCommand(PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, $"1\t{startDate.ToString("dd-MM-yy")}\t{endDate.ToString("dd-MM-yy")}\t")
      };
    }

    /// <summary>
    /// transfer money
    /// </summary>
    /// <param name="transferType"></param>
    /// <param name="amount"></param>
    /// <param name="clerckNumber"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerckNumber, string password)
    {
      // A transfer type missing from MoneyTransferTypes makes the dictionary indexer throw
      // KeyNotFoundException.
      return new[]
      {
        GenerateCommand(PrinterCommandsEnum.MoneyTransfer, $"{this.MoneyTransferTypes[transferType]}\t{amount.ToString(System.Globalization.CultureInfo.InvariantCulture)}\t")
      };
    }

    /// <summary>
    /// print dublicate after close doc
    /// </summary>
    /// <returns></returns>
    public override byte[][] PrintFiscalDuplicate()
    {
      return new[]
      {
        GenerateCommand(PrinterCommandsEnum.PrintFiscalDuplicate, null)
      };
    }

    /// <summary>
    /// get last doc number
    /// </summary>
    /// <returns></returns>
    public override byte[][] GetNumberOfLastPrintedDocument()
    {
      return new[] { GenerateCommand(PrinterCommandsEnum.GetNumberOfLastPrintedDocument, $"{3}\t") };
    }

    /// <summary>
    /// not supported - exceptional
    /// </summary>
    /// <param name="startDate"></param>
    /// <param name="endDate"></param>
    /// <returns></returns>
    /// <exception cref="NotSupportedException"></exception>
    public override byte[][] GetJournalFirstRecord(DateTime startDate, DateTime endDate)
    {
      // Journal reading always throws here.
      throw new NotSupportedException();
    }

    /// <summary>
    /// not supported - exceptional
    /// </summary>
    /// <returns></returns>
    /// <exception cref="NotSupportedException"></exception>
    public override byte[][] GetJournalNextRecord()
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// overrides generate command
    /// </summary>
    /// <param name="printerCommand"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    protected override byte[] GenerateCommand(PrinterCommandsEnum printerCommand, string data = null)
    {
      // Commands builds a new dictionary on every call, so this check and the lookup below each
      // build one.
      if (!this.Commands.ContainsKey(printerCommand))
      {
        throw new NotSupportedException(printerCommand.ToString());
      }
      if (data == null)
      {
        data = string.Empty;
      }
      // Longer data is rejected rather than truncated. Callers that truncate text (item names,
      // lines) do so before they get here.
      if (data.Length > this.MaxDataLenght)
      {
        throw new ArgumentOutOfRangeException("data lenght");
      }
      // Frame layout: 0x01, length, sequence, command, data, 0x05, checksum, 0x03.
      List<byte> list = new List<byte>(new byte[]
      {
        1
      });
      // The length is 32 + data.Length + 10, counted in characters rather than encoded bytes. For
      // example, 5 characters of data give 47.
      list.AddRange(SplitNumber((uint)(32 + ((data != null) ? data.Length : 0)) + 10, "X4"));
      // Each read of Seq advances the counter, so it is read exactly once per frame.
      list.Add((byte)this.Seq);
      list.AddRange(SplitNumber(this.Commands[printerCommand], "X4"));
      if (!string.IsNullOrEmpty(data))
        list.AddRange(this.Encoding.GetBytes(data));
      list.Add((byte)5);
      // The checksum covers every byte after the leading 0x01, up to and including the 0x05
      // terminator. Appending anything before this line changes the checksum.
      list.AddRange(MakeCRC(list.GetRange(1, list.Count - 1).ToArray()));
      // The 0x03 byte closes the frame after the checksum.
      list.Add((byte)3);
      return list.ToArray();
    }

    /// <summary>
    /// CRC for X classic
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    protected override byte[] MakeCRC(byte[] data)
    {
      // This is a plain byte sum, cast to uint before splitting. Sums of 65536 or more no longer
      // fit the four hex digits of "X4", so it relies on frames staying small.
      long num = data.Sum(b => (long)b);
      return SplitNumber((uint)num, "X4");
    }

    protected DatecsXFiscalPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
    {
    }
  }
}
