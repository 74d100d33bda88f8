/*
 * Handles status the same way as DatecsFiscalStatusObject, but errors are typed as
 * DatecsXErrorEnum and a second constructor takes an error value alongside the packed state. The
 * open-document and syntax-error checks read the States collection in the same way. The three
 * per-command methods return dictionaries of state/bool pairs, with empty dictionaries for
 * unlisted commands. The stop rules differ in two places: MoneyTransfer carries only
 * FiscalReceiptIsOpened, and PrintFiscalDuplicate has no case, so it gets an empty set.
 */
using System.Collections.Generic;
using System.Linq;
using PrinterService.Enums;

namespace PrinterService.Models
{
    public class DatecsXFiscalStatusObject : BaseStatusObject<DatecsStateEnum, DatecsXErrorEnum>
    {
        /// <summary>
        /// Only the response goes to the base constructor; this constructor does not set Error
        /// itself.
        /// </summary>
        public DatecsXFiscalStatusObject(byte[] response)
            : base(response)
        { }

        /// <summary>
        /// Unlike the byte-array path, the error code arrives separately. It is written to the
        /// inherited Error property after the base constructor has run, so it replaces any value
        /// the base set.
        /// </summary>
        public DatecsXFiscalStatusObject(ulong state, long error)
            : base(state)
        {
            Error = error;
        }

        public override bool HasOpennedDocument
        {
            get
            {
                // Computed on the first read and cached in the inherited nullable field; later
                // reads return the stored value without scanning States.
                if (!hasOpennedDocument.HasValue)
                {
                    // True when FiscalReceiptIsOpened or NonFiscalDocumentIsOpened is among the
                    // states, and false for an empty set.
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
        /// Not cached; each read searches States again.
        /// </summary>
        public override bool HasSyntaxError => States.Contains(DatecsStateEnum.SyntaxError);

        /// <summary>
        /// Returns a new dictionary on each call, so changes a caller makes to the result do not
        /// carry over to the next call.
        /// </summary>
        protected override Dictionary<DatecsStateEnum, bool> GetStopStateByCommand(PrinterCommandsEnum command)
        {
            switch (command)
            {
                // The three report commands share a single entry: FiscalMode paired with false.
                case PrinterCommandsEnum.GetJournalReport:
                case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
                case PrinterCommandsEnum.DetailedFiscalFromNumToNum:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalMode] = false
                    };
                // The document-opening commands share seven entries: six paired with true and
                // FiscalMemoryIsFormated paired with false.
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
                // FiscalReceiptIsOpened is paired with false here, while KLENIsFull and
                // OverFlowedSums are paired with true.
                case PrinterCommandsEnum.AddItemToFiscalDocument:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalReceiptIsOpened] = false,
                        [DatecsStateEnum.KLENIsFull] = true,
                        [DatecsStateEnum.OverFlowedSums] = true
                    };
                // The same as AddItemToFiscalDocument without the KLENIsFull entry.
                case PrinterCommandsEnum.FiscalPayment:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalReceiptIsOpened] = false,
                        [DatecsStateEnum.OverFlowedSums] = true
                    };
                // These three commands share one entry, FiscalReceiptIsOpened paired with false.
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
                // Only FiscalReceiptIsOpened is listed here; the plain fiscal class adds SB0SB1SB2
                // for the same command.
                case PrinterCommandsEnum.MoneyTransfer:
                    return new Dictionary<DatecsStateEnum, bool>
                    {
                        [DatecsStateEnum.FiscalReceiptIsOpened] = true,
                    };
            }
            // PrintFiscalDuplicate lands here along with every other unlisted command and gets no
            // stop entries.
            return new Dictionary<DatecsStateEnum, bool>();
        }

        /// <summary>
        /// The command list and the single NoPaper entry match DatecsFiscalStatusObject exactly.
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
            // Unlisted commands, such as MoneyTransfer or OpenNonFiscalDocument, get an empty
            // dictionary.
            return new Dictionary<DatecsStateEnum, bool>();
        }

        /// <summary>
        /// Only OpenFiscalDocument and OpenNonFiscalDocument have warning entries.
        /// </summary>
        protected override Dictionary<DatecsStateEnum, bool> GetWarnningState(PrinterCommandsEnum command)
        {
            switch (command)
            {
                case PrinterCommandsEnum.OpenFiscalDocument:
                    // Eight entries, four paired with true and four with false; the invoice and
                    // refund opening commands are not listed and get none.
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
                    // A three-entry subset of the OpenFiscalDocument warning set.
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
