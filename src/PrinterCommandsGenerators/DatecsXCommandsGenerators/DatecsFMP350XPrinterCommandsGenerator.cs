/*
 * Adapts the DatecsX fiscal generator to one model by setting both widths to 46. It also rewrites
 * the two document-opening commands as tab-separated fields, each field followed by a tab. Refund
 * reasons come from the inherited SupportedRefundReasons and are checked before the command is
 * built.
 */
using Common.Helpers;
using Common.Resources;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;
using System;

namespace PrinterService.PrinterCommandsGenerators.DatecsXCommandsGenerators
{
    class DatecsFMP350XPrinterCommandsGenerator : DatecsXFiscalPrinterCommandsGenerator
    {
        public DatecsFMP350XPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        #region Overrides
        public override int LineLength
        {
            get
            {
                return 46;
            }
        }

        public override int NonFiscalLineLenght
        {
            get
            {
                return 46;
            }
        }
        #endregion
        #region BaseCommands

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            // The fields are the clerk as given, the password left-padded to four digits ("7"
            // becomes "0007"), the sale number, the constant 1, then one empty field.
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber}\t{password.PadLeft(4, '0')}\t{unicSaleNumber}\t1\t\t") };
        }

        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            if (!SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");
            }
            // After clerk, password and 1 come the reason value in its plain string form (no char
            // cast), the receipt number, the date as dd-MM-yy HH:mm:ss and the fiscal memory
            // number. Three empty fields follow, and the sale number comes last.
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, $"{clerkNumber}\t{password.PadLeft(4, '0')}\t1\t{SupportedRefundReasons[reason]}\t{receiptNumber}\t{receiptDate.ToString("dd-MM-yy HH:mm:ss")}\t{fiscalMemoryNumber}\t\t\t\t{unicSaleNumber}\t") };
        }

        #endregion
    }
}
