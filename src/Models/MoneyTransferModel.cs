/*
 * Immutable request for a cash movement: the transfer type, the amount, and the clerk's number and
 * password, all fixed at construction.
 */
using PrinterService.Enums;

namespace PrinterService.Models
{
	public class MoneyTransferModel
	{
		public MoneyTransferModel(MoneyTransferEnum transferType, decimal _amount, string _clerkNumber, string _password)
		{
			this.moneyTransferEnum = transferType;
			this.amount = _amount;
			this.clerkNumber = _clerkNumber;
			this.password = _password;
		}

		public MoneyTransferEnum moneyTransferEnum { get; }
		public decimal amount { get; }
		public string clerkNumber { get; }
		public string password { get; }
	}
}
