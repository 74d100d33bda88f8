/*
 * Turns a status reply from an Electronica-type fiscal device into flags and per-command state
 * tables. The constructors pass the raw bytes or the packed status word to the base class, and the
 * ulong form also pulls out an error code. Three overrides take a printer command and list the
 * states that stop it, the states that need the operator to act and the states that only warn.
 * Each returns a newly built dictionary, so a caller can change one without affecting later calls.
 * The open-document and daily-report flags read States once and keep the answer.
 */
using System.Collections.Generic;
using System.Linq;
using PrinterService.Enums;

namespace PrinterService.Models
{
    /// <summary>
    /// Both generic arguments are ElectronicaStateEnum, so the error side of the base type uses the
    /// same enum as the states.
    /// </summary>
    public class ElectronicaFiscalStatusObject : BaseStatusObject<ElectronicaStateEnum, ElectronicaStateEnum>
    {
        /// <summary>
        /// Only the base constructor runs here, so this class sets no Error for byte replies.
        /// </summary>
        public ElectronicaFiscalStatusObject(byte[] response)
            : base(response)
        {
        }

        public ElectronicaFiscalStatusObject(ulong state)
            : base(state)
        {
            // Takes bits 24 to 30 of the status word. The mask keeps the top byte of the low 32
            // bits, the shift moves it down, and 0x7f drops that byte's high bit. Shift binds
            // tighter than &, so the 0x7f mask applies after the shift. For state 0x85000000 the
            // masked value is 0x85000000, shifted it is 0x85, and the result is 0x05.
            Error = ((long)state & 0xff000000) >> 24 & 0x7f;
        }

        /// <summary>
        /// True when any state is OpenedReceipt, NonFiscalDocumentIsOpened or
        /// FiscalReceiptIsOpened. The first read stores the result in the inherited
        /// hasOpennedDocument field, so later reads return that value even if States has changed.
        /// </summary>
        public override bool HasOpennedDocument
            => (hasOpennedDocument ?? (hasOpennedDocument = States.Any(s => s == ElectronicaStateEnum.OpenedReceipt || s == ElectronicaStateEnum.NonFiscalDocumentIsOpened
                                                                             || s == ElectronicaStateEnum.FiscalReceiptIsOpened))).Value;

        /// <summary>
        /// Cache for DailyReportNeeded; it stays null until the property is first read.
        /// </summary>
        private bool? dailyReportNeeded ;
        /// <summary>
        /// True when either DailyReportNeeded or DailyReportResetNeeded is present, and cached the
        /// same way as HasOpennedDocument.
        /// </summary>
        public override bool DailyReportNeeded =>
            (dailyReportNeeded ?? (dailyReportNeeded = States.Any(s => s == ElectronicaStateEnum.DailyReportNeeded || s == ElectronicaStateEnum.DailyReportResetNeeded))).Value;
        /// <summary>
        /// Not cached: each read searches States again.
        /// </summary>
        public override bool HasSyntaxError => States.Contains(ElectronicaStateEnum.SyntaxError);

