/*
 * Adapts the fiscal command builder to a model with 32-character lines, 26 for fiscal text, 30 for
 * non-fiscal text and 36 for goods names. Opening a sale or a refund passes a unique sale number.
 * A refund first maps its reason to a letter through SupportedRefundReasons. Status is requested
 * with parameter W, and every string goes through the inherited GenerateCommand.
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
    internal class DatecsFMP10PrinterCommandsGenerator : DatecsFiscalPrinterCommandsGenerator
    {
        public DatecsFMP10PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// Leading zeros of the clerk are dropped and the password is padded to four digits, so
        /// clerk 01 with password 7 gives 1,0007,1 and then the sale number. A clerk made only of
        /// zeros becomes empty.
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber.TrimStart('0')},{password.PadLeft(4,'0')},1,{unicSaleNumber}")//Unic sale number(max 20 chars) is new addition
            };
        }

        /// <summary>
        /// After the opening fields come the reason letter joined directly to the receipt number,
        /// the unique sale number again, the receipt date as twelve ddMMyyHHmmss digits, and the
        /// fiscal memory number. Unsupported reasons throw first.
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

        /// <summary>
        /// A new dictionary is built on each access, and the byte is written as a character, so
        /// Return sends R.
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

        public override int LineLength
        {
            get
            {
                return 32;
            }
        }


        public override int FiscalLineLength
        {
            get
            {
                return 26;
            }
        }



        public override int NonFiscalLineLenght
        {
            get
            {
                return 30;
            }
        }


        public override int MaxGoodFiscalNameLength
        {
            get
            {
                return 36;
            }
        }
        public override byte[][] GetStatusBytes()
        {
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.GetStatusBytes,"W")
            };
        }
    }




}
