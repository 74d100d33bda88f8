/*
 * Represents one payment line of a receipt total as an IFormatableObject. The constructors build a
 * composite format with the label fixed in at construction, and ToString fills in the paid amount
 * with two decimals. The label comes from the localized payment type or, when given and not blank,
 * from a custom payment name.
 */
using System.Globalization;
using PrinterService.Enums;
using PrinterService.Interfaces;

using Common.Resources;

namespace PrinterService.Helpers
{
  public class TotalPrintHelper : IFormatableObject
  {
    /// <summary>
    /// Formatting this template with a label L gives "L {0:F2}", leaving a placeholder for the
    /// amount, so 12.5 later prints as "L 12.50".
    /// </summary>
    private const string formatTemplate = "{0} {{0:F2}}";

    public TotalPrintHelper(decimal sum, PaymentEnum paymentType)
    {
      PaidАmount = sum;
      PaymentType = paymentType;
      Format = GetFormat(paymentType);
    }

    public TotalPrintHelper(decimal sum, PaymentEnum paymentType, string paymentName)
      : this(sum, paymentType)
    {
      // A non-blank name replaces the format built from the payment type; a blank one keeps that
      // format and leaves PaymentName null.
      if (!string.IsNullOrWhiteSpace(paymentName))
      {
        PaymentName = paymentName;
        Format = GetFormat(PaymentName);
      }
    }

    private TotalPrintHelper()
    {
      PaymentType = PaymentEnum.Cash;
      Format = GetFormat(PaymentType);
    }

    public string PaymentName { get; protected set; }
    public PaymentEnum PaymentType { get; protected set; }

    public string Format { get; set; }

    public decimal PaidАmount { get; protected set; }

    /// <summary>
    /// A cash payment with the default amount of zero.
    /// </summary>
    internal static TotalPrintHelper GetZeroPayment()
    {
      return new TotalPrintHelper();
    }

    /// <summary>
    /// When FormatHelper.TestFormat rejects Format, for example after it was replaced through the
    /// setter, "WRONG FORMAT" plus the payment name or type is printed instead.
    /// </summary>
    public override string ToString()
    {
      return FormatHelper.TestFormat(Format, 1)
        ? string.Format(CultureInfo.InvariantCulture, Format, PaidАmount)
        : $"WRONG FORMAT {(PaymentName == null ? PaymentType.ToString() : PaymentName)}";
    }

    /// <summary>
    /// Debit and credit cards share one label. An unlisted type gets an empty label, leaving "
    /// {0:F2}".
    /// </summary>
    protected string GetFormat(PaymentEnum paymentType)
    {
      switch (paymentType)
      {
        case PaymentEnum.Cash:
          return string.Format(formatTemplate, LocalizationService.GetValue("strCashPayment"));
        case PaymentEnum.OnAccount:
          return string.Format(formatTemplate, LocalizationService.GetValue("strАccountPayment"));
        case PaymentEnum.WithDebitCard:
        case PaymentEnum.WithCreditCard:
          return string.Format(formatTemplate, LocalizationService.GetValue("strCardPayment"));
        case PaymentEnum.VoucherPayment:
          return string.Format(formatTemplate, LocalizationService.GetValue("strVoucherPayment"));
        case PaymentEnum.CouponPayment:
          return string.Format(formatTemplate, LocalizationService.GetValue("strCouponPayment"));
        default:
          return string.Format(formatTemplate, string.Empty);
      }
    }

    private string GetFormat(string paymentName)
    {
      return string.Format(formatTemplate, paymentName);
    }

    /// <summary>
    /// Equality and hash use only PaymentType, so two payments of the same type count as equal
    /// whatever their amounts or names, for example as keys in a dictionary or set.
    /// </summary>
    public override int GetHashCode()
    {
      return PaymentType.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      var cObj = obj as TotalPrintHelper;
      if (cObj == null)
      {
        return false;
      }

      return cObj.PaymentType == PaymentType;
    }
  }
}
