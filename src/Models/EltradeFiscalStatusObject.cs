/*
 * Turns a status reply from an Eltrade-type fiscal device into flags and per-command state tables,
 * following the same pattern as the Electronica model with its own enums. The ulong constructor
 * pulls an error code out of the top byte, while the byte constructor leaves that to the base
 * class. For each printer command, three overrides build new dictionaries of stopping,
 * operator-action and warning states. HasOpennedDocument reads States once and caches the answer.
 * Unlike the Electronica model, this class does not override DailyReportNeeded.
 */
using System.Collections.Generic;
using System.Linq;
using PrinterService.Enums;

namespace PrinterService.Models
{
    /// <summary>
    /// Errors use EltradeErrorEnum, a separate enum from EltradeStateEnum.
    /// </summary>
    public class EltradeFiscalStatusObject : BaseStatusObject<EltradeStateEnum, EltradeErrorEnum>
    {
        public EltradeFiscalStatusObject(byte[] response)
            : base(response)
        {
        }

        public EltradeFiscalStatusObject(ulong state)
            : base(state)
        {
            // Same extraction as the Electronica model, taking bits 24 to 30: state 0xC3000000
            // gives 0xC3, and masking with 0x7f gives 0x43.
            Error = ((long)state & 0xff000000) >> 24 & 0x7f;
        }

        /// <summary>
        /// Checks only FiscalReceiptIsOpened and NonFiscalDocumentIsOpened, with no OpenedReceipt
        /// state as in the Electronica model. The value cached in hasOpennedDocument is kept after
        /// the first read.
        /// </summary>
        public override bool HasOpennedDocument
            => (hasOpennedDocument ?? (hasOpennedDocument = States.Any(s => s == EltradeStateEnum.FiscalReceiptIsOpened ||
                                                                             s == EltradeStateEnum.NonFiscalDocumentIsOpened))).Value;

        public override bool HasSyntaxError => States.Contains(EltradeStateEnum.SyntaxError);

        /// <summary>
        /// These stopping tables are shorter than the Electronica ones. Commands with no case, such
        /// as SaleByPLU or SubTotal, fall through to the empty dictionary at the end.
        /// </summary>
        protected override Dictionary<EltradeStateEnum, bool> GetStopStateByCommand(PrinterCommandsEnum command)
        {
            switch (command)
            {
                case PrinterCommandsEnum.GetJournalReport:
                case PrinterCommandsEnum.DetailedFiscalReportFromDateToDate:
                case PrinterCommandsEnum.DetailedFiscalFromNumToNum:
                {
                    return new Dictionary<EltradeStateEnum, bool> { { EltradeStateEnum.FiscalMode, false } };
                }
                // Opening any fiscal document is stopped by an open non-fiscal document, by fiscal
                // memory states, by a full KLEN, by an unresponsive tax terminal or by an
                // unsupported fiscal mode.
                case PrinterCommandsEnum.OpenFiscalDocument:
                case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
                case PrinterCommandsEnum.OpenRefundFiscalDocument:
                {
                    return new Dictionary<EltradeStateEnum, bool>
                    {
                        {EltradeStateEnum.NonFiscalDocumentIsOpened, true},
                        {EltradeStateEnum.FiscalMemoryIsFull, true},
                        {EltradeStateEnum.ErrorWrittingInFiscalMemory, true},
                        {EltradeStateEnum.FiscalMemoryIsFormated, true},
                        {EltradeStateEnum.KLENIsFull, true},
                        {EltradeStateEnum.TaxTerminalNotResponding, true},
                        {EltradeStateEnum.CommandIsNotSupportedInCurrentFiscalMode, true},
                    };
                }
                case PrinterCommandsEnum.AddItemToFiscalDocument:
                {
                    return new Dictionary<EltradeStateEnum, bool>
                    {
                        {EltradeStateEnum.FiscalReceiptIsOpened, false},
                        {EltradeStateEnum.KLENIsFull, true},
                        {EltradeStateEnum.OverFlowedSums, true},
                    };
                }
                // Payment adds OverFlowedSums to the open-receipt entry, unlike the other receipt
                // commands below.
                case PrinterCommandsEnum.FiscalPayment:
                    return new Dictionary<EltradeStateEnum, bool>
                    {
                        {EltradeStateEnum.FiscalReceiptIsOpened, false},
                        {EltradeStateEnum.OverFlowedSums, true},
                    };
                case PrinterCommandsEnum.WriteFiscalLine:
                case PrinterCommandsEnum.CloseFiscalDocument:
                case PrinterCommandsEnum.CancelFiscalDocument:
                {
                    return new Dictionary<EltradeStateEnum, bool>
                    {
                        {EltradeStateEnum.FiscalReceiptIsOpened, false},
                    };
                }
                // PrintSeparationLine shares the non-fiscal opening table, so it lists both
                // open-document states with true.
                case PrinterCommandsEnum.OpenNonFiscalDocument:
                case PrinterCommandsEnum.PrintSeparationLine:
                {
                    return new Dictionary<EltradeStateEnum, bool>
                    {
                        {EltradeStateEnum.FiscalReceiptIsOpened, true},
                        {EltradeStateEnum.NonFiscalDocumentIsOpened, true},
                    };
                }
                // Money transfer pairs FiscalReceiptIsOpened with true and adds the two grouped
                // status-bit entries.
                case PrinterCommandsEnum.MoneyTransfer:
                {
                    return new Dictionary<EltradeStateEnum, bool>
                    {
                        {EltradeStateEnum.FiscalReceiptIsOpened, true},
                        {EltradeStateEnum.SB0SB1SB2, true},
                        {EltradeStateEnum.SB4SB5, true},
                    };
                }
                // PrintFiscalDuplicate has a stopping table here, while the Electronica model
                // gives it the empty result.
                case PrinterCommandsEnum.PrintFiscalDuplicate:
                {
                    return new Dictionary<EltradeStateEnum, bool>
                    {
                        {EltradeStateEnum.SB0SB1SB2, true},
                        {EltradeStateEnum.CommandIsNotSupportedInCurrentFiscalMode, true},
                    };
                }
            }

            return new Dictionary<EltradeStateEnum, bool>();
        }

