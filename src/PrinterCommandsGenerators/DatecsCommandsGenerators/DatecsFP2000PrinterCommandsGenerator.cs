/*
 * Adapts the fiscal command builder to a model with 48-byte lines, 46 of them for non-fiscal text,
 * and three refund reasons. Sales and refunds open with a clerk number stripped of leading zeros,
 * a four-digit password and a unique sale number. Payments check the mode and amount, and refunds
 * check the reason. Each method builds one parameter string for the inherited GenerateCommand.
 */
using Common.Helpers;
using Common.Resources;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    /// <summary>
    /// Datecs FP-2000 has:
    /// Max line lenght 46 printablle + 2 special separator chars(SOH and US)
    /// </summary>
    internal class DatecsFP2000PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {

        public override int LineLength
        {
            get
            {
                return 48;
            }
        }

        public override int NonFiscalLineLenght
        {
            get
            {
                return 46;
            }
        }

        /// <summary>
        /// The dictionary is rebuilt on each access, and the byte is sent as a character, so
        /// OperatorMistake becomes E.
        /// </summary>
        public override IDictionary<RefundReasonEnum, byte> SupportedRefundReasons =>
          new Dictionary<RefundReasonEnum, byte>()
          {
                    //RefundReasonEnum.Return
                    { RefundReasonEnum.Return, (byte)'R'},

                    //RefundReasonEnum.OperatorMistake
                    { RefundReasonEnum.OperatorMistake, (byte)'E'},

                    //RefundReasonEnum.ReduceTaxBase
                    { RefundReasonEnum.ReduceTaxBase, (byte)'T'}
          };


        public DatecsFP2000PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }



        /// <summary>
        /// Clerk 005 with password 12 gives 5,0012,1 followed by the sale number.
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber.TrimStart('0')},{password.PadLeft(4,'0')},1,{unicSaleNumber}")//Unic sale number(max 20 chars) is new addition
            };
        }

        /// <summary>
        /// With the defaults, cash and zero, only the tab is sent, with no payment code. A positive
        /// amount such as 20.5 appends the mode code and the amount with a dot separator.
        /// Unsupported modes and negative amounts throw first.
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

            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.FiscalPayment, $"\t{(amount !=0? SupportedPaymentTypes[paymentMode].ToString() + amount.ToString(CultureInfo.InvariantCulture) : string.Empty)}")
            };
        }

        /// <summary>
        /// The parameter repeats the opening fields, then the reason letter followed directly by
        /// the receipt number, the unique sale number again, the date as twelve digits from day to
        /// second, and the fiscal memory number.
        /// </summary>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber,
            DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {

            
            // Checking first makes an unmapped reason throw NotSupportedException rather than a
            // missing-key error.
            if (!SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");
            }


            //536,,1,012345678901234567899B13020920110110FDATA5B
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, $"{clerkNumber.TrimStart('0')},{password.PadLeft(4,'0')},1,{unicSaleNumber},{(char)SupportedRefundReasons[reason]}{receiptNumber}"+//Unic sale number(max 20 chars) is new addition
                    $",{unicSaleNumber},{receiptDate.ToString("ddMMyyHHmmss")},{fiscalMemoryNumber}")
            };
        }

    }
}
