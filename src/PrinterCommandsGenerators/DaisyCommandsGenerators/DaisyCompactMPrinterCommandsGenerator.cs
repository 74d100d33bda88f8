/*
 * Adds its own refund-document opening to the shared Daisy fiscal generator and inherits
 * everything else.
 */
using System;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;

// ReSharper disable ConvertToAutoProperty

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyCompactMPrinterCommandsGenerator : DaisyFiscalPrinterCommandsGenerator
    {
        public DaisyCompactMPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }

        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber,
            string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber,
            RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            // Only reasons that are keys of the inherited SupportedRefundReasons map are accepted.
            // Any other reason throws NotSupportedException with a localized message and the
            // reason's name.
            if (!SupportedRefundReasons.ContainsKey(reason))
                 throw new NotSupportedException(
                    $@"{Common.Resources.LocalizationService.GetValue("strNotSupported")} {Common.Helpers.EnumHelper<RefundReasonEnum>.GetName(reason)}!");

            // Builds one command whose text holds, in order: the clerk number without leading
            // zeros ("0005" becomes "5"), the password and the sale number; a tab; "R" with the
            // mapped reason code, the receipt number and the date as dd-MM-yy HH:mm:ss; a tab; the
            // fiscal memory number.
            return new[]
            {
                GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument,
                    $"{clerkNumber.TrimStart('0')},{password},{unicSaleNumber}\tR{SupportedRefundReasons[reason]},{receiptNumber},{receiptDate:dd-MM-yy HH:mm:ss}\t{fiscalMemoryNumber}")
            };
        }
    }
}
