/*
 * Produces the VAT summary lines of a receipt for one VAT rate and its gross sum. VATPrintHelper
 * enumerates as three IFormatableObject helpers, created on first access in fixed order: turnover,
 * tax amount and net value. Each helper copies the code, name and percent of the rate, computes
 * its own Sum from the gross sum, and keeps a localized default format whose placeholders are
 * filled in ToString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Enums;

using Common.Resources;

namespace PrinterService.Helpers
{
  public class VATPrintHelper : VATModel, IEnumerableObject<IFormatableObject>
  {
    /// <summary>
    /// Built lazily by Items; index 0 holds the turnover, 1 the tax and 2 the net value.
    /// </summary>
    private IList<IFormatableObject> items;

    public VATPrintHelper(VATModel vat, decimal sum)
      : base(vat.Code, vat.Name, vat.Percent)
    {
      Sum = sum;
    }

    public decimal Sum { get; private set; }

    /// <summary>
    /// Indexes 0 to 2 are valid; the setter replaces a helper in the lazily built list.
    /// </summary>
    public IFormatableObject this[int index]
    {
      get => Items[index];
      set => Items[index] = value;
    }

    private IList<IFormatableObject> Items
    {
      get
      {
        if (items == null)
        {
          items = new List<IFormatableObject>(new IFormatableObject[]
          {
            new VatTotalHelper(this, Sum),
            new VatTaxHelper(this, Sum),
            new VATTaxBaseHelper(this, Sum)
          });
        }

        return items;
      }
    }
    IEnumerator<IFormatableObject> IEnumerable<IFormatableObject>.GetEnumerator()
    {
      return Items.GetEnumerator();
    }

    public IEnumerator GetEnumerator()
    {
      return Items.GetEnumerator();
    }
  }

  internal class VatTotalHelper : VATModel, IFormatableObject
  {
    private string format = $"{LocalizationService.GetValue("strVATTurnover")} {{0}} = {{1:F2}}";

    public VatTotalHelper(VATModel vat, decimal sum)
      : base(vat.Code, vat.Name, vat.Percent)
    {
      // The tax is taken out of a gross sum and the rest is rounded to two places. With
      // FractionalPercent 0.2 and sum 120, the tax is 120 / 1.2 * 0.2 = 20 and Sum is 100.
      decimal vatsum = sum / (1.0m + vat.FractionalPercent) * vat.FractionalPercent;
      Sum = Math.Round(sum - vatsum, 2);
    }

    public decimal Sum { get; private set; }

    /// <summary>
    /// A null assignment is ignored, keeping the localized default format.
    /// </summary>
    public string Format
    {
      get => format;
      set
      {
        if (value != null)
        {
          format = value;
        }
      }
    }

    public override string ToString()
    {
      // Format receives Name as {0} and Sum as {1}, and is checked with FormatHelper.TestFormat
      // before use.
      return FormatHelper.TestFormat(Format, 3)
        ? string.Format(CultureInfo.InvariantCulture, Format, Name, Sum)
        : $"WRONG FORMAT {Name}";
    }
  }

  internal class VatTaxHelper : VATModel, IFormatableObject
  {
    /// <summary>
    /// The label is looked up when each instance is created. {1:P2} shows the fractional rate as a
    /// percentage, so 0.2 prints as "20.00 %".
    /// </summary>
    private string format = $"{LocalizationService.GetValue("strVATGroup")} {{0}} {{1:P2}} = {{2:F2}}";

    public VatTaxHelper(VATModel vat, decimal sum)
      : base(vat.Code, vat.Name, vat.Percent)
    {
      // Unlike the other two helpers, the tax is not rounded here; the F2 in the format rounds it
      // only when printed.
      Sum = (sum / (1.0m + vat.FractionalPercent)) * vat.FractionalPercent;
    }

    public PaymentEnum PaymentType { get; set; }
    public decimal Sum { get; private set; }

    public string Format
    {
      get => format;
      set
      {
        if (value != null)
        {
          format = value;
        }
      }
    }

    public override string ToString()
    {
      // The arguments are Name, FractionalPercent and Sum, matching {0}, {1} and {2}.
      return FormatHelper.TestFormat(Format, 3)
        ? string.Format(CultureInfo.InvariantCulture, Format, Name, FractionalPercent, Sum)
        : $"WRONG FORMAT {Name}";
    }
  }

  internal class VATTaxBaseHelper : VATModel, IFormatableObject
  {
    private string format = $"{LocalizationService.GetValue("strVATNetValue")} {{0}} = {{1:F2}}";

    public VATTaxBaseHelper(VATModel vat, decimal sum)
      : base(vat.Code, vat.Name, vat.Percent)
    {
      // Sum is taken as gross and the tax is taken out of it.
      decimal vatsum = sum / (1.0m + vat.FractionalPercent) * vat.FractionalPercent;
      Sum = Math.Round(sum - vatsum, 2);
    }

    public decimal Sum { get; private set; }

    public string Format
    {
      get { return format; }
      set
      {
        if (value != null)
        {
          format = value;
        }
      }
    }

    public override string ToString()
    {
      // As in the turnover line, Name fills {0} and Sum fills {1}.
      return FormatHelper.TestFormat(Format, 3)
        ? string.Format(CultureInfo.InvariantCulture, Format, Name, Sum)
        : $"WRONG FORMAT {Name}";
    }
  }
}
