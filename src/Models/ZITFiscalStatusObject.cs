/*
 * Interprets a ZIT fiscal printer's status, built either from a raw response or from a packed
 * 64-bit state word, and answers per-command questions about which printer states matter. The
 * three overrides each map a PrinterCommandsEnum value to a dictionary of ZITStateEnum entries:
 * states that stop the command, states that involve the user (paper, a pending daily report) and
 * states that only warrant a warning. Two derived flags, an open document and a needed daily
 * report, are computed from States on first read and then cached. Commands with no case, or with
 * an empty case, get an empty dictionary.
 */
using PrinterService.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinterService.Models
{
    /// <summary>
    /// Класс работы со ZИТ принтерами и выдает объект статуса принтера
    /// </summary>
	public class ZITFiscalStatusObject : BaseStatusObject<ZITStateEnum, ZITErrorEnum>
	{
		/// <summary>
		/// Backing cache for DailyReportNeeded; it stays null until that property is first read.
		/// </summary>
		private bool? dailyReportNeeded;

		/// <summary>
		/// Hands the raw response bytes to the base constructor unchanged; unlike the other
		/// constructor, it does not set Error here.
		/// </summary>
		public ZITFiscalStatusObject(byte[] response) : base(response) { }

		public ZITFiscalStatusObject(ulong state) : base(state)
		{
			// Keeps bits 24–31 of the state word, shifts them down and drops the top bit, leaving
			// a 7-bit error code. Because >> binds tighter than &, the 0b01111111 mask applies
			// after the shift. Example: state 0x85000000 gives 0x85 after the shift and 0x05 after
			// the mask.
			Error = ((long)state & 0b11111111_00000000_00000000_00000000) >> 24 & 0b01111111;
		}

		public override bool HasOpennedDocument
		{
			get
			{
				// Computed once from States and stored in the cache field, so later reads are not
				// recomputed. Any of the three opened-document states makes it true.
				if (!hasOpennedDocument.HasValue)
				{
					hasOpennedDocument = States.Any(s => s == ZITStateEnum.OpenedReceipt || s == ZITStateEnum.NonFiscalDocumentIsOpened || s == ZITStateEnum.FiscalReceiptIsOpened);
				}

				return hasOpennedDocument.Value;
			}
		}
		public override bool DailyReportNeeded
		{
			get
			{
				// Uses the same lazy caching; either a needed daily report or a needed daily
				// report reset makes it true.
				if (!dailyReportNeeded.HasValue)
				{
					dailyReportNeeded = States.Any(s => s == ZITStateEnum.DailyReportNeeded || s == ZITStateEnum.DailyReportResetNeeded);
				}

				return dailyReportNeeded.Value;
			}
		}
		/// <summary>
		/// Unlike the two cached properties above, this is checked against States on every read.
		/// </summary>
		public override bool HasSyntaxError => States.Contains(ZITStateEnum.SyntaxError);

        /// <inheritdoc />
        protected override Dictionary<ZITStateEnum, bool> GetStopStateByCommand(PrinterCommandsEnum command)
		{
			// Each call builds a new dictionary, so callers can change the result freely. As the
			// inline comments read, a true entry names a state that must be absent and a false
			// entry names a state that must be present.
			switch (command)
			{
				// Journal and detailed fiscal reports only require the printer to be in fiscal
				// mode.
				case PrinterCommandsEnum.GetJournalReport:
                case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
                case PrinterCommandsEnum.DetailedFiscalFromNumToNum:
					return new Dictionary<ZITStateEnum, bool>
					{
						{ ZITStateEnum.FiscalMode, false }
					};
				// Opening a sale, invoice or refund is blocked by an open non-fiscal document,
				// full fiscal memory, any KLEN fault, a wrong password, a tax terminal error, a
				// missing invoice range, an unset clock or the SB error groups.
				case PrinterCommandsEnum.OpenFiscalDocument:
				case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
				case PrinterCommandsEnum.OpenRefundFiscalDocument:
				return new Dictionary<ZITStateEnum, bool>
				{
                    // проверяем, что нет открытых документов
                	{ ZITStateEnum.NonFiscalDocumentIsOpened, true },
                    // проверяем, что не переполнена фискальная память
                    { ZITStateEnum.FiscalMemoryIsFull, true },
					// проверяем что не переполнена КЛЭН  проверяем  на любую из присутствиев КЛЭН
					{ ZITStateEnum.KLENIsFull, true },
					{ ZITStateEnum.NoKLEN, true },
					{ ZITStateEnum.BrokenKLEN, true },
					{ ZITStateEnum.KLENChengedError, true },
					{ ZITStateEnum.KLENError, true },
					// корректный пароль крупно-мелко  
					{ ZITStateEnum.WrongPass, true },
					{ ZITStateEnum.WrongPassword, true },
                    // нет ошибки в налоговом терминале
                    { ZITStateEnum.TaxTerminalError, true },
					// не установлен диапазон для печати Invoice
					{ ZITStateEnum.NoInvoiceRange, true },
					// нет страшных ошибок  
					{ ZITStateEnum.ClockNotSet, true },
                	{ ZITStateEnum.SB0SB1SB2, true },
                    { ZITStateEnum.SB4SB5, true }
                };
				// Adding an item needs an opened fiscal receipt and no started payment. It fails
				// on an overflow of the operation or of the daily, item, operator or period
				// reports, on a prohibited tax group, a KLEN fault or the SB error groups.
				case PrinterCommandsEnum.AddItemToFiscalDocument:
				return new Dictionary<ZITStateEnum, bool>
				{
					// проверка, что открыт фискальный чек
					{ ZITStateEnum.FiscalReceiptIsOpened, false },
                    // проверка, что  операция не переполнена можно тыкать все больше и больше продаж 
                    { ZITStateEnum.OverflowOperation, true },
                    // что оплата финальной суммы не началась
                    { ZITStateEnum.StartedPaymant, true },
                    // проверка что  не переполнена КЛЭН
                    { ZITStateEnum.KLENIsFull, true },
					// проверяем  на любую из присутствиев КЛЭН
					{ ZITStateEnum.NoKLEN, true },
					{ ZITStateEnum.BrokenKLEN, true },
					{ ZITStateEnum.KLENChengedError, true },
					{ ZITStateEnum.KLENError, true },
                    // проверяем, что не переполнен Z-отчет
                    { ZITStateEnum.OverflowDailyReport, true },
                    // проверяем, что не переполнен отчет по товарам
                    { ZITStateEnum.OverflowItemsReport, true },
                    // проверяем, что не переполнен отчет по операторам
                    { ZITStateEnum.OverflowOperatorsReport, true },
                    // проверяем, что не переполнен отчет за период
                    { ZITStateEnum.OverflowPeriodReport, true },
                    // проверяем, что не продается товар запрещенной группы
                    { ZITStateEnum.ProhibitedTaxGroup, true },
                    // проверяем, что нет серьезных ошибок
                    { ZITStateEnum.SB0SB1SB2, true },
                    { ZITStateEnum.SB4SB5, true }
                };
				// Payment, fiscal text, closing and cancelling only check that a fiscal receipt is
				// open and that no SB error group is set.
				case PrinterCommandsEnum.FiscalPayment:
				case PrinterCommandsEnum.WriteFiscalLine:
				case PrinterCommandsEnum.CloseFiscalDocument:
				case PrinterCommandsEnum.CancelFiscalDocument:
				return new Dictionary<ZITStateEnum, bool>
				{
                    { ZITStateEnum.FiscalReceiptIsOpened, false },
                    { ZITStateEnum.SB0SB1SB2, true },
                    { ZITStateEnum.SB4SB5, true }
                };
				// A non-fiscal document cannot be opened while any document is open, while the
				// clock is unset, or while a KLEN or SB fault exists.
				case PrinterCommandsEnum.OpenNonFiscalDocument:
				return new Dictionary<ZITStateEnum, bool>
				{
					{ ZITStateEnum.FiscalReceiptIsOpened, true },
					{ ZITStateEnum.NonFiscalDocumentIsOpened, true },
					{ ZITStateEnum.ClockNotSet, true },
					// проверяем что не переполнена КЛЭН  проверяем  на любую из присутствиев КЛЭН
					{ ZITStateEnum.KLENIsFull, true },
					{ ZITStateEnum.NoKLEN, true },
					{ ZITStateEnum.BrokenKLEN, true },
					{ ZITStateEnum.KLENChengedError, true },
					{ ZITStateEnum.KLENError, true },
					{ ZITStateEnum.SB0SB1SB2, true },
                	{ ZITStateEnum.SB4SB5, true }
                };
				// Closing requires an open non-fiscal document.
				case PrinterCommandsEnum.CloseNonFiscalDocument:
				return new Dictionary<ZITStateEnum, bool>
				{
					{ ZITStateEnum.NonFiscalDocumentIsOpened, false },
                    { ZITStateEnum.SB0SB1SB2, true },
                    { ZITStateEnum.SB4SB5, true }
                };
				// Writing a non-fiscal line requires an open non-fiscal document and no open
				// fiscal receipt.
				case PrinterCommandsEnum.WriteNonFiscalLine:
				return new Dictionary<ZITStateEnum, bool>
				{
					{ ZITStateEnum.FiscalReceiptIsOpened, true },
                    { ZITStateEnum.NonFiscalDocumentIsOpened, false },
                    { ZITStateEnum.SB0SB1SB2, true },
                    { ZITStateEnum.SB4SB5, true }
                };
				// A money transfer is refused while a fiscal receipt is open.
				case PrinterCommandsEnum.MoneyTransfer:
				return new Dictionary<ZITStateEnum, bool>
				{
					{ ZITStateEnum.FiscalReceiptIsOpened, true },
                    { ZITStateEnum.SB0SB1SB2, true },
                    { ZITStateEnum.SB4SB5, true }
                };

				// These empty cases, and any command without a case, fall through to the empty
				// dictionary below, so they get no stop states.
				case PrinterCommandsEnum.SubTotal:
				
				break;
				case PrinterCommandsEnum.PrintFiscalBarcode:
				
				break;
				case PrinterCommandsEnum.PrintFiscalDuplicate:
				
				break;
				case PrinterCommandsEnum.PrintClientInformation:
				
				break;
				case PrinterCommandsEnum.SaleByPLU:
				
				break;
				case PrinterCommandsEnum.DailyReport:
				
				break;
				case PrinterCommandsEnum.DailyReportZ:
				
				break;
				case PrinterCommandsEnum.DailyReportX:
				
				break;
				case PrinterCommandsEnum.SummaryFiscalReportFromDateToDate:
				
				break;
				case PrinterCommandsEnum.SummaryFiscalFromNumToNum:
				
				break;
			}
			return new Dictionary<ZITStateEnum, bool>();
		}

        /// <inheritdoc />
        protected override Dictionary<ZITStateEnum, bool> GetUserInteractionState(PrinterCommandsEnum command)
		{
			// NoPaper is listed for the printing commands; the commands that open fiscal documents
			// also list the two daily report states.
			switch (command)
			{
				case PrinterCommandsEnum.AddItemToFiscalDocument:
				case PrinterCommandsEnum.WriteFiscalLine:
				case PrinterCommandsEnum.CancelFiscalDocument:
                case PrinterCommandsEnum.PrintFiscalBarcode:
                case PrinterCommandsEnum.PrintFiscalDuplicate:
                case PrinterCommandsEnum.PrintClientInformation:
                case PrinterCommandsEnum.DailyReport:
                case PrinterCommandsEnum.SummaryFiscalReportFromDateToDate:
				case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
				case PrinterCommandsEnum.SummaryFiscalFromNumToNum:
				case PrinterCommandsEnum.DetailedFiscalFromNumToNum:	
				case PrinterCommandsEnum.MovePaper:
				case PrinterCommandsEnum.OpenNonFiscalDocument:
				case PrinterCommandsEnum.WriteNonFiscalLine:
				case PrinterCommandsEnum.PrintDiagnostics:
				case PrinterCommandsEnum.PrintSeparationLine:
				return new Dictionary<ZITStateEnum, bool>
				{
					{ ZITStateEnum.NoPaper, true }
				};
				
				// Opening a fiscal document also lists both daily report states, the same pair
				// that DailyReportNeeded checks.
				case PrinterCommandsEnum.OpenFiscalDocument:
				case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
				case PrinterCommandsEnum.OpenRefundFiscalDocument:
				return new Dictionary<ZITStateEnum, bool>
				{
					{ ZITStateEnum.NoPaper, true },
					{ ZITStateEnum.DailyReportResetNeeded, true },
					{ ZITStateEnum.DailyReportNeeded, true }
				};
				
				// Commands in these empty cases, and those that reach default, get an empty
				// dictionary.
				case PrinterCommandsEnum.SubTotal:
				
				break;
				case PrinterCommandsEnum.FiscalPayment:
				
				break;
				case PrinterCommandsEnum.CloseFiscalDocument:
				
				break;
				case PrinterCommandsEnum.GetJournalReport:
				
				break;								
				case PrinterCommandsEnum.SaleByPLU:
				
				break;
				case PrinterCommandsEnum.DailyReportZ:
				
				break;
				case PrinterCommandsEnum.DailyReportX:
				
				break;
				case PrinterCommandsEnum.CloseNonFiscalDocument:
				
				break;
				case PrinterCommandsEnum.MoneyTransfer:
				
				break;
				case PrinterCommandsEnum.MoneyPayIn:
				
				break;
				case PrinterCommandsEnum.MoneyPayOut:				
				break;
				default:
					break;
			}
			return new Dictionary<ZITStateEnum, bool>();
		}

        /// <inheritdoc />
        protected override Dictionary<ZITStateEnum, bool> GetWarnningState(PrinterCommandsEnum command)
		{
			// Warnings use the same true/false pairing. For refunds and opened sales, FiscalMode
			// and TaxRatesAreSet are paired with false.
			switch (command)
			{
				// The refund set equals the sale and invoice set below, plus
				// CommandIsNotSupportedInCurrentFiscalMode.
				case PrinterCommandsEnum.OpenRefundFiscalDocument:
				return new Dictionary<ZITStateEnum, bool>() {
                    // предупреждение, что фискальная память почти заканчивается
                    { ZITStateEnum.FiscalMemoryIsAlmostFull, true },
					{ ZITStateEnum.KLENIsAlmostFull, true },
					{ ZITStateEnum.ClockNotSet, true },
					{ ZITStateEnum.FiscalMode, false}, 
					{ ZITStateEnum.CommandIsNotSupportedInCurrentFiscalMode, true},
					{ ZITStateEnum.TaxRatesAreSet,false },
					{ ZITStateEnum.ModemError, true},
					{ ZITStateEnum.ModemRegistrationError, true},
					{ ZITStateEnum.NapServerCommunicationError, true},
					{ ZITStateEnum.NapServerNoResponse, true},
					{ ZITStateEnum.NapServerSandDataError, true}
				};	
				case PrinterCommandsEnum.OpenFiscalDocument:
				case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
				return new Dictionary<ZITStateEnum, bool>
				{
					// предупреждение, что фискальная память почти заканчивается
                    { ZITStateEnum.FiscalMemoryIsAlmostFull, true },
					{ ZITStateEnum.FiscalMode, false}, 
					{ ZITStateEnum.KLENIsAlmostFull, true },
					{ ZITStateEnum.TaxRatesAreSet, false },
					{ ZITStateEnum.ModemError, true },
					{ ZITStateEnum.ModemRegistrationError, true },
					{ ZITStateEnum.NapServerCommunicationError, true },
					{ ZITStateEnum.NapServerNoResponse, true },
					{ ZITStateEnum.NapServerSandDataError, true },
                	{ ZITStateEnum.ClockNotSet, true }
                };
				// A status query warns of a nearly full KLEN and of the paper nearly running out.
				case PrinterCommandsEnum.GetStatusBytes:
				return new Dictionary<ZITStateEnum, bool>
				{
					{ ZITStateEnum.KLENIsAlmostFull, true },
					{ ZITStateEnum.NearPaperEnd, true }
				};
				// Opening a non-fiscal document only warns about a nearly full KLEN.
				case PrinterCommandsEnum.OpenNonFiscalDocument:
				return new Dictionary<ZITStateEnum, bool>
				{
					{ ZITStateEnum.KLENIsAlmostFull, true }
				};		
			}
			// Any command without a case here gets no warnings.
			return new Dictionary<ZITStateEnum, bool>();
		}
	}
}
