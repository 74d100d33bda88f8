/*
 * Generator bound by its attributes to the Fp01KLv2 model over USB and USB-with-MCR. All commands
 * come from TremolReworkedBasePrinterCommandsGenerator, and only the payment-code table is
 * overridden.
 */
using System.Collections.Generic;
using PrinterService.Attributes;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    [PrinterCommand(PrinterModelEnum.Fp01KLv2, PrintCommandMethodsEnum.Usb)]
    [PrinterCommand(PrinterModelEnum.Fp01KLv2, PrintCommandMethodsEnum.UsbWithMCR)]
    internal class TremolFP01KLV2PrinterCommandsGenerator : TremolReworkedBasePrinterCommandsGenerator
    {
        /// <summary>
        /// Builds a new dictionary on every read, so edits to a returned map do not persist. Cash
        /// maps to '0', credit card to '1' and on-account to '4'. Every other listed payment shares
        /// '3'.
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

        public TremolFP01KLV2PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }
    }
}