        /// <summary>
        /// Returns the states that stop the given command, each paired with a bool. The bool is not
        /// always true. FiscalMode and FiscalReceiptIsOpened are paired with false in some tables,
        /// while FiscalReceiptIsOpened is paired with true for the non-fiscal and money-transfer
        /// commands.
        /// </summary>
        protected override Dictionary<ElectronicaStateEnum, bool> GetStopStateByCommand(PrinterCommandsEnum command)
        {
            switch (command)
            {
                // The journal and detailed fiscal reports list only FiscalMode, paired with false.
                case PrinterCommandsEnum.GetJournalReport:
                case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
                case PrinterCommandsEnum.DetailedFiscalFromNumToNum:
                {
                    return new Dictionary<ElectronicaStateEnum, bool> {{ElectronicaStateEnum.FiscalMode, false}};
                }
                // Opening any fiscal document, including invoice and refund, uses one table. It
                // lists an open non-fiscal document, full fiscal memory, the KLEN faults, both
                // password states, tax terminal, invoice range and clock states, plus the two
                // grouped status-bit entries.
                case PrinterCommandsEnum.OpenFiscalDocument:
                case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
                case PrinterCommandsEnum.OpenRefundFiscalDocument:
                {
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.NonFiscalDocumentIsOpened, true},
                        {ElectronicaStateEnum.FiscalMemoryIsFull, true},
                        {ElectronicaStateEnum.KLENIsFull, true},
                        {ElectronicaStateEnum.NoKLEN, true},
                        {ElectronicaStateEnum.BrokenKLEN, true},
                        {ElectronicaStateEnum.KLENChengedError, true},
                        {ElectronicaStateEnum.KLENError, true},
                        {ElectronicaStateEnum.WrongPass, true},
                        {ElectronicaStateEnum.WrongPassword, true},
                        {ElectronicaStateEnum.TaxTerminalError, true},
                        {ElectronicaStateEnum.NoInvoiceRange, true},
                        {ElectronicaStateEnum.ClockNotSet, true},
                        {ElectronicaStateEnum.SB0SB1SB2, true},
                        {ElectronicaStateEnum.SB4SB5, true},
                    };
                }
                // Adding an item pairs FiscalReceiptIsOpened with false. Overflow,
                // payment-started, KLEN and tax-group states are all paired with true.
                case PrinterCommandsEnum.AddItemToFiscalDocument:
                {
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.FiscalReceiptIsOpened, false},
                        {ElectronicaStateEnum.OverflowOperation, true},
                        {ElectronicaStateEnum.StartedPaymant, true},
                        {ElectronicaStateEnum.KLENIsFull, true},
                        {ElectronicaStateEnum.NoKLEN, true},
                        {ElectronicaStateEnum.BrokenKLEN, true},
                        {ElectronicaStateEnum.KLENChengedError, true},
                        {ElectronicaStateEnum.KLENError, true},
                        {ElectronicaStateEnum.OverflowDailyReport, true},
                        {ElectronicaStateEnum.OverflowItemsReport, true},
                        {ElectronicaStateEnum.OverflowOperatorsReport, true},
                        {ElectronicaStateEnum.OverflowPeriodReport, true},
                        {ElectronicaStateEnum.ProhibitedTaxGroup, true},
                        {ElectronicaStateEnum.SB0SB1SB2, true},
                        {ElectronicaStateEnum.SB4SB5, true},
                    };
                }
                // SaleByPLU leaves the switch and gets the empty dictionary at the end, so no
                // state stops it.
                case PrinterCommandsEnum.SaleByPLU:
                break;
                // Payment, fiscal text, closing and cancelling share one table:
                // FiscalReceiptIsOpened paired with false, plus the two grouped status-bit
                // entries.
                case PrinterCommandsEnum.FiscalPayment:
                case PrinterCommandsEnum.WriteFiscalLine:
                case PrinterCommandsEnum.CloseFiscalDocument:
                case PrinterCommandsEnum.CancelFiscalDocument:
                {
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.FiscalReceiptIsOpened, false},
                        {ElectronicaStateEnum.SB0SB1SB2, true},
                        {ElectronicaStateEnum.SB4SB5, true},
                    };
                }
                // Opening a non-fiscal document pairs both open-document states with true, along
                // with clock and KLEN states.
                case PrinterCommandsEnum.OpenNonFiscalDocument:
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.FiscalReceiptIsOpened, true},
                        {ElectronicaStateEnum.NonFiscalDocumentIsOpened, true},
                        {ElectronicaStateEnum.ClockNotSet, true},
                        {ElectronicaStateEnum.KLENIsFull, true},
                        {ElectronicaStateEnum.NoKLEN, true},
                        {ElectronicaStateEnum.BrokenKLEN, true},
                        {ElectronicaStateEnum.KLENChengedError, true},
                        {ElectronicaStateEnum.KLENError, true},
                        {ElectronicaStateEnum.SB0SB1SB2, true},
                        {ElectronicaStateEnum.SB4SB5, true},
                    };
                // Closing pairs NonFiscalDocumentIsOpened with false, the reverse of the entry
                // used when opening.
                case PrinterCommandsEnum.CloseNonFiscalDocument:
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.NonFiscalDocumentIsOpened, false},
                        {ElectronicaStateEnum.SB0SB1SB2, true},
                        {ElectronicaStateEnum.SB4SB5, true},
                    };
                // Writing a non-fiscal line pairs FiscalReceiptIsOpened with true and
                // NonFiscalDocumentIsOpened with false.
                case PrinterCommandsEnum.WriteNonFiscalLine:
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.FiscalReceiptIsOpened, true},
                        {ElectronicaStateEnum.NonFiscalDocumentIsOpened, false},
                        {ElectronicaStateEnum.SB0SB1SB2, true},
                        {ElectronicaStateEnum.SB4SB5, true},
                    };
                case PrinterCommandsEnum.MoneyTransfer:
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.FiscalReceiptIsOpened, true},
                        {ElectronicaStateEnum.SB0SB1SB2, true},
                        {ElectronicaStateEnum.SB4SB5, true},
                    };
                // These commands are named on purpose but get the same empty result as commands
                // with no case at all.
                case PrinterCommandsEnum.SubTotal:
                case PrinterCommandsEnum.PrintFiscalBarcode:
                case PrinterCommandsEnum.PrintFiscalDuplicate:
                case PrinterCommandsEnum.PrintClientInformation:
                case PrinterCommandsEnum.DailyReport:
                case PrinterCommandsEnum.DailyReportZ:
                case PrinterCommandsEnum.DailyReportX:
                case PrinterCommandsEnum.SummaryFiscalReportFromDateToDate:
                case PrinterCommandsEnum.SummaryFiscalFromNumToNum:
                    break;
            }

            // Reached by every break and by any command the switch does not list, for example
            // MovePaper.
            return new Dictionary<ElectronicaStateEnum, bool>();
        }

        /// <summary>
        /// Returns the states that need the operator to act before the command runs. Printing
        /// commands list only NoPaper. The three fiscal-document openings also list both
        /// daily-report states, the same pair that DailyReportNeeded checks.
        /// </summary>
        protected override Dictionary<ElectronicaStateEnum, bool> GetUserInteractionState(PrinterCommandsEnum command)
        {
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
                {
                    return new Dictionary<ElectronicaStateEnum, bool> { { ElectronicaStateEnum.NoPaper, true } };
                }
                case PrinterCommandsEnum.OpenFiscalDocument:
                case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
                case PrinterCommandsEnum.OpenRefundFiscalDocument:
                {
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.NoPaper, true},
                        {ElectronicaStateEnum.DailyReportResetNeeded, true},
                        {ElectronicaStateEnum.DailyReportNeeded, true}
                    };
                }
                // This explicit group returns the same empty dictionary as default, so listing a
                // command here has the same effect as leaving it out.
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
                {
                    return new Dictionary<ElectronicaStateEnum, bool>();
                }
                default:
                    return new Dictionary<ElectronicaStateEnum, bool>();
            }
        }

        /// <summary>
        /// Returns the states that call for a warning before the command. Only four command groups
        /// have entries; every other command, AddItemToFiscalDocument included, gets an empty
        /// dictionary.
        /// </summary>
        protected override Dictionary<ElectronicaStateEnum, bool> GetWarnningState(PrinterCommandsEnum command)
        {
            switch (command)
            {
                // The refund table holds the same entries as the other fiscal openings plus
                // CommandIsNotSupportedInCurrentFiscalMode. FiscalMode and TaxRatesAreSet are
                // paired with false.
                case PrinterCommandsEnum.OpenRefundFiscalDocument:
                {
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.FiscalMemoryIsAlmostFull, true},
                        {ElectronicaStateEnum.KLENIsAlmostFull, true},
                        {ElectronicaStateEnum.ClockNotSet, true},
                        {ElectronicaStateEnum.FiscalMode, false},
                        {ElectronicaStateEnum.CommandIsNotSupportedInCurrentFiscalMode, true},
                        {ElectronicaStateEnum.TaxRatesAreSet, false},
                        {ElectronicaStateEnum.ModemError, true},
                        {ElectronicaStateEnum.ModemRegistrationError, true},
                        {ElectronicaStateEnum.NapServerCommunicationError, true},
                        {ElectronicaStateEnum.NapServerNoResponse, true},
                        {ElectronicaStateEnum.NapServerSandDataError, true},
                    };
                }
                case PrinterCommandsEnum.OpenFiscalDocument:
                case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
                {
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.FiscalMemoryIsAlmostFull, true},
                        {ElectronicaStateEnum.FiscalMode, false},
                        {ElectronicaStateEnum.KLENIsAlmostFull, true},
                        {ElectronicaStateEnum.TaxRatesAreSet, false},
                        {ElectronicaStateEnum.ModemError, true},
                        {ElectronicaStateEnum.ModemRegistrationError, true},
                        {ElectronicaStateEnum.NapServerCommunicationError, true},
                        {ElectronicaStateEnum.NapServerNoResponse, true},
                        {ElectronicaStateEnum.NapServerSandDataError, true},
                        {ElectronicaStateEnum.ClockNotSet, true},
                    };
                }
                // A status query lists only KLENIsAlmostFull and NearPaperEnd.
                case PrinterCommandsEnum.GetStatusBytes:
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.KLENIsAlmostFull, true},
                        {ElectronicaStateEnum.NearPaperEnd, true}
                    };
                case PrinterCommandsEnum.OpenNonFiscalDocument:
                    return new Dictionary<ElectronicaStateEnum, bool>
                    {
                        {ElectronicaStateEnum.KLENIsAlmostFull, true},
                    };
            }

            return new Dictionary<ElectronicaStateEnum, bool>();
        }
    }
}
