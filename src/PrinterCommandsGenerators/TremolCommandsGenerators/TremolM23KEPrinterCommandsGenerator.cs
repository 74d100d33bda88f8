/*
 * Extends TremolFiscalPrinterCommandsGenerator with its own item line and fiscal-document opening.
 * GenericPrinterCommand sends AddItemToFiscalDocument to a private builder and throws
 * NotImplementedException for anything else. The builder follows the G03 layout but drops the VAT
 * percent. It can append both a percent discount and an absolute discount.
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
    internal class TremolM23KEPrinterCommandsGenerator : TremolFiscalPrinterCommandsGenerator
    {
        public TremolM23KEPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// The generic command is converted to PrinterCommandsEnum; only item addition is
        /// supported.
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

        private byte[][] AddItemToFiscalDocument<Value>(Value value)
        {
            ItemPrintData itemPrintData = (ItemPrintData)Convert.ChangeType(value, typeof(Value));
            // Absolute discount: empty for null or zero, otherwise prefixed with ':', so 1.20
            // gives ":1.20".
            string strDiscount = itemPrintData.DiscountValueCalculated.GetValueOrDefault().ToString() == "0" ? "" : (":" + itemPrintData.DiscountValueCalculated.GetValueOrDefault().ToString(CultureInfo.InvariantCulture));

            string strhsCode = "".PadRight(20, ' ');
            // The percent discount uses ',' instead, so 10 gives ",10". With both discounts set,
            // the line ends ";,10:1.20".
            string strDiscountPercent = itemPrintData.DiscountPercent.GetValueOrDefault().ToString() == "0" ? "" : ("," + itemPrintData.DiscountPercent.GetValueOrDefault().ToString(CultureInfo.InvariantCulture));

            // Truncates or space-pads the unit to exactly three characters.
            itemPrintData.MeasureUnit = itemPrintData.MeasureUnit.Length > 3 ? itemPrintData.MeasureUnit.Substring(0, 3) : itemPrintData.MeasureUnit.PadRight(3, ' ');

            if (itemPrintData.hsCode.Length > 0)
            {
                // The text is taken from ItemName, as in G03.
                strhsCode = itemPrintData.ItemName.Length > 20 ?
                    itemPrintData.ItemName.Substring(0, 20) :
                    itemPrintData.ItemName.PadRight(20, ' ');
            }

            // Field order is: name padded to 36, VAT name, invariant-culture unit price, unit,
            // hsCode padded to 10, the 20-character block, '*' plus quantity, then the discounts.
            // SinglePrice must have a value, or .Value throws.
            return new byte[][] {
                this.GenerateCommand(
                    PrinterCommandsEnum.AddItemToFiscalDocument,
                    itemPrintData.ItemName.PadRight(36, ' ') + ";" +
                    itemPrintData.VAT.Name + ";" +
                    $"{itemPrintData.SinglePrice.Value.ToString(CultureInfo.InvariantCulture)};" +
                    itemPrintData.MeasureUnit + ";" +
                    itemPrintData.hsCode.PadRight(10, ' ') + ";" +
                    strhsCode + ";" +
                    $"*{itemPrintData.Quantity?.ToString(CultureInfo.InvariantCulture)};" +
                    $"{strDiscountPercent}" + 
                    $"{strDiscount}"
                    ),
            };
        }

        /// <summary>
        /// Keeps only the last two characters of clerkNumber, so "0012" gives "12". An empty or
        /// one-character clerk number makes Substring throw ArgumentOutOfRangeException. The
        /// password is space-padded to 6 and followed by "0;1;". Then come blank blocks of 30, 11
        /// and four times 30 spaces, each closed by ';'.
        /// </summary>
        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, 
                    clerkNumber.Substring(clerkNumber.Length -2, 2) + ";" +
                    password.PadRight(6,' ') + ";0;1;"+
                    "".PadRight(30,' ') + ";" +
                    "".PadRight(11,' ') + ";" +
                    "".PadRight(30, ' ') + ";"+
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" +
                    "".PadRight(30, ' ') + ";" 
                    )
            };
        }
    }
}
