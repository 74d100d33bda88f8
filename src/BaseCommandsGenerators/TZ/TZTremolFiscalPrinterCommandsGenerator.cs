/*
 * Overrides three builders of the inherited generator: opening a fiscal receipt, adding a sale
 * line and opening a non-fiscal receipt. Each one returns a single frame from GenerateCommand, and
 * every field ends with a semicolon.
 */
using PrinterService.Enums;
using PrinterService.Models;
using System;
using System.Collections.Generic;

namespace PrinterService.BaseCommandsGenerators.TZ
{
    class TZTremolFiscalPrinterCommandsGenerator : TremolFiscalPrinterCommandsGenerator
    {
        public TZTremolFiscalPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        public override byte[][] OpenFiscalDocument(string clerkNumber, string password, string unicSaleNumber)
        {
            // Convert.ToInt32 throws on non-numeric input, and clerk numbers above 20 are
            // rejected. Parsing also drops leading zeros, so "07" is sent as "7".
            if (Convert.ToInt32(clerkNumber) > 20)
                throw new Exception("Max Number of operators is 20. Chek your clerk Number - " + clerkNumber);

            // After the clerk, the password and the fixed fields 0, 1 and 0 come six zero-filled
            // fields, 30, 30, 10, 30, 30 and 10 characters wide.
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, string.Format("{0};", Convert.ToInt32(clerkNumber))+
                    FormatPassword(password, 4) + ";0;1;0;" + "".PadRight(30, '0')+";" + "".PadRight(30, '0') + ";" + "".PadRight(10, '0') + ";"
                    +"".PadRight(30, '0') + ";" + "".PadRight(30, '0') + ";" + "".PadRight(10, '0') + ";")
            };
        }
        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            // Names longer than MaxGoodFiscalNameLength are cut to 36 characters, and shorter ones
            // are padded to 36 with spaces.
            if (goodName.Length > MaxGoodFiscalNameLength)
            {
                goodName = goodName.Substring(0, 36);
            }
            goodName = goodName.PadRight(36);

            // Price and quantity always use a dot as the decimal separator. A null quantity counts
            // as 1, so price 12.5 gives "12.50*1.000;".
            return new[]{
            GenerateCommand(PrinterCommandsEnum.AddItemToFiscalDocument,
                    goodName.PadRight(36,' ')+";"+string.Format("{0};", taxGroup)
                    + (price.ToString("0.00").Replace(',', '.')) + "*" + qtty.GetValueOrDefault(1m).ToString("0.000").Replace(',', '.') + ";")
            };
        }
        public override byte[][] OpenNonFiscalDocument(string clerkNumber, string password)
        {
            // Leading zeros are trimmed, so clerk "007" is sent as "7" and "000" becomes an empty
            // field.
            return new[]{GenerateCommand(PrinterCommandsEnum.OpenNonFiscalDocument,
                $"{clerkNumber.TrimStart('0')};{FormatPassword(password, 4)};") };
        }
    }
}
