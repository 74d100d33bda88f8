/*
 * Supplies lookup tables for the same printer family as the fiscal variant, with a wider payment
 * map and a refund opener that pads the password. The command table matches
 * TremolFiscalPrinterCommandsGenerator entry for entry, so framing, checksums and every other
 * payload format come unchanged from TremolBasePrinterCommandsGenerator. Only the refund payload
 * and the set of accepted payment types differ. As in the sibling class, each table property
 * builds a new dictionary on every read.
 */
using System;
using System.Collections.Generic;
using PrinterService.Models;
using PrinterService.Enums;

namespace PrinterService.BaseCommandsGenerators
{
    class TremolReworkedBasePrinterCommandsGenerator : TremolBasePrinterCommandsGenerator
    {

        protected TremolReworkedBasePrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }


        /// <summary>
        /// This table matches the fiscal variant's entry for entry but is a separate copy. An edit
        /// to one table does not reach the other, so they must be changed together to stay alike.
        /// As there, kinds missing here make GenerateCommand throw NotSupportedException.
        /// </summary>
        public override IDictionary<PrinterCommandsEnum, byte> Commands
        {
            get
            {
                return new Dictionary<PrinterCommandsEnum, byte>()
                {
                    {PrinterCommandsEnum.OpenFiscalDocument, 0x30},
                    {PrinterCommandsEnum.AddItemToFiscalDocument, 0x31},
                    {PrinterCommandsEnum.FiscalPayment, 0x35},
                    {PrinterCommandsEnum.WriteFiscalLine, 0x37},
                    {PrinterCommandsEnum.CloseFiscalDocument, 0x38},
                    {PrinterCommandsEnum.PrintFiscalBarcode, 0x51},
                    {PrinterCommandsEnum.PrintFiscalDuplicate, 0x3A},
                    {PrinterCommandsEnum.DailyReport, 0x7C},
                    {PrinterCommandsEnum.SummaryFiscalReportFromDateToDate, 0x7B},
                    {PrinterCommandsEnum.DetailedFiscalReportFromDateToDate, 0x7A},
                    {PrinterCommandsEnum.SummaryFiscalFromNumToNum, 0x79},
                    {PrinterCommandsEnum.DetailedFiscalFromNumToNum, 0x78},
                    {PrinterCommandsEnum.GetStatusBytes, 0x20},
                    {PrinterCommandsEnum.GetCurrentReceiptInfo, 0x72},
                    {PrinterCommandsEnum.GetNumberOfLastPrintedDocument, 0x71},
                    {PrinterCommandsEnum.GetCurrentDateTime, 0x68},
                    {PrinterCommandsEnum.MovePaper, 0x2B},
                    {PrinterCommandsEnum.OpenNonFiscalDocument, 0x2E},
                    {PrinterCommandsEnum.CloseNonFiscalDocument, 0x2F},
                    {PrinterCommandsEnum.WriteNonFiscalLine, 0x37},
                    {PrinterCommandsEnum.MoneyTransfer, 0x3B},
                    {PrinterCommandsEnum.PrintDiagnostics, 0x22},
                    {PrinterCommandsEnum.CancelFiscalDocument, 0x39},
                    {PrinterCommandsEnum.GetPrinterSerialNumber, 0x60},
                    {PrinterCommandsEnum.GetPrinterFiscalMemoryNumber, 0x60},
                    {PrinterCommandsEnum.GetPrinterFirmwareRevision, 0x21},
                    {PrinterCommandsEnum.GetPrinterFirmwareDate, 0x21},
                    {PrinterCommandsEnum.SetDateTime, 0x48},
                    {PrinterCommandsEnum.OpenRefundFiscalDocument, 0x30},
                    {PrinterCommandsEnum.SubTotal, 0x33},
                };
            }
        }

        /// <summary>
        /// Same three reasons and codes as the fiscal variant, and it is read both for the check
        /// and for the code in the refund payload below.
        /// </summary>
        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons
        {
            get
            {
                return new Dictionary<RefundReasonEnum, byte>()
                {
                    {RefundReasonEnum.OperatorMistake, 0},
                    {RefundReasonEnum.Return, 1},
                    {RefundReasonEnum.ReduceTaxBase, 2}
                };
            }
        }
   
        /// <summary>
        /// Check, RecipePayment, CouponPayment, WithOther and Bank are accepted here, and all send
        /// the same code '2' as VoucherPayment. Their payment payloads are therefore identical to a
        /// voucher payment of the same amount.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes
        {
            get
            {
                return new Dictionary<PaymentEnum, char>()
                {
                    {PaymentEnum.Cash,'0'},
                    {PaymentEnum.WithCreditCard,'7'},
                    {PaymentEnum.VoucherPayment,'2'},
                    {PaymentEnum.OnAccount,'8'},
                    {PaymentEnum.Check, '2'},
                    {PaymentEnum.RecipePayment, '2'},
                    {PaymentEnum.CouponPayment, '2'},
                    {PaymentEnum.WithOther, '2'},
                    {PaymentEnum.Bank, '2'},
                };
            }
        }

        /// <summary>
        /// Differs from the base version only in padding the password with trailing spaces to six
        /// characters, so "12" becomes "12" plus four spaces. A longer password passes through
        /// unchanged, since PadRight never truncates.
        /// </summary>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            if (!this.SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException(string.Format("{0} {1}!", Common.Resources.LocalizationService.GetValue("strNotSupported"), Common.Helpers.EnumHelper<RefundReasonEnum>.GetName(reason)));
            }
            // The field order still ends with the unique sale number after the fiscal memory
            // number, as in the base class.
            return new byte[][]{ this.GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument ,   string.Format("{0};{1};0;1;D;{2};{3};{4};{5};{6}", clerkNumber.TrimStart('0'), password.PadRight(6, ' '), SupportedRefundReasons[reason],receiptNumber.TrimStart('0'), receiptDate.ToString("dd-MM-yy HH:mm:ss"), fiscalMemoryNumber, unicSaleNumber)) };
        }
    }
}
