/*
 * Extends TremolFiscalPrinterCommandsGenerator with fixed-width command strings. Fields are padded
 * with spaces or zeros to set widths and joined with ';'. The two document-opening overrides send
 * constant leading fields followed by blank padded blocks. GenericPrinterCommand routes only item
 * addition to a private builder that turns ItemPrintData into one line.
 */
using Common.Helpers;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Models;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators
{
    internal class TremolG03PrinterCommandsGenerator : TremolFiscalPrinterCommandsGenerator
    {
        public TremolG03PrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        public override byte[][] OpenRefundFiscalDocument(string clerkNumber, string password, string unicSaleNumber, string receiptNumber, DateTime receiptDate, string fiscalMemoryNumber, RefundReasonEnum reason = RefundReasonEnum.Return)
        {
            // An unsupported reason throws a localized NotSupportedException before any bytes are
            // built.
            if (!this.SupportedRefundReasons.ContainsKey(reason)) throw new NotSupportedException($"{Common.Resources.LocalizationService.GetValue("strNotSupported")} {EnumHelper<RefundReasonEnum>.GetName(reason)}!");

            // Only the receipt and fiscal memory numbers vary. They are zero-padded on the left to
            // 19 and 15 characters, so "123" becomes sixteen zeros followed by "123". Longer
            // values are not cut.
            return new byte[][] {
                GenerateCommand(PrinterCommandsEnum.OpenRefundFiscalDocument,
                    "1;     0;0;A;" +
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(14, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" +
                    receiptNumber.PadLeft(19, '0') + ";" +
                    fiscalMemoryNumber.PadLeft(15,'0')
                )
            };
        }

        /// <summary>
        /// Converts the generic command to PrinterCommandsEnum and dispatches on it. Only
        /// AddItemToFiscalDocument is handled; any other value throws NotImplementedException.
        /// </summary>
        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            var type = (PrinterCommandsEnum)Convert.ChangeType(comand, typeof(Command));

            switch (type)
            {
                case PrinterCommandsEnum.AddItemToFiscalDocument:
                    return this.AddItemToFiscalDocument(value);
                default:
                    throw new NotImplementedException("Command has not exist in generator");
            }
        }

        /// <summary>
        /// Builds one item line. The fields are the name padded to 36, the VAT name, the unit
        /// price, a three-character unit, hsCode padded to 10 and a 20-character block. Then come
        /// the VAT percent, '*' with the quantity, and an optional discount. The name and hsCode
        /// pass through uncut when longer than their widths.
        /// </summary>
        private byte[][] AddItemToFiscalDocument<Value>(Value value)
        {
            ItemPrintData itemPrintData = (ItemPrintData)Convert.ChangeType(value, typeof(Value));

            string strhsCode = "".PadRight(20, ' ');
            // Empty when the discount percent is null or zero; 5.5 becomes ",5.5".
            string strDiscount = itemPrintData.DiscountPercent.GetValueOrDefault().ToString() == "0" ? "" : ("," + itemPrintData.DiscountPercent.GetValueOrDefault().ToString(CultureInfo.InvariantCulture));

            // Forces exactly three characters: "pcs" stays, "kg" becomes "kg " and "liter" becomes
            // "lit".
            itemPrintData.MeasureUnit = itemPrintData.MeasureUnit.Length > 3 ? itemPrintData.MeasureUnit.Substring(0, 3) : itemPrintData.MeasureUnit.PadRight(3, ' ');

            // Without an hsCode the block stays as 20 spaces.
            if (itemPrintData.hsCode.Length > 0)
            {
                // The text comes from ItemName; an ItemName longer than 20 characters is cut to
                // 20, a shorter one passes through PadRight.
                strhsCode = itemPrintData.ItemName.Length > 20 ?
                    itemPrintData.ItemName.Substring(0, 20) :
                    itemPrintData.ItemName.PadRight(20, ' ');
            }

            // SinglePrice must be set, because .Value throws InvalidOperationException otherwise.
            // A null Quantity leaves '*' with nothing after it.
            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.AddItemToFiscalDocument,
                    itemPrintData.ItemName.PadRight(36, ' ') + ";" +
                    itemPrintData.VAT.Name + ";" +
                    $"{itemPrintData.SinglePrice.Value.ToString(CultureInfo.InvariantCulture)};" +
                    itemPrintData.MeasureUnit + ";" +
                    itemPrintData.hsCode.PadRight(10, ' ') + ";" +
                    strhsCode + ";" +
                    $"{itemPrintData.VAT.Percent.ToString(CultureInfo.InvariantCulture)}"+
                    $"*{itemPrintData.Quantity?.ToString(CultureInfo.InvariantCulture)};"+
                    $"{strDiscount}"
                    ),
            };
        }

        /// <summary>
        /// Sends the constant leading fields "1;     0;0;1;" and six blank blocks of 30, 14 and
        /// four times 30 spaces. The sale number follows, right-padded with spaces to 15.
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument,  "1;     0;0;1;" +
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(14, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" +
                    unicSaleNumber.PadRight(15, ' '))
            };
        }

    }
}
