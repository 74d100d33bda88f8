/*
 * Adapts the fiscal command builder to a model with 48-byte lines, 46 for non-fiscal text, and
 * maps three refund reasons to letters. Opening a sale sends the clerk stripped of leading zeros,
 * a four-digit password and a unique sale number. Opening a refund checks the reason first, then
 * adds the reason letter, original receipt, date and fiscal memory number.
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
    /// <summary>
    /// Datecs FP-800 has:
    /// Max line lenght 46 symbols + 2 special separator chars(SOH and US)
    /// </summary>
    internal class DatecsFP800PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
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
        /// The dictionary is built anew on each read, and Return, OperatorMistake and ReduceTaxBase
        /// send R, E and T.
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

        public DatecsFP800PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// Clerk 0 becomes an empty field because TrimStart removes every leading zero, and
        /// password 3 is padded to 0003.
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber.TrimStart('0')},{password.PadLeft(4,'0')},1,{unicSaleNumber}")//Unic sale number(max 20 chars) is new addition
            };
        }

        /// <summary>
        /// The reason letter comes before the receipt number with no comma between them, and the
        /// date is written as ddMMyyHHmmss, twelve digits with no separators.
        /// </summary>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber,
            DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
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
