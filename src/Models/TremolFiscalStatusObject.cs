using System;
using System.Collections.Generic;
using System.Linq;
using PrinterService.Enums;

namespace PrinterService.Models
{
	/// <summary>
	/// Tremol status interpretation: which printer states stop, wait for the user, or warn for each
	/// command.
	/// </summary>
	public class TremolFiscalStatusObject : BaseStatusObject<TremolStateEnum, TremolErrorEnum>
	{
		/// <summary>
		/// Cached on first read so the state list is scanned only once.
		/// </summary>
		private Boolean? dailyReportNeeded;

		#region Public Constructors

		public TremolFiscalStatusObject(byte[] response) : base(response)
		{
		}

		public TremolFiscalStatusObject(ulong state, long error) : base(state)
		{
			Error = error;
		}

		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// Има ли отворен документ
		/// </summary>
		public override Boolean HasOpennedDocument
		{
			get
			{
				if (!hasOpennedDocument.HasValue)
				{
                    // True if any fiscal, VAT, invoice, detailed or non-fiscal receipt is open;
                    // the result is cached.
                    hasOpennedDocument = States.Any(s =>
                    s == TremolStateEnum.OpenedFiscalDetailedReceipt
                    || s == TremolStateEnum.OpenedFiscalReceipt
                    || s == TremolStateEnum.OpenedFiscalVATReceipt
                    || s == TremolStateEnum.OpenedInvoiceFiscalReceipt
                    || s == TremolStateEnum.OpenedNonFiscalReceipt
                    );
                }
				return hasOpennedDocument.Value;
			}
		}

		/// <summary>
		/// Необходимо е да се направи дневен отчет (с нулиране),
		/// защото е превишен лимита за брой документи 
		/// или максималната сума за деня
		/// </summary>
		public override Boolean DailyReportNeeded
		{
			get
			{
				if (!dailyReportNeeded.HasValue)
				{
					dailyReportNeeded = States.Any(s => s == TremolStateEnum.DailyReportNotZeroed);
				}
				return dailyReportNeeded.Value;
			}
		}

		/// <summary>
		/// Проверява дали има синтактична грешка
		/// </summary>
		public override bool HasSyntaxError
		{
			get
			{
				// Tremol status is never reported as having a syntax error.
				return false;
			}
		}		

		#endregion Public Properties

