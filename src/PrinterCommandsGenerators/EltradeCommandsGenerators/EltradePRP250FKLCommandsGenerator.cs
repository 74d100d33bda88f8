/*
 * Eltrade PRP250 command generator. It fixes the line and item-name lengths at 54, 46 and 60 and
 * lays out its own open-refund command. Every other command is inherited from
 * EltradeFiscalPrinterCommandsGenerator.
 */
using System;
using PrinterService.Enums;
using PrinterService.Models;
using Common.Helpers;
using Common.Resources;
using PrinterService.BaseCommandsGenerators;

namespace PrinterService.PrinterCommandsGenerators.EltradeCommandsGenerators
{
    class EltradePRP250FKLCommandsGenerator : EltradeFiscalPrinterCommandsGenerator
    {
        public EltradePRP250FKLCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        public override int LineLength => 54;

        public override int NonFiscalLineLenght => 46;

        public override int MaxGoodFiscalNameLength => 60;

        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            // The refund reason is checked against the inherited reason map first, so an
            // unsupported reason throws before the command is built.
            if (!SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException(string.Format("{0} {1}!", LocalizationService.GetValue("strNotSupported"), EnumHelper<RefundReasonEnum>.GetName(reason)));
            }

            // Fields are comma-separated: the clerk without leading zeros, then the password
            // left-padded with zeros to four characters. For example, "12" becomes "0012", and a
            // longer password is kept whole. Then come a literal 1, the sale number, and the
            // reason value cast to char, which goes out as one character rather than digits,
            // directly followed by the receipt number. The sale number follows again, then the
            // time as twelve digits in ddMMyyHHmmss order, and the fiscal memory number.
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument,
                    string.Format("{0},{1},1,{2},{3}{4},{5},{6},{7}", clerkNumber.TrimStart('0'), password.PadLeft(4, '0'),
                        unicSaleNumber, (char)SupportedRefundReasons[reason], receiptNumber, unicSaleNumber,
                        receiptDate.ToString("ddMMyyHHmmss"), fiscalMemoryNumber))
            };
        }
    }
}