        /// <summary>
        /// Differs from the Electronica model in two ways. OpenFiscalDocument and
        /// OpenFiscalInvoiceDocument list only NoPaper, and OpenRefundFiscalDocument and
        /// PrintClientInformation list nothing.
        /// </summary>
        protected override Dictionary<EltradeStateEnum, bool> GetUserInteractionState(PrinterCommandsEnum command)
        {
            switch (command)
            {
                case PrinterCommandsEnum.OpenFiscalDocument:
                case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
                case PrinterCommandsEnum.AddItemToFiscalDocument:
                case PrinterCommandsEnum.WriteFiscalLine:
                case PrinterCommandsEnum.CancelFiscalDocument:
                case PrinterCommandsEnum.PrintFiscalBarcode:
                case PrinterCommandsEnum.PrintFiscalDuplicate:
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
                    return new Dictionary<EltradeStateEnum, bool> { { EltradeStateEnum.NoPaper, true } };
                }
                // Explicit empty group, with the same effect as default.
                case PrinterCommandsEnum.OpenRefundFiscalDocument:
                case PrinterCommandsEnum.SubTotal:
                case PrinterCommandsEnum.FiscalPayment:
                case PrinterCommandsEnum.CloseFiscalDocument:
                case PrinterCommandsEnum.PrintClientInformation:
                case PrinterCommandsEnum.GetJournalReport:
                case PrinterCommandsEnum.SaleByPLU:
                case PrinterCommandsEnum.DailyReportZ:
                case PrinterCommandsEnum.DailyReportX:
                case PrinterCommandsEnum.CloseNonFiscalDocument:
                case PrinterCommandsEnum.MoneyTransfer:
                case PrinterCommandsEnum.MoneyPayIn:
                case PrinterCommandsEnum.MoneyPayOut:
                {
                    return new Dictionary<EltradeStateEnum, bool>();
                }
                    default: return new Dictionary<EltradeStateEnum, bool>();
            }
        }

        /// <summary>
        /// Only OpenFiscalDocument and OpenNonFiscalDocument have warning tables.
        /// OpenFiscalInvoiceDocument and OpenRefundFiscalDocument get none here, unlike the
        /// Electronica model.
        /// </summary>
        protected override Dictionary<EltradeStateEnum, bool> GetWarnningState(PrinterCommandsEnum command)
        {
            switch (command)
            {
                // EIKIsSet, FiscalMode, FiscalNumberIsSet and TaxRatesAreSet are paired with
                // false; the other entries are paired with true.
                case PrinterCommandsEnum.OpenFiscalDocument:
                {
                    return new Dictionary<EltradeStateEnum, bool>
                    {
                        {EltradeStateEnum.ConnectedClientDisplay, true},
                        {EltradeStateEnum.EIKIsSet, false},
                        {EltradeStateEnum.FiscalMemoryIsAlmostFull, true},
                        {EltradeStateEnum.FiscalMode, false},
                        {EltradeStateEnum.FiscalNumberIsSet, false},
                        {EltradeStateEnum.KLENIsAlmostFull, true},
                        {EltradeStateEnum.TaxRatesAreSet, false},
                        {EltradeStateEnum.NonFiscalReveiptIsOpenForPrinting90Degree, true},
                    };
                }
                case PrinterCommandsEnum.OpenNonFiscalDocument:
                {
                    return new Dictionary<EltradeStateEnum, bool>
                    {
                        {EltradeStateEnum.ConnectedClientDisplay, true},
                        {EltradeStateEnum.EIKIsSet, false},
                        {EltradeStateEnum.KLENIsAlmostFull, true},
                    };
                }
            }

            return new Dictionary<EltradeStateEnum, bool>();
        }
    }
}
