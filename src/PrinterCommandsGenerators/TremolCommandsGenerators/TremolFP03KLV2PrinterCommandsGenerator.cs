/*
 * Generator bound by its attributes to the Fp03KLv2 model over USB and USB-with-MCR. It inherits
 * every command from TremolReworkedBasePrinterCommandsGenerator and changes only the payment-code
 * table.
 */
using System.Collections.Generic;
using PrinterService.Attributes;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    [PrinterCommand(PrinterModelEnum.Fp03KLv2, PrintCommandMethodsEnum.Usb)]
    [PrinterCommand(PrinterModelEnum.Fp03KLv2, PrintCommandMethodsEnum.UsbWithMCR)]
    internal class TremolFP03KLV2PrinterCommandsGenerator : TremolReworkedBasePrinterCommandsGenerator
    {
        /// <summary>
        /// A fresh dictionary on each access. Cash is '0', credit card '1' and on-account '4'.
        /// Voucher, debit card, other, recipe, coupon and bank payments all map to '3'.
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

        public TremolFP03KLV2PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
