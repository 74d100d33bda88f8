/*
 * Generates commands for the Fp07KLv2 model over TremolReworkedBasePrinterCommandsGenerator. It
 * overrides the payment table and four commands that take a clerk and a password. Each override
 * builds one semicolon-separated parameter string and passes it, with a PrinterCommandsEnum value,
 * to the inherited GenerateCommand, returning that single result. Clerk numbers lose their leading
 * zeros, and passwords are left-padded with '0' to six characters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common.Helpers;
using Common.Resources;
using PrinterService.Attributes;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    [PrinterCommand(PrinterModelEnum.Fp07KLv2, PrintCommandMethodsEnum.Usb)]
    [PrinterCommand(PrinterModelEnum.Fp07KLv2, PrintCommandMethodsEnum.UsbWithMCR)]
    internal class TremolFP07KLV2PrinterCommandsGenerator : TremolReworkedBasePrinterCommandsGenerator
    {
        public TremolFP07KLV2PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// A new map is built on each read. Unlike most sibling generators, on-account uses '8'
        /// rather than '4'; the remaining non-cash, non-credit payments share '3'.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes => new Dictionary<PaymentEnum, char>()
        {
            {PaymentEnum.Cash, '0'},
            {PaymentEnum.WithCreditCard, '1'},
            {PaymentEnum.VoucherPayment, '3'},
            {PaymentEnum.OnAccount, '8'},
            {PaymentEnum.WithDebitCard, '3'},
            {PaymentEnum.WithOther, '3'},
            {PaymentEnum.RecipePayment, '3'},
            {PaymentEnum.CouponPayment, '3'},
        { PaymentEnum.Bank, '3' }
    };

        /// <summary>
        /// Cash-out is sent as a negative amount. For example, CashOut of 25.50 with clerk "007"
        /// and password "123" yields "7;000123;0;-25.50$1". The invariant culture keeps '.' as the
        /// decimal separator whatever the machine's locale. A clerk number made only of zeros trims
        /// to an empty field.
        /// </summary>
        public override byte[][] MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerckNumber, string password)
        {
            if (transferType == MoneyTransferEnum.CashOut)
            {
                amount = amount * -1;
            }

            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.MoneyTransfer ,
                    $"{clerckNumber.TrimStart('0')};{password.PadLeft(6, '0')};0;{amount.ToString(CultureInfo.InvariantCulture)}$1")
            };
        }

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            // The password here is left-padded with '0', like the other commands, so "12"
            // becomes "000012".
            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.OpenFiscalDocument ,
                    $"{clerkNumber.TrimStart('0')};{password.PadLeft(6, '0')};0;0;2${unicSaleNumber}")
            };
        }

        /// <summary>
        /// Only the clerk and password are sent: "0012" and "5" give "12;000005".
        /// </summary>
        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.OpenNonFiscalDocument ,
                    $"{clerkNumber.TrimStart('0')};{password.PadLeft(6, '0')}") };
        }

        /// <summary>
        /// A reason missing from the inherited SupportedRefundReasons is rejected with a localized
        /// NotSupportedException before anything is built. Otherwise the string carries the fixed
        /// fields "0;1;D" and the reason's mapped value. Next come the original receipt number
        /// without leading zeros and its date in the pattern dd-MM-yy HH:mm:ss. The fiscal memory
        /// number follows unchanged, and the sale number comes last.
        /// </summary>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            if (!this.SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");
            }

            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.OpenRefundFiscalDocument ,
                    $"{clerkNumber.TrimStart('0')};{password.PadLeft(6, '0')};0;1;D;{this.SupportedRefundReasons[reason]};{receiptNumber.TrimStart('0')};{receiptDate.ToString("dd-MM-yy HH:mm:ss")};{fiscalMemoryNumber};{unicSaleNumber}")
            };
        }
    }
}
