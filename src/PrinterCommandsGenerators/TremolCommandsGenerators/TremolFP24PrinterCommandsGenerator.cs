/*
 * Generates commands for the FP24 model over TremolReworkedBasePrinterCommandsGenerator. Its
 * overrides mirror the Fp07KLv2 set, but every password is left-padded with '0' to four characters
 * instead of six. Each command is a single semicolon-separated parameter string passed to the
 * inherited GenerateCommand.
 */
using Common.Helpers;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    internal class TremolFP24PrinterCommandsGenerator : TremolReworkedBasePrinterCommandsGenerator
    {
        public TremolFP24PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// Rebuilt on each read; on-account is '8', the same as the Fp07KLv2 table.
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
        {PaymentEnum.Bank, '3'}
    };

        /// <summary>
        /// Negates the amount for CashOut, so 10 becomes -10, formatted with the invariant culture.
        /// For clerk "05" and password "7" the text is "5;0007;0;-10$1". A password longer than
        /// four characters is not shortened.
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
                    $"{clerckNumber.TrimStart('0')};{password.PadLeft(4, '0')};0;{amount.ToString(CultureInfo.InvariantCulture)}$1")
            };
        }

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            // The password is left-padded with zeros to 4, as in the other commands here.
            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.OpenFiscalDocument ,
                    $"{clerkNumber.TrimStart('0')};{password.PadLeft(4, '0')};0;0;2${unicSaleNumber}")
            };
        }

        /// <summary>
        /// Clerk "0003" with password "42" gives "3;0042"; an all-zero clerk number trims to an
        /// empty field.
        /// </summary>
        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.OpenNonFiscalDocument ,
                    $"{clerkNumber.TrimStart('0')};{password.PadLeft(4, '0')}") };
        }

        /// <summary>
        /// A reason absent from SupportedRefundReasons throws NotSupportedException, with localized
        /// text and the enum name, before any command is built.
        /// </summary>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            if (!this.SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException($"{Common.Resources.LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");
            }

            // The fixed fields "0;1;D" come before the mapped reason. The receipt number drops
            // leading zeros, so "000045" becomes "45", and the date uses the pattern dd-MM-yy
            // HH:mm:ss.
            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.OpenRefundFiscalDocument ,
                    $"{clerkNumber.TrimStart('0')};{password.PadLeft(4, '0')};0;1;D;{this.SupportedRefundReasons[reason]};{receiptNumber.TrimStart('0')};{receiptDate.ToString("dd-MM-yy HH:mm:ss")};{fiscalMemoryNumber};{unicSaleNumber}")
            };
        }

    }
}
