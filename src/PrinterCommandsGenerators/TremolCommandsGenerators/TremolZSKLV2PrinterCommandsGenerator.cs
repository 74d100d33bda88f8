/*
 * Generator bound by its attributes to the ZSklv2 model over USB and USB-with-MCR. All commands
 * come from TremolReworkedBasePrinterCommandsGenerator, and only the payment codes are overridden.
 */
using System.Collections.Generic;
using PrinterService.Attributes;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    [PrinterCommand(PrinterModelEnum.ZSklv2, PrintCommandMethodsEnum.Usb)]
    [PrinterCommand(PrinterModelEnum.ZSklv2, PrintCommandMethodsEnum.UsbWithMCR)]
    internal class TremolZSKLV2PrinterCommandsGenerator : TremolReworkedBasePrinterCommandsGenerator
    {
        /// <summary>
        /// A fresh dictionary on every read. Cash is '0', credit card '1' and on-account '4'. Every
        /// other listed payment maps to '3'.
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

        public TremolZSKLV2PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
