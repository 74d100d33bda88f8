/*
 * Holds the data of an earlier receipt that is being refunded: its number, date, fiscal memory
 * number, refund reason and unique operation number. The country passed to the constructor decides
 * how each setter validates its input and how the receipt number getter pads its value. An empty
 * receipt or fiscal memory number reads back as a padded "1", so these getters never return an
 * empty value. Setters return early when the value equals the stored one. Countries without their
 * own case in a switch store the value unchecked.
 */
using System;
using System.Text.RegularExpressions;
using Common.Enums;
using PrinterService.Enums;

namespace PrinterService.Models
{
	/// <summary>
	/// Представлява регистриран касов бон.
	/// </summary>
	public class RefundData<T> : PrintData<T> where T : ItemPrintData
	{
		/// <summary>
		/// Set once in the constructor and never changed; every validation and padding switch below
		/// branches on it.
		/// </summary>
		SupportedCountriesEnum supportedCountriesEnum;
		string fiscalMemoryNumber = default(string);
		string receiptNumber = default(string);
		public RefundData(SupportedCountriesEnum _supportedCountriesEnum) 
		{
			this.supportedCountriesEnum = _supportedCountriesEnum;
		}
		/// <summary>
		/// Номер на касовия бон, около 8 цифри
		/// </summary>
		public string ReceiptNumber
		{
			get
			{
				// An empty or whitespace number is replaced by "1" and stored, so later reads also
				// return the padded "1".
				if (string.IsNullOrWhiteSpace(this.receiptNumber))
				{
					this.receiptNumber = "1";
				}

				switch (this.supportedCountriesEnum)
				{
					case SupportedCountriesEnum.BG:
						// For BG the number is first padded with nines to 9 characters, then with
						// one zero to 10: "1" becomes "999999991" and then "0999999991". PadLeft
						// never truncates, so a value of 10 or more digits comes back unchanged.
						return this.receiptNumber.PadLeft(9, '9').PadLeft(10, '0');
					default:
						// Other countries pad with zeros to 7 characters: "42" gives "0000042",
						// while an 8-digit value stays 8 digits.
						return this.receiptNumber.PadLeft(7, '0');
				}
			}
			set
			{
				if (this.receiptNumber == value) return;
				// Only UNKNOWN (1 to 8 digits) and BG (1 to 19 digits) are checked; any other
				// country stores the value as given.
				switch (this.supportedCountriesEnum)
				{
                    case SupportedCountriesEnum.UNKNOWN:
					if (!Regex.IsMatch(value, ("^[0-9]{1,8}$")))
					{
                        throw new ArgumentOutOfRangeException("ReceiptNumber");
					}
                    break;
					case SupportedCountriesEnum.BG:
					if (!Regex.IsMatch(value, ("^[0-9]{1,19}$")))
					{
						throw new ArgumentOutOfRangeException("ReceiptNumber");
					}
					break;
				}
				this.receiptNumber = value;
			}
		}

		public DateTime ReceiptDate
		{
			get;
			set;
		}

		public RefundReasonEnum Reason
		{
			get;
			set;
		}

		public string FiscalMemoryNumber
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.fiscalMemoryNumber))
				{
					this.fiscalMemoryNumber = "1";
				}
				// Zero padding to 8 characters applies to every country; a 12-digit HU number
				// comes back unchanged because PadLeft does not cut.
				return this.fiscalMemoryNumber.PadLeft(8, '0');
			}
			set
			{
				if (this.fiscalMemoryNumber == value) return;
				// UNKNOWN and any country not listed accept 1 to 8 digits, HU accepts 1 to 12, and
				// the listed countries accept any value.
				switch (this.supportedCountriesEnum)
				{
					case SupportedCountriesEnum.UNKNOWN:
						if (!Regex.IsMatch(value, ("^[0-9]{1,8}$")))
						{
							throw new ArgumentOutOfRangeException("FiscalMemoryNumber");
						}
						break;
					case SupportedCountriesEnum.RS:
						break;
					case SupportedCountriesEnum.HU:
						if (!Regex.IsMatch(value, ("^[0-9]{1,12}$")))
                        {
                            throw new ArgumentOutOfRangeException("FiscalMemoryNumber");
						}
                        break;
					case SupportedCountriesEnum.RO:
					case SupportedCountriesEnum.IL:
						break;
					case SupportedCountriesEnum.BR:
					case SupportedCountriesEnum.GR:
					case SupportedCountriesEnum.BG:
					case SupportedCountriesEnum.NG:
					case SupportedCountriesEnum.PT:
						break;
					case SupportedCountriesEnum.TR:
						break;
					case SupportedCountriesEnum.GE:
					case SupportedCountriesEnum.PL:
						break;
				    default:
                        if (!Regex.IsMatch(value, ("^[0-9]{1,8}$")))
                        {
                            throw new ArgumentOutOfRangeException("FiscalMemoryNumber");
                        }
                        break;
				}
				this.fiscalMemoryNumber = value;
			}
		}

	    public override string UnicOperationNumber
	    {
	        get { return base.unicOperationNumber; }
	        set
	        {
	            if (this.unicOperationNumber == value) return;
                switch (this.supportedCountriesEnum)
                {
                    case SupportedCountriesEnum.UNKNOWN:
                        // The value must be two or three capital letters, 6 to 10 digits, a
                        // hyphen, 4 digits, a hyphen and at least 7 digits, e.g.
                        // "AB123456-0001-0000001".
                        if (!Regex.IsMatch(value, ("(^[A-Z]{2,3}\\d{6,10}-[\\d]{4}-\\d{7}\\d*$)")))
                        {
                            throw new ArgumentOutOfRangeException("UnicOperationNumber");
                        }
                        break;
                    case SupportedCountriesEnum.HU:
                        // HU requires exactly 12 digits, 4 digits and 7 digits joined by hyphens,
                        // e.g. "123456789012-0001-0000001".
                        if (!Regex.IsMatch(value, ("(^\\d{12}-\\d{4}-\\d{7}$)")))
                        {
                            throw new ArgumentOutOfRangeException("UnicOperationNumber");
                        }
                        break;
                    case SupportedCountriesEnum.RS:
                    case SupportedCountriesEnum.RO:
                    case SupportedCountriesEnum.BR:
                    case SupportedCountriesEnum.IL:
                    case SupportedCountriesEnum.GR:
                    case SupportedCountriesEnum.BG:
                    case SupportedCountriesEnum.NG:
                    case SupportedCountriesEnum.PT:
                    case SupportedCountriesEnum.TR:
                    case SupportedCountriesEnum.GE:
                    case SupportedCountriesEnum.PL:
                        break;
                    default:
                        if (!Regex.IsMatch(value, ("(^[A-Z]{2,3}\\d{6,10}-[\\d]{4}-\\d{7}\\d*$)")))
                        {
                            throw new ArgumentOutOfRangeException("UnicOperationNumber");
                        }
                        break;
                }
                base.unicOperationNumber = value;
            }
        }
    }
}
