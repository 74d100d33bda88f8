/*
 * Status model for Daisy fiscal printers: it splits the status word into DaisyStateEnum flags,
 * extracts an error code from the same word, and defines which flags stop a command, warn about it
 * or need the operator. The base class runs these tables through ChackState, where a true entry
 * trips when its flag is set and a false entry trips when its flag is missing. Each table method
 * builds a new dictionary on every call. Commands without a case fall to an empty table, which
 * means there is nothing to report.
 */
using Common.Helpers;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinterService.Models
{
	public class DaisyFiscalStatusObject : BaseStatusObject<DaisyStateEnum, DaisyErrorEnum>
	{
		bool? dailyReportNeeded;

		public DaisyFiscalStatusObject(byte[] response) : base(response) { }

		/// <summary>
		/// The error code is bits 24–30 of the status word. For state 0x85000000, masking and
		/// shifting gives 0x85, and dropping the top bit leaves 5. Only this constructor assigns
		/// Error.
		/// </summary>
		public DaisyFiscalStatusObject(ulong state) : base(state) => Error = (long)((state & 0xFF000000) >> 24) & 0b01111111;

		/// <summary>
		/// True when any of the three document-open flags is set; the answer is cached in the base
		/// field on first read.
		/// </summary>
		public override bool HasOpennedDocument
						=> (bool)(hasOpennedDocument ??
									(hasOpennedDocument = States.Any(
										s => s == DaisyStateEnum.OpenedReceipt ||
											 s == DaisyStateEnum.NonFiscalDocumentIsOpened ||
											 s == DaisyStateEnum.FiscalReceiptIsOpened)));

		/// <summary>
		/// Either daily-report flag counts, and the result is cached like HasOpennedDocument.
		/// </summary>
		public override bool DailyReportNeeded
					=> (bool)(dailyReportNeeded ?? (dailyReportNeeded =
								States.Any(s => s == DaisyStateEnum.DailyReportNeeded ||
												s == DaisyStateEnum.DailyReportResetNeeded)));

		/// <summary>
		/// Evaluated on every read, unlike the two cached properties above.
		/// </summary>
		public override bool HasSyntaxError => States.Contains(DaisyStateEnum.SyntaxError);

		/// <summary>
		/// Conditions that prevent a command; CanExecuteCommand returns false and lists them when
		/// any entry trips.
		/// </summary>
		protected override Dictionary<DaisyStateEnum, bool> GetStopStateByCommand(PrinterCommandsEnum command)
		{
			switch (command)
			{
				// Reports need the printer in fiscal mode, so the only rule is that FiscalMode
				// must be present.
				case PrinterCommandsEnum.GetJournalReport:
				case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
				case PrinterCommandsEnum.DetailedFiscalFromNumToNum:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.FiscalMode, false }
					};
				// Opening any receipt is refused while a non-fiscal document is open, on memory or
				// journal faults, on password or clock problems, with no paper, and in the SB
				// status groups.
				case PrinterCommandsEnum.OpenFiscalDocument:
				case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
				case PrinterCommandsEnum.OpenRefundFiscalDocument:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.NonFiscalDocumentIsOpened, true },
						{ DaisyStateEnum.FiscalMemoryIsFull, true },
						{ DaisyStateEnum.KLENIsFull, true },
						{ DaisyStateEnum.NoKLEN, true },
						{ DaisyStateEnum.BrokenKLEN, true },
						{ DaisyStateEnum.KLENChengedError, true },
						{ DaisyStateEnum.KLENError, true },
						{ DaisyStateEnum.WrongPass, true },
						{ DaisyStateEnum.WrongPassword, true },
						{ DaisyStateEnum.TaxTerminalError, true },
						{ DaisyStateEnum.NoInvoiceRange, true },
						{ DaisyStateEnum.ClockNotSet, true },
						{ DaisyStateEnum.SB0SB1SB2, true },
						{ DaisyStateEnum.SB4SB5, true },
						{ DaisyStateEnum.NoPaper, true }
					};
				// Items need an already opened fiscal receipt and are refused once payment has
				// started or a report counter overflows.
				case PrinterCommandsEnum.AddItemToFiscalDocument:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.FiscalReceiptIsOpened, false },
						{ DaisyStateEnum.OverflowOperation, true },
						{ DaisyStateEnum.StartedPaymant, true },
						{ DaisyStateEnum.KLENIsFull, true },
						{ DaisyStateEnum.NoKLEN, true },
						{ DaisyStateEnum.BrokenKLEN, true },
						{ DaisyStateEnum.KLENChengedError, true },
						{ DaisyStateEnum.KLENError, true },
						{ DaisyStateEnum.OverflowDailyReport, true },
						{ DaisyStateEnum.OverflowItemsReport, true },
						{ DaisyStateEnum.OverflowOperatorsReport, true },
						{ DaisyStateEnum.OverflowPeriodReport, true },
						{ DaisyStateEnum.ProhibitedTaxGroup, true },
						{ DaisyStateEnum.SB0SB1SB2, true },
						{ DaisyStateEnum.SB4SB5, true },
					};
				// These require an open fiscal receipt and otherwise check only the SB groups.
				case PrinterCommandsEnum.FiscalPayment:
				case PrinterCommandsEnum.WriteFiscalLine:
				case PrinterCommandsEnum.CloseFiscalDocument:
				case PrinterCommandsEnum.CancelFiscalDocument:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.FiscalReceiptIsOpened, false },
						{ DaisyStateEnum.SB0SB1SB2, true },
						{ DaisyStateEnum.SB4SB5, true }
					};
				// A non-fiscal document cannot start while either document type is already open.
				case PrinterCommandsEnum.OpenNonFiscalDocument:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.FiscalReceiptIsOpened, true },
						{ DaisyStateEnum.NonFiscalDocumentIsOpened, true },
						{ DaisyStateEnum.ClockNotSet, true },
						{ DaisyStateEnum.KLENIsFull, true },
						{ DaisyStateEnum.NoKLEN, true },
						{ DaisyStateEnum.BrokenKLEN, true },
						{ DaisyStateEnum.KLENChengedError, true },
						{ DaisyStateEnum.KLENError, true },
						{ DaisyStateEnum.SB0SB1SB2, true },
						{ DaisyStateEnum.SB4SB5, true }
					};
				// Closing needs an open non-fiscal document.
				case PrinterCommandsEnum.CloseNonFiscalDocument:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.NonFiscalDocumentIsOpened, false },
						{ DaisyStateEnum.SB0SB1SB2, true },
						{ DaisyStateEnum.SB4SB5, true }
					};
				// Writing needs an open non-fiscal document and no open fiscal receipt.
				case PrinterCommandsEnum.WriteNonFiscalLine:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.FiscalReceiptIsOpened, true },
						{ DaisyStateEnum.NonFiscalDocumentIsOpened, false },
						{ DaisyStateEnum.SB0SB1SB2, true },
						{ DaisyStateEnum.SB4SB5, true }
					};
				// Money transfers are refused while a fiscal receipt is open.
				case PrinterCommandsEnum.MoneyTransfer:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.FiscalReceiptIsOpened, true },
						{ DaisyStateEnum.SB0SB1SB2, true },
						{ DaisyStateEnum.SB4SB5, true }
					};

				// The listed commands share the default branch and have no stop conditions.
				case PrinterCommandsEnum.SubTotal:
				case PrinterCommandsEnum.PrintFiscalBarcode:
				case PrinterCommandsEnum.PrintFiscalDuplicate:
				case PrinterCommandsEnum.PrintClientInformation:
				case PrinterCommandsEnum.SaleByPLU:
				case PrinterCommandsEnum.DailyReport:
				case PrinterCommandsEnum.DailyReportZ:
				case PrinterCommandsEnum.DailyReportX:
				case PrinterCommandsEnum.SummaryFiscalReportFromDateToDate:
				case PrinterCommandsEnum.SummaryFiscalFromNumToNum:
				default:
					return new Dictionary<DaisyStateEnum, bool>();
			}
		}

		/// <summary>
		/// States that need the operator before the command runs; NeedUserInteraction returns true
		/// when any listed flag is set.
		/// </summary>
		protected override Dictionary<DaisyStateEnum, bool> GetUserInteractionState(PrinterCommandsEnum command)
		{
			switch (command)
			{
				// Printing commands ask the operator only to load paper.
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
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.NoPaper, true }
					};
				// Opening a receipt also asks for a pending daily report, in addition to paper.
				case PrinterCommandsEnum.OpenFiscalDocument:
				case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
				case PrinterCommandsEnum.OpenRefundFiscalDocument:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.NoPaper, true },
						{ DaisyStateEnum.DailyReportResetNeeded, true },
						{ DaisyStateEnum.DailyReportNeeded, true }
					};

				// No interaction is needed for these commands or for any unlisted command.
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
				default:
					return new Dictionary<DaisyStateEnum, bool>();
			}
		}

		/// <summary>
		/// Conditions worth reporting without blocking; HasWarnings returns true together with
		/// their messages. Some DaisyStateEnum members used here are marked obsolete, so the
		/// obsolete-member warning is suppressed around the switch.
		/// </summary>
		protected override Dictionary<DaisyStateEnum, bool> GetWarnningState(PrinterCommandsEnum command)
		{
#pragma warning disable CS0618 // Type or member is obsolete
			switch (command)
			{
				// Refunds warn on the same conditions as the other receipt types, plus
				// CommandIsNotSupportedInCurrentFiscalMode; FiscalMode and TaxRatesAreSet warn
				// when they are absent.
				case PrinterCommandsEnum.OpenRefundFiscalDocument:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.FiscalMemoryIsAlmostFull, true },
						{ DaisyStateEnum.KLENIsAlmostFull, true },
						{ DaisyStateEnum.ClockNotSet, true },
						{ DaisyStateEnum.FiscalMode, false },
						{ DaisyStateEnum.CommandIsNotSupportedInCurrentFiscalMode, true },
						{ DaisyStateEnum.TaxRatesAreSet, false },
						{ DaisyStateEnum.ModemError, true },
						{ DaisyStateEnum.ModemRegistrationError, true },
						{ DaisyStateEnum.NapServerCommunicationError, true },
						{ DaisyStateEnum.NapServerNoResponse, true },
						{ DaisyStateEnum.NapServerSandDataError, true }
					};
				// Because FiscalMode and TaxRatesAreSet are false entries, these warn when the
				// printer is not in fiscal mode or tax rates are not set.
				case PrinterCommandsEnum.OpenFiscalDocument:
				case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.FiscalMemoryIsAlmostFull, true },
						{ DaisyStateEnum.FiscalMode, false },
						{ DaisyStateEnum.KLENIsAlmostFull, true },
						{ DaisyStateEnum.TaxRatesAreSet, false },
						{ DaisyStateEnum.ModemError, true },
						{ DaisyStateEnum.ModemRegistrationError, true },
						{ DaisyStateEnum.NapServerCommunicationError, true },
						{ DaisyStateEnum.NapServerNoResponse, true },
						{ DaisyStateEnum.NapServerSandDataError, true },
						{ DaisyStateEnum.ClockNotSet, true }
					};
				// A plain status query warns when the journal is nearly full or paper is running
				// low.
				case PrinterCommandsEnum.GetStatusBytes:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.KLENIsAlmostFull, true },
						{ DaisyStateEnum.NearPaperEnd, true }
					};
				case PrinterCommandsEnum.OpenNonFiscalDocument:
					return new Dictionary<DaisyStateEnum, bool>
					{
						{ DaisyStateEnum.KLENIsAlmostFull, true }
					};

				// Every other command has no warnings.
				default:
					return new Dictionary<DaisyStateEnum, bool>();
			}
#pragma warning restore CS0618 // Type or member is obsolete
		}
	}
}
