/*
 * Builds a read-only snapshot of a card payment transaction together with the cashier number and
 * password used to print it. Both constructors end in the second one, which copies the
 * transaction's fields once. The private setters keep the object unchanged after construction.
 */
using System;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models
{
	public class TransactionPrintData : ITransactionPrintData, IUserIdentification
	{
		/// <summary>
		/// Takes the cashier credentials from the identification object and passes them to the
		/// other constructor.
		/// </summary>
		public TransactionPrintData(ITransactionPrintData transaction, IUserIdentification userIdentification) : this(transaction, userIdentification.UserNumber, userIdentification.UserPassword)
		{
		}

		/// <summary>
		/// Fields are read once here, so later changes to the source transaction's values are not
		/// seen. Merchant is an interface reference, so the snapshot and the source share the same
		/// merchant object.
		/// </summary>
		public TransactionPrintData(ITransactionPrintData transaction, string userNumber, string userPassword)
		{
			this.Merchant = transaction.Merchant;
			this.Amount = transaction.Amount;
            this.CashBack = transaction.CashBack;
			this.TerminalIdentification = transaction.TerminalIdentification;
			this.CardNumber = transaction.CardNumber;
			this.CardInterfaceText = transaction.CardInterfaceText;
			this.TransactionTypeName = transaction.TransactionTypeName;
			this.SignatureNeedText = transaction.SignatureNeedText;
			this.PaymentSystem = transaction.PaymentSystem;
            this.CardHolderName = transaction.PaymentSystem;
			this.TransactionNumber = transaction.TransactionNumber;
			this.TransactionDateTime = transaction.TransactionDateTime;
			this.ReferenceNumber = transaction.ReferenceNumber;
			this.AutorizationCode = transaction.AutorizationCode;
			// The cashier credentials are stored exactly as passed; this class does not check
			// their format.
			this.UserNumber = userNumber;
			this.UserPassword = userPassword;
		}

		public IMerchant Merchant
		{
			get;
			private set;
		}

		public decimal Amount
		{
			get;
			private set;
		}

        public decimal CashBack
        {
            get;
            private set;
        }

        public string TerminalIdentification
		{
			get;
			private set;
		}

		public string CardNumber
		{
			get;
			private set;
		}

		public string CardInterfaceText
		{
			get;
			private set;
		}

		public string TransactionTypeName
		{
			get;
			private set;
		}

		public string SignatureNeedText
		{
			get;
			private set;
		}

		public string PaymentSystem
		{
			get;
			private set;
		}

		public string CardHolderName
		{
			get;
			private set;
		}

		public int TransactionNumber
		{
			get;
			private set;
		}

		public DateTime TransactionDateTime
		{
			get;
			private set;
		}

		public string ReferenceNumber
		{
			get;
			private set;
		}

		public string AutorizationCode
		{
			get;
			private set;
		}

		public string UserNumber
		{
			get;
			private set;
		}

		public string UserPassword
		{
			get;
			private set;
		}

		public PaperTypeEnum UserPaperType
		{
			get;
			private set;
		}
	}
}