		/// <summary>
		/// Map of state to required value; a command stops when a listed state does not match.
		/// Commands not listed get an empty map.
		/// </summary>
		protected override Dictionary<TremolStateEnum, bool> GetStopStateByCommand(PrinterCommandsEnum command)
		{
			switch (command)
			{
				case PrinterCommandsEnum.GetJournalReport:
				case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
				case PrinterCommandsEnum.DetailedFiscalFromNumToNum:
					// Fiscal-memory reports require a fiscalized memory, so the state must be
					// absent.
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.FiscalMemoryFiscalized, false} //При фискализирана ФП, нулиран  
					};
				case PrinterCommandsEnum.OpenFiscalDocument:
				case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
				case PrinterCommandsEnum.OpenRefundFiscalDocument:
					// New fiscal documents are blocked by an open non-fiscal receipt, full memory
					// or KLEN, or a clock error.
					return new Dictionary<TremolStateEnum, bool>()
					{
						//спрени за отварянето на нови документи
						{ TremolStateEnum.OpenedNonFiscalReceipt, true }, //Отворен нефискален документ в поле 6.4.4.1.1
						{ TremolStateEnum.FiscalMemoryFull, true  }, //При заета ФП
						{ TremolStateEnum.KLENIsFull, true   }, //Пълна КЛЕН
						{ TremolStateEnum.KLENError, true   }, //Грешка в KLEN
						{ TremolStateEnum.HardwareClockError, true }, //Грешка в часовника от реалното време. Вътрешна грешка в часовника.
					};
				case PrinterCommandsEnum.AddItemToFiscalDocument:
					// Items need an open receipt, and stop on KLEN problems or full report
					// registers.
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.OpenedFiscalReceipt, false},
						//спрени за този документ
						{ TremolStateEnum.KLENIsFull, true }, //При пълна КЛЕН
						{ TremolStateEnum.KLENError, true }, //Грешка в KLEN
						{ TremolStateEnum.ReportsRegistersOverflow, true }, //При препълнени регистри за артикули за дневния финансов отчет
					};
				case PrinterCommandsEnum.WriteFiscalLine:
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.OpenedFiscalReceipt, false}
					};
				case PrinterCommandsEnum.FiscalPayment:
				case PrinterCommandsEnum.CloseFiscalDocument:
				case PrinterCommandsEnum.CancelFiscalDocument:
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.OpenedFiscalReceipt, false}
					};
				case PrinterCommandsEnum.OpenNonFiscalDocument:
					// An open fiscal receipt blocks opening a non-fiscal document.
					return new Dictionary<TremolStateEnum, bool>()
					{
						//Отворен фискален документ в поле 6.4.4.2.1
						//тук ще ни създаде много проблеми които до сега не са, че не можем да отворим нефискален докумен в принтера
						{ TremolStateEnum.OpenedFiscalReceipt, true }, 
						{ TremolStateEnum.HardwareClockError, true }, //Грешка в часовника от реалното време. Вътрешна грешка в часовника.
						{ TremolStateEnum.KLENIsFull, true }, //Пълна КЛЕН
						{ TremolStateEnum.KLENError, true }, //Грешка в KLEN
					};
				case PrinterCommandsEnum.MoneyTransfer:
					break;
				case PrinterCommandsEnum.PrintFiscalDuplicate:
					// A duplicate stops when DuplicatePrinted is already set.
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.DuplicatePrinted, true} //Дубликата е отпечатан и дневният финансов оборот е нулиран
					};
				case PrinterCommandsEnum.SubTotal:
				case PrinterCommandsEnum.PrintFiscalBarcode:
				case PrinterCommandsEnum.PrintClientInformation:
				case PrinterCommandsEnum.SaleByPLU:
				case PrinterCommandsEnum.DailyReport:
				case PrinterCommandsEnum.DailyReportZ:
				case PrinterCommandsEnum.DailyReportX:
				case PrinterCommandsEnum.SummaryFiscalReportFromDateToDate:
				//break because return default
				case PrinterCommandsEnum.SummaryFiscalFromNumToNum:
					break;
			}
			return new Dictionary<TremolStateEnum, bool>();
		}

		/// <summary>
		/// States that make the service wait for the cashier, here only missing paper.
		/// </summary>
		protected override Dictionary<TremolStateEnum, bool> GetUserInteractionState(PrinterCommandsEnum command)
		{
			switch (command)
			{
				//При липса на хартия в принтера при отпечатване бон могат да се случат три неща: ако в РАМ-та е нализана работна сесия (касиер) на принтера, бележката изчаква  няколко секунди ретлива се там и един бип, при зареждане на хартия
				//ако няма работня сесия на принтера, да не се изпълнява командата за отварянето на документа и директно да се подаде код за грешка.
				//(Липсата на касова лента при прекъснала работна сесия на касиер е всъщност един вид грешка, тъй като след липсата на хартия за бележка работният процес е прекъснат и бележката всъщност не е издадена. За да се завърши работния процес на касиера касиерът трябва да приложи един от методите за отпечатване фискална бележка. Принтерът ще отпечата бележка, като в нея ще сложи под паралден бил запис за грешката от недостигане на касова лента.)
				//*За да може драйвера да дава грешка за липса на хартия първо трябва да се отпечата един запис и да се завърши бона. Тази команда дава грешка при липса на хартия в принтера и не чака касиера да сложи хартия на мястото.
				//В Тремол това не важи, тъй като чака касиерът да сложи лента и отпечатва ако е изчакал.
				case PrinterCommandsEnum.AddItemToFiscalDocument:
				case PrinterCommandsEnum.WriteFiscalLine:
				//чист въпрос коя команда не е в тази група?
				case PrinterCommandsEnum.CancelFiscalDocument:
				case PrinterCommandsEnum.PrintFiscalBarcode:
				case PrinterCommandsEnum.PrintFiscalDuplicate:
				case PrinterCommandsEnum.PrintClientInformation:
				//отпечатва тотал с въпроса да се пусне ли някой payment? За мене е грешка да не може да се плати подадената сумар върната от getstatus сума.
				case PrinterCommandsEnum.DailyReport:
				//Independent commands
				case PrinterCommandsEnum.SummaryFiscalReportFromDateToDate:
				case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
				case PrinterCommandsEnum.SummaryFiscalFromNumToNum:
				case PrinterCommandsEnum.DetailedFiscalFromNumToNum:
				case PrinterCommandsEnum.MovePaper:
				case PrinterCommandsEnum.OpenNonFiscalDocument:
				case PrinterCommandsEnum.WriteNonFiscalLine:
				//излишен въпрос
                case PrinterCommandsEnum.PrintDiagnostics:
				case PrinterCommandsEnum.PrintSeparationLine:
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.PrinterNotReadyNoPaper, true }, // Принтерът не е готов, липсва хартия за касовата лента
					};
				case PrinterCommandsEnum.OpenFiscalDocument:
				case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
				case PrinterCommandsEnum.OpenRefundFiscalDocument:
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.PrinterNotReadyNoPaper, true }, // Принтерът не е готов, липсва хартия за касовата лента
					};
				//упорства
				case PrinterCommandsEnum.SubTotal:
				case PrinterCommandsEnum.FiscalPayment:
				case PrinterCommandsEnum.CloseFiscalDocument:
				case PrinterCommandsEnum.GetJournalReport:
				case PrinterCommandsEnum.SaleByPLU:
				case PrinterCommandsEnum.DailyReportZ:
				case PrinterCommandsEnum.DailyReportX:
				case PrinterCommandsEnum.CloseNonFiscalDocument:
				case PrinterCommandsEnum.MoneyTransfer:
				case PrinterCommandsEnum.MoneyPayIn:
				case PrinterCommandsEnum.MoneyPayOut:
					break;
			}
			return new Dictionary<TremolStateEnum, bool>();
		}

		/// <summary>
		/// States that only raise a warning and do not stop the command.
		/// </summary>
		protected override Dictionary<TremolStateEnum, bool> GetWarnningState(PrinterCommandsEnum command)
		{
			switch (command)
			{
				case PrinterCommandsEnum.OpenFiscalDocument:
				case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
				case PrinterCommandsEnum.OpenRefundFiscalDocument:
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.FiscalMemoryAlmostFull, true },//ФП почти пълна
						{ TremolStateEnum.KLENIsAlmostFull, true },//КЛЕН почти пълна
						{ TremolStateEnum.HardwareClockError, true },//Грешка в часовника от реалното време.
						{ TremolStateEnum.NoGPRSModem, true },//Не само за GPRS Modem, тъй като +9905 е HW грешка, то той е индикация, че GPRS модема не е там, НАП SYNC не е включен, HW грешка
						{ TremolStateEnum.NoNapSync, true }//Не само за GPRS Modem, тъй като +9905 е HW грешка, то той е индикация, че GPRS модема не е там, НАП SYNC не е включен, HW грешка
					};
				case PrinterCommandsEnum.GetStatusBytes:
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.KLENIsAlmostFull, true },//КЛЕН почти пълна
						{ TremolStateEnum.NearEndPaper, true }
					};
				case PrinterCommandsEnum.OpenNonFiscalDocument://./За онефискални
					return new Dictionary<TremolStateEnum, bool>()
					{
						{ TremolStateEnum.KLENIsAlmostFull, true }//КЛЕН почти пълна
					};
			}
			return new Dictionary<TremolStateEnum, bool>();
		}
	}
}
