/*
 * Fits the DatecsX fiscal generator to a model with 42-character lines and 38-character non-fiscal
 * lines. It also replaces the fiscal and refund opening commands with tab-separated layouts, in
 * which every field, even an empty one, is closed by a tab.
 */
using Common.Helpers;
using Common.Resources;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;
using System;

namespace PrinterService.PrinterCommandsGenerators.DatecsXCommandsGenerators
{
    class DatecsFMP55XPrinterCommandsGenerator : DatecsXFiscalPrinterCommandsGenerator
    {
        public DatecsFMP55XPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        #region Overrides
        public override int LineLength
        {
            get
            {
                return 42;
            }
        }

        public override int NonFiscalLineLenght
        {
            get
            {
                return 38;
            }
        }
        #endregion
        #region BaseCommands

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            // The clerk is sent unchanged and the password is padded with leading zeros to four
            // digits ("12" gives "0012"). Then come the sale number, the constant 1 and an empty
            // field.
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{clerkNumber}\t{password.PadLeft(4,'0')}\t{unicSaleNumber}\t1\t\t") };
        }

        /// <summary>
        /// Throws NotSupportedException with a localized message when the reason has no entry in
        /// the inherited SupportedRefundReasons, so no command is produced.
        /// </summary>
        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            if (!SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");
            }
            // The reason value is written without a char cast, and the date follows the dd-MM-yy
            // HH:mm:ss pattern. Three empty fields sit between the fiscal memory number and the
            // trailing sale number.
            return new byte[][] { this.GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument, $"{clerkNumber}\t{password.PadLeft(4, '0')}\t1\t{SupportedRefundReasons[reason]}\t{receiptNumber}\t{receiptDate.ToString("dd-MM-yy HH:mm:ss")}\t{fiscalMemoryNumber}\t\t\t\t{unicSaleNumber}\t") };
        }

        #endregion
    }
}
