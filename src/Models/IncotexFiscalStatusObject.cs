/*
 * Interprets status reported by an Incotex fiscal printer and supplies, per command, which printer
 * states matter. Both constructors pass the raw status to BaseStatusObject, and the properties
 * below read the resulting States. The ulong constructor also takes an error code from the high
 * bits. The three protected overrides each build a fresh dictionary for a PrinterCommandsEnum
 * value, pairing states with a flag for stop, user-interaction and warning checks. Any command not
 * listed gets an empty dictionary.
 */
using PrinterService.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinterService.Models
{
    public class IncotexFiscalStatusObject : BaseStatusObject<IncotexState, IncotexErrorEnum>
    {
        public IncotexFiscalStatusObject(byte[] response) : base(response)
        {
        }

        public IncotexFiscalStatusObject(ulong state)
            : base(state)
        {
            // Masks bits 24–31 (4278190080 is 0xFF000000), shifts them down and keeps the low
            // seven, so bit 31 is dropped: a state of 0x85000000 gives 5, as does 0x05000000.
            Error = ((long)state & 4278190080) >> 24 & 127;
        }

        public override bool HasOpennedDocument
        {
            get
            {
                // Computes the flag once and stores it in hasOpennedDocument, so later reads
                // return the stored value even if States changes afterwards. It is true when
                // either a fiscal receipt or a non-fiscal document is open.
                return hasOpennedDocument ?? (hasOpennedDocument = States.Any(s => s == IncotexState.FiscalReceiptIsOpened || s == IncotexState.NonFiscalDocumentIsOpened)).Value;
            }
        }

        public override bool HasSyntaxError
        {
            get
            {
                // Not cached, unlike HasOpennedDocument, so it reflects States at every read.
                return States.Contains(IncotexState.SyntaxError);
            }
        }

        protected override Dictionary<IncotexState, bool> GetStopStateByCommand(PrinterCommandsEnum command)
        {
            switch (command)
            {
                // The three document-opening commands share one set of four states, each paired
                // with true.
                case PrinterCommandsEnum.OpenFiscalDocument:
                case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
                case PrinterCommandsEnum.OpenRefundFiscalDocument:
                    return new Dictionary<IncotexState, bool>
                        {   { IncotexState.NonFiscalDocumentIsOpened, true},
                            { IncotexState.FiscalMemoryIsFull, true},
                            { IncotexState.ErrorWrittingInFiscalMemory, true},
                            { IncotexState.CommandIsNotSupportedInCurrentFiscalMode, true}
                        };
                // Item, payment, line, close and cancel commands all pair FiscalReceiptIsOpened
                // with false, while the commands further down that list it pair it with true.
                case PrinterCommandsEnum.AddItemToFiscalDocument: return new Dictionary<IncotexState, bool> { { IncotexState.FiscalReceiptIsOpened, false } };
                case PrinterCommandsEnum.FiscalPayment: return new Dictionary<IncotexState, bool> { { IncotexState.FiscalReceiptIsOpened, false } };
                case PrinterCommandsEnum.WriteFiscalLine:
                case PrinterCommandsEnum.CloseFiscalDocument:
                case PrinterCommandsEnum.CancelFiscalDocument: return new Dictionary<IncotexState, bool> { { IncotexState.FiscalReceiptIsOpened, false } };
                // Opening a non-fiscal document or printing a separation line lists both
                // opened-document states with true; MoneyTransfer lists only the fiscal receipt.
                case PrinterCommandsEnum.OpenNonFiscalDocument:
                case PrinterCommandsEnum.PrintSeparationLine: return new Dictionary<IncotexState, bool> { { IncotexState.FiscalReceiptIsOpened, true }, { IncotexState.NonFiscalDocumentIsOpened, true } };
                case PrinterCommandsEnum.MoneyTransfer: return new Dictionary<IncotexState, bool> { { IncotexState.FiscalReceiptIsOpened, true } };
                default: return new Dictionary<IncotexState, bool>();
            }
        }

        protected override Dictionary<IncotexState, bool> GetUserInteractionState(PrinterCommandsEnum command)
        {
            switch (command)
            {
                // Only these printing and report commands pair NoPaper with true;
                // OpenRefundFiscalDocument, FiscalPayment and CloseFiscalDocument are not listed
                // and get an empty dictionary.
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
                    return new Dictionary<IncotexState, bool> { { IncotexState.NoPaper, true } };

                default: return new Dictionary<IncotexState, bool>();
            }
        }

        protected override Dictionary<IncotexState, bool> GetWarnningState(PrinterCommandsEnum command)
        {
            switch (command)
            {
                // Both open commands pair an almost full fiscal memory with true, and FiscalMode
                // and TaxRatesAreSet with false.
                case PrinterCommandsEnum.OpenFiscalDocument:
                case PrinterCommandsEnum.OpenNonFiscalDocument:
                    return new Dictionary<IncotexState, bool>
                        {
                            { IncotexState.FiscalMemoryIsAlmostFull, true },
                            { IncotexState.FiscalMode, false},
                            { IncotexState.TaxRatesAreSet, false }
                        };
                default: return new Dictionary<IncotexState, bool>();
            }
        }
    }
}
