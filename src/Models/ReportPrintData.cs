/*
 * Carries a report request: a lazily created item list, a cashier number and password checked on
 * assignment, a report name and a print date built on each read.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PrinterService.Models
{
	/// <summary>
	/// Представлява данни за касов бон.
	/// </summary>
	public class ReportPrintData<T> where T : class
	{
		private string userNumber = default(string);
		private string userPassword = default(string);
		private List<T> items = default(List<T>);

		/// <summary>
		/// Артикулите в касовият бон.
		/// </summary>
		public List<T> Items
		{
			get
			{
				// The list is created on first access, so Items never returns null and every
				// caller adds to the same list.
				return this.items ?? (this.items = new List<T>());
			}
		}

		/// <summary>
		/// Номер на касиер
		/// </summary>
		public string UserNumber
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.userNumber))
				{
					this.userNumber = "1";
				}

				// An unset number reads as "1", and the value is zero-padded to 4 characters, so
				// "7" becomes "0007".
				return this.userNumber.ToString().PadLeft(4, '0');
			}
			set
			{
				if (this.userNumber == value) return;
				// Rejects all-zero input such as "0000", because trimming the zeros leaves
				// nothing, and rejects anything that is not 1 to 4 digits; "0012" passes.
				if (string.IsNullOrWhiteSpace(value.Trim('0')) || !Regex.IsMatch(value, ("^[\\d]{1,4}$")))
				{
					throw new ArgumentOutOfRangeException("UserNumber");
				}
				this.userNumber = value;
			}
		}

		/// <summary>
		/// Парола на касиер
		/// </summary>
		public string UserPassword
		{
			get
			{
				return this.userPassword ?? (this.userPassword = string.Empty);
			}
			set
			{
				if (this.userPassword == value) return;
				if (!Regex.IsMatch(value, ("^[0-9]{1,6}$")))
				{
					throw new ArgumentOutOfRangeException("UserPassword");
				}
				this.userPassword = value;
			}
		}

        public string ReportName
		{
			get;
			set;
		}

		/// <summary>
		/// Дата на създаване на бона.
		/// </summary>
		public string ReceiptDate
		{
			get
			{
				// Date removes the time of day, so the time part of the string is always 00:00:00
				// and only the day changes.
				var now = DateTime.Now.Date;
				return now.ToString("dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			}
        }
	}
}
