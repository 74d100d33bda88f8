/*
 * Generates commands for the ZMKLv2 model over TremolReworkedBasePrinterCommandsGenerator,
 * replacing the payment table and both document-opening commands. The clerk number loses its
 * leading zeros, and the password is right-padded with spaces to six characters without being cut.
 */
using System;
using System.Collections.Generic;
using PrinterService.Attributes;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    [PrinterCommand(PrinterModelEnum.ZMKLv2, PrintCommandMethodsEnum.Usb)]
    [PrinterCommand(PrinterModelEnum.ZMKLv2, PrintCommandMethodsEnum.UsbWithMCR)]
    internal class TremolZMKLV2PrinterCommandsGenerator : TremolReworkedBasePrinterCommandsGenerator
    {
        /// <summary>
        /// Rebuilt on every read. On-account uses '4', and all payments other than cash, credit
        /// card and on-account share '3'.
        /// </summary>
        public override IDictionary<PaymentEnum, char> SupportedPaymentTypes => new Dictionary<PaymentEnum, char>()
        {
            {PaymentEnum.Cash, '0'},
            {PaymentEnum.WithCreditCard, '1'},
            {PaymentEnum.VoucherPayment, '3'},
            {PaymentEnum.OnAccount, '4'},
            {PaymentEnum.WithDebitCard, '3'},
            {PaymentEnum.WithOther, '3'},
            {PaymentEnum.RecipePayment, '3'},
            {PaymentEnum.CouponPayment, '3'},
        {PaymentEnum.Bank, '3'}
    };

        public TremolZMKLV2PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }


        /// <summary>
        /// Clerk "007" and password "1" give "7;1     ;0;0;2$" followed by the sale number.
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.OpenFiscalDocument ,
                    $"{clerkNumber.TrimStart('0')};{password.PadRight(6)};0;0;2${unicSaleNumber}")
            };
        }

        /// <summary>
        /// Appends the fixed fields ";1;1" after the clerk and the space-padded password.
        /// </summary>
        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.OpenNonFiscalDocument ,
                    $"{clerkNumber.TrimStart('0')};{password.PadRight(6)};1;1")
            };
        }
    }
}
