/*
 * Turns receipt operations into byte commands for one Datecs fiscal printer by overriding the
 * shared Datecs fiscal generator. It fixes the line widths, maps payment kinds and refund reasons
 * to the single codes the device takes, and writes the opening, payment and refund-opening
 * commands as comma-separated fields. Each command method returns a one-element array built by the
 * inherited GenerateCommand. The payment and refund methods look up their codes in the properties
 * here.
 */
using Common.Helpers;
using Common.Resources;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;
using System;
using System.Collections.Generic;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    class DatecsFP2000ZWEPrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        #region Overrides
        /// <summary>
        /// Fixed at 48 for this model, two more than NonFiscalLineLenght below.
        /// </summary>
        public override int LineLength
        {
            get
            {
                return 48;
            }
        }


        /// <summary>
        /// A new dictionary is built on every read. Several kinds share a letter: Bank and
        /// WithCreditCard both send 'N', and VoucherPayment, CouponPayment and Check all send 'C',
        /// so the device receives only the letter.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes
        {
            get
            {
                return new Dictionary<PaymentEnum, char>
                {
                    {PaymentEnum.Cash, 'P'},
                    {PaymentEnum.WithDebitCard, 'D'},
                    {PaymentEnum.Bank, 'N'},
                    {PaymentEnum.VoucherPayment, 'C'},
                    {PaymentEnum.WithOther, 'I'},
                    {PaymentEnum.WithCreditCard, 'N'},
                    {PaymentEnum.RecipePayment, 'P'},
                    {PaymentEnum.CouponPayment, 'C'},
                    {PaymentEnum.Check, 'C'}
                };

            }
        }

        public override int NonFiscalLineLenght
        {
            get
            {
                return 46;
            }
        }

        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons
        {
            get
            {
                // OpenRefundFiscalDocument casts the byte to char, so each reason goes out as one
                // character.
                return new Dictionary<RefundReasonEnum, byte>
                {
                    {RefundReasonEnum.Return, 0x52},
                    {RefundReasonEnum.OperatorMistake, 0x45},
                    {RefundReasonEnum.ReduceTaxBase, 0x54}
                };
            }
        }

      
        #endregion

        #region Constructors
        public DatecsFP2000ZWEPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
        #endregion

        #region Commands
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            // The fields are clerk, password, the constant 1 and the sale number. Leading zeros
            // are cut from the clerk, so "007" becomes "7". The password is left-padded to six
            // digits, so "123" becomes "000123"; a longer one is sent as is.
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber.TrimStart('0')},{password.PadLeft(6, '0')},1,{unicSaleNumber}") };
        }

        /// <summary>
        /// Throws NotSupportedException with a localized message for a kind that has no entry in
        /// SupportedPaymentTypes, and ArgumentOutOfRangeException for a negative amount.
        /// </summary>
        public override byte[][] FiscalPayment(PaymentEnum paymentMode = PaymentEnum.Cash, decimal amount = 0)
        {
            if (!SupportedPaymentTypes.ContainsKey(paymentMode))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<PaymentEnum>.GetName(paymentMode)}!");
            }
            if (amount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(amount));
            }
            // When the amount is 0 the payment letter is left out and "0.00" is sent alone.
            // Otherwise the letter is put before the amount, e.g. Cash 12.5 gives "P12.50".
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.FiscalPayment, $"{(amount != 0 ? SupportedPaymentTypes[paymentMode].ToString() : string.Empty)}{amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)}") };
        }


        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            if (!SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");
            }

            // After clerk, padded password and 1 come the sale number, then the reason character
            // joined directly to the receipt number, then the sale number again. Next is the date
            // as twelve digits in ddMMyyHHmmss order with no separators, and last the fiscal
            // memory number.
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, $"{clerkNumber.TrimStart('0')},{password.PadLeft(6,'0')},1,{unicSaleNumber},{(char)SupportedRefundReasons[reason]}{receiptNumber},{unicSaleNumber},{receiptDate.ToString("ddMMyyHHmmss")},{fiscalMemoryNumber}") };
        }

        #endregion

    }
}
