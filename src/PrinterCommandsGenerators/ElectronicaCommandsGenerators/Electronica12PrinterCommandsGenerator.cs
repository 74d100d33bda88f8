/*
 * Electronica 12 command generator that inherits everything from
 * ElectronicaFiscalPrinterCommandsGenerator and overrides only the layout of the open-refund
 * command's data string.
 */
using System;
using Common.Helpers;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.BaseCommandsGenerators;

namespace PrinterService.PrinterCommandsGenerators.ElectronicaCommandsGenerators
{
    class Electronica12PrinterCommandsGenerator : ElectronicaFiscalPrinterCommandsGenerator
    {
        #region Constructor
        public Electronica12PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }
        #endregion

        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            // A reason that is not a key in SupportedRefundReasons is rejected with a localized
            // NotSupportedException before any bytes are built, so an unmapped reason never
            // reaches the printer.
            if (!SupportedRefundReasons.ContainsKey(reason))
            {
                throw new NotSupportedException(string.Format("{0} {1}!", LocalizationService.GetValue("strNotSupported"), EnumHelper<RefundReasonEnum>.GetName(reason)));
            }

            // Data is clerk, password and sale number separated by commas, then a tab. Next come R
            // plus the mapped reason value, the receipt number and the receipt time, then a tab
            // and the fiscal memory number. For example, clerk "007" is sent as "7", and the time
            // is written as day-month-two-digit-year followed by a 24-hour clock.
            return new byte[][] {
                GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument,
                        string.Format("{0},{1},{2}\tR{3},{4},{5}\t{6}", clerkNumber.TrimStart('0'), password,
                        unicSaleNumber, SupportedRefundReasons[reason], receiptNumber, receiptDate.ToString("dd-MM-yy HH:mm:ss"), fiscalMemoryNumber)) };
        }
    }
}
