/*
 * Maps a fiscal printer's status onto per-command rules written in DatecsStateEnum and
 * DatecsErrorEnum. The base class builds the status either from a raw response or from a packed
 * ulong state. Two read-only properties look through the States collection to tell whether a
 * receipt or non-fiscal document is open and whether a syntax error state is present. Three
 * overrides each take a PrinterCommandsEnum value and return a dictionary pairing states with bool
 * values: one for stop conditions, one for conditions needing the user, and one for warnings. Any
 * command a switch does not list falls through to an empty dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using PrinterService.Enums;

namespace PrinterService.Models
{
    public class DatecsFiscalStatusObject : BaseStatusObject<DatecsStateEnum, DatecsErrorEnum>
    {
        /// <summary>
        /// Passes the raw response bytes straight to the base constructor; nothing is parsed here.
        /// </summary>
        public DatecsFiscalStatusObject(byte[] response)
            : base(response)
        { }

        /// <summary>
        /// Takes a status already packed into a 64-bit value and leaves it to the base constructor.
        /// </summary>
        public DatecsFiscalStatusObject(ulong state)
            : base(state)
        { }

        public override bool HasOpennedDocument
        {
            get
            {
                // The result is worked out on the first read and kept in the inherited nullable
                // field, so later reads skip the scan of States; a null field means it has not
                // been computed yet.
                if (!hasOpennedDocument.HasValue)
                {
                    // True when FiscalReceiptIsOpened or NonFiscalDocumentIsOpened appears among
                    // the states; an empty States gives false.
                    hasOpennedDocument =
                        States.Any(
                            s =>
                                s == DatecsStateEnum.FiscalReceiptIsOpened ||
                                s == DatecsStateEnum.NonFiscalDocumentIsOpened);
                }
                return hasOpennedDocument.Value;
            }
        }

        /// <summary>
        /// Unlike HasOpennedDocument this is not cached, so each read searches States again.
        /// </summary>
        public override bool HasSyntaxError => States.Contains(DatecsStateEnum.SyntaxError);

        /// <summary>
        /// Each call builds a new dictionary, so a caller that changes the result does not alter
        /// what the next call returns. Commands that share a rule set are stacked as case labels.
        /// </summary>
        protected override Dictionary<DatecsStateEnum, bool> GetStopStateByCommand(PrinterCommandsEnum command)
        {
            switch (command)
            {
                // The three report commands carry a single entry: FiscalMode paired with false.
                case PrinterCommandsEnum.GetJournalReport:
                case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
                case PrinterCommandsEnum.DetailedFiscalFromNumToNum:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalMode] = false
                    };
                // All three document-opening commands share this set: six states paired with true
                // and FiscalMemoryIsFormated paired with false.
                case PrinterCommandsEnum.OpenFiscalDocument:
                case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
                case PrinterCommandsEnum.OpenRefundFiscalDocument:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.NonFiscalDocumentIsOpened] = true,
                        [DatecsStateEnum.FiscalMemoryIsFull] = true,
                        [DatecsStateEnum.ErrorWrittingInFiscalMemory] = true,
                        [DatecsStateEnum.FiscalMemoryIsFormated] = false,
                        [DatecsStateEnum.KLENIsFull] = true,
                        [DatecsStateEnum.TaxTerminalNotResponding] = true,
                        [DatecsStateEnum.CommandIsNotSupportedInCurrentFiscalMode] = true,
                    };
                // FiscalReceiptIsOpened is paired with false here, the opposite of its pairing for
                // OpenNonFiscalDocument below; KLENIsFull and OverFlowedSums are paired with true.
                case PrinterCommandsEnum.AddItemToFiscalDocument:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalReceiptIsOpened] = false,
                        [DatecsStateEnum.KLENIsFull] = true,
                        [DatecsStateEnum.OverFlowedSums] = true
                    };
                // The same set as AddItemToFiscalDocument, minus the KLENIsFull entry.
                case PrinterCommandsEnum.FiscalPayment:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalReceiptIsOpened] = false,
                        [DatecsStateEnum.OverFlowedSums] = true
                    };
                case PrinterCommandsEnum.WriteFiscalLine:
                case PrinterCommandsEnum.CloseFiscalDocument:
                case PrinterCommandsEnum.CancelFiscalDocument:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalReceiptIsOpened] = false
                    };
                // Both open-document states are paired with true for these two commands.
                case PrinterCommandsEnum.OpenNonFiscalDocument:
                case PrinterCommandsEnum.PrintSeparationLine:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalReceiptIsOpened] = true,
                        [DatecsStateEnum.NonFiscalDocumentIsOpened] = true
                    };
                // MoneyTransfer and PrintFiscalDuplicate return equal sets from separate cases.
                // DatecsXFiscalStatusObject keeps SB0SB1SB2 out of its MoneyTransfer set and has
                // no PrintFiscalDuplicate case.
                case PrinterCommandsEnum.MoneyTransfer:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalReceiptIsOpened] = true,
                        [DatecsStateEnum.SB0SB1SB2] = true
                    };
                case PrinterCommandsEnum.PrintFiscalDuplicate:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalReceiptIsOpened] = true,
                        [DatecsStateEnum.SB0SB1SB2] = true
                    };
            }
            // Commands not matched above, such as SubTotal, get an empty dictionary.
            return new Dictionary<DatecsStateEnum, bool>();
        }

        /// <summary>
        /// Every listed command gets the same one-entry set, NoPaper paired with true; the list
        /// spans receipt, printing and report commands.
        /// </summary>
        protected override Dictionary<DatecsStateEnum, bool> GetUserInteractionState(PrinterCommandsEnum command)
        {
            switch (command)
            {
                case PrinterCommandsEnum.OpenFiscalDocument:
                case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
                case PrinterCommandsEnum.OpenRefundFiscalDocument:
                case PrinterCommandsEnum.SubTotal:
                case PrinterCommandsEnum.AddItemToFiscalDocument:
                case PrinterCommandsEnum.FiscalPayment:
                case PrinterCommandsEnum.WriteFiscalLine:
                case PrinterCommandsEnum.CloseFiscalDocument:
                case PrinterCommandsEnum.CancelFiscalDocument:
                case PrinterCommandsEnum.PrintFiscalBarcode:
                case PrinterCommandsEnum.PrintFiscalDuplicate:
                case PrinterCommandsEnum.PrintClientInformation:
                case PrinterCommandsEnum.GetJournalReport:
                case PrinterCommandsEnum.SaleByPLU:
                case PrinterCommandsEnum.DailyReport:
                case PrinterCommandsEnum.DailyReportZ:
                case PrinterCommandsEnum.DailyReportX:
                case PrinterCommandsEnum.SummaryFiscalReportFromDateToDate:
                case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
                case PrinterCommandsEnum.SummaryFiscalFromNumToNum:
                case PrinterCommandsEnum.DetailedFiscalFromNumToNum:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.NoPaper] = true
                    };
            }
            // Commands missing from the list, such as MoneyTransfer or OpenNonFiscalDocument, end
            // up here with no entries.
            return new Dictionary<DatecsStateEnum, bool>();
        }

        /// <summary>
        /// Only two commands have entries; every other command returns an empty dictionary.
        /// </summary>
        protected override Dictionary<DatecsStateEnum, bool> GetWarnningState(PrinterCommandsEnum command)
        {
            switch (command)
            {
                case PrinterCommandsEnum.OpenFiscalDocument:
                    // Eight entries, four paired with true and four with false.
                    // OpenFiscalInvoiceDocument and OpenRefundFiscalDocument are not listed, so
                    // they get no warning entries even though they share stop rules with this
                    // command.
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.ConnectedClientDisplay] = true,
                        [DatecsStateEnum.EIKIsSet] = false,
                        [DatecsStateEnum.FiscalMemoryIsAlmostFull] = true,
                        [DatecsStateEnum.FiscalMode] = false,
                        [DatecsStateEnum.FiscalNumberIsSet] = false,
                        [DatecsStateEnum.KLENIsAlmostFull] = true,
                        [DatecsStateEnum.TaxRatesAreSet] = false,
                        [DatecsStateEnum.UnsentDocumentsOverAlertTime] = true,
                    };
                case PrinterCommandsEnum.OpenNonFiscalDocument:
                    // A three-entry subset of the OpenFiscalDocument set, with the same pairings.
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.ConnectedClientDisplay] = true,
                        [DatecsStateEnum.EIKIsSet] = false,
                        [DatecsStateEnum.KLENIsAlmostFull] = true,
                    };
            }
            return new Dictionary<DatecsStateEnum, bool>();
        }
    }
}
