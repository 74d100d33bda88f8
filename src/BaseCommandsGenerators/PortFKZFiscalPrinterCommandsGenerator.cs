/*
 * Adapts the Datecs X generator for a printer whose command data is a list of tab-terminated
 * fields. It sets its own non-fiscal line width, its own sale-line and subtotal payloads, and a
 * generic entry point that maps selected command codes to fixed or caller-supplied fields. Each
 * method builds one text payload and hands it to the inherited GenerateCommand, returning the
 * result as the only frame, or an empty frame array when a command builds nothing.
 */
using System;
using System.Globalization;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.Models.GenericCommand;

namespace PrinterService.BaseCommandsGenerators
{
    internal class PortFKZFiscalPrinterCommandsGenerator : DatecsXFiscalPrinterCommandsGenerator
    {
        public PortFKZFiscalPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty)
            : base(baseProperty)
        {
        }

        /// <summary>
        /// Allows 42 characters per non-fiscal line; other limits, such as MaxGoodFiscalNameLength,
        /// come from the Datecs X base.
        /// </summary>
        public override int NonFiscalLineLenght
        {
            get
            {
                return 42;
            }
        }

        public override byte[][] AddItemToFiscalDocument(string goodName, char taxGroup, decimal price, decimal? qtty, decimal discountPercent)
        {
            // The range runs from -100 to 100. A negative value and a positive one share the same
            // magnitude field and differ only in the isPercent flag: 1 for a negative percent (a
            // surcharge), 2 for a positive one (a discount), as on the Datecs X protocol.
            if (discountPercent < -100 || discountPercent > 100)
                throw new ArgumentOutOfRangeException(nameof(discountPercent));

            // Null, empty and whitespace-only names are rejected before truncation, while a name
            // longer than the limit is cut, not rejected.
            if (string.IsNullOrWhiteSpace(goodName))
                throw new ArgumentException(nameof(goodName));

            if (goodName.Length > MaxGoodFiscalNameLength)
            {
                goodName = goodName.Substring(0, MaxGoodFiscalNameLength);
            }

            // Example: name "Milk", group 'B', price 1.5, quantity 2 and discount 10 give
            // Milk\tB\t1.50\t2\t2\t10.00\t16\t\t. Rounding is to even, so a discount of 12.345 is
            // sent as 12.34.
            int isPercent = 0;
            if (discountPercent != 0)
                isPercent = discountPercent < 0 ? 1 : 2;

            // Field order is name, tax group, price with two decimals in invariant culture,
            // quantity, the isPercent flag, the absolute discount, 16, then an empty field. A null
            // quantity gives an empty field; a quantity is written in invariant culture too. A zero
            // discount leaves the discount field empty.
            return new byte[1][]
                {
                    GenerateCommand(
                        PrinterCommandsEnum.AddItemToFiscalDocument,
                        $"{goodName}\t" +
                        $"{taxGroup}\t" +
                        $"{price.ToString("0.00", CultureInfo.InvariantCulture)}\t" +
                        $"{qtty?.ToString(CultureInfo.InvariantCulture)}\t" +
                        $"{isPercent}\t" +
                        $"{(discountPercent == 0 ? string.Empty : Math.Round(Math.Abs(discountPercent), 2).ToString("0.00", CultureInfo.InvariantCulture))}\t" +
                        $"{16}\t" +
                        $"{""}\t"
                    )
                };
        }

        /// <summary>
        /// Sends the fields 1, 0, a flag and an amount. The flag is 0 for no discount, 3 for a
        /// negative value and 4 for a positive one. The amount is the absolute value rounded to two
        /// places, or empty at zero. Example: -5 gives 1\t0\t3\t5.00\t.
        /// </summary>
        public override byte[][] PrintSubTotal(decimal discount)
        {
            return new byte[1][]
                {
                    GenerateCommand(
                        PrinterCommandsEnum.SubTotal,
                        $"{1}\t" +
                        $"{0}\t" +
                        $"{((discount == 0) ? 0 : discount < 0 ? 3 : 4)}\t" +
                        $"{((discount == 0) ? string.Empty : Math.Round(Math.Abs(discount), 2).ToString("0.00", CultureInfo.InvariantCulture))}\t"
                    )
                };
        }

        /// <summary>
        /// The command is boxed, converted to its own type and then unboxed to PrinterCommandsEnum.
        /// A Command value that cannot be unboxed to that enum throws InvalidCastException before
        /// any case is chosen.
        /// </summary>
        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            PrinterCommandsEnum cm = (PrinterCommandsEnum)Convert.ChangeType(comand, typeof(Command));
            switch (cm)
            {
                // Returns no frames; the typed AddItemToFiscalDocument above is what builds sale
                // lines.
                case PrinterCommandsEnum.AddItemToFiscalDocument:
                    return new byte[0][];

                // A value that is not a string becomes null through the as cast, and null
                // concatenates as an empty string, so the payload is then just three tabs.
                case PrinterCommandsEnum.Programming:
                    return new byte[1][]
                        {
                            GenerateCommand(
                                PrinterCommandsEnum.Programming,
                                (value as string) +
                                "\t" +
                                "\t" +
                                "\t"
                            )
                        };

                // Needs an OpenReceiptModel: any other value leaves open null, and reading its
                // members throws NullReferenceException. UserCode goes through Convert.ToInt32, so
                // a code that the conversion cannot parse also throws.
                case PrinterCommandsEnum.OpenFiscalDocument:
                    OpenReceiptModel open = value as OpenReceiptModel;
                    return new byte[1][]
                        {
                            GenerateCommand(
                                PrinterCommandsEnum.OpenFiscalDocument,
                                $"{Convert.ToInt32(open.UserCode)}" + // user code
                                "\t" +
                                open.UserPassword + // user password
                                "\t" +
                                $"{open.OperationNumber}" +
                                "\t" +
                                $"{open.ReceiptType}" + // receipt type
                                "\t"
                            )
                        };

                // Ignores value and always sends 2 followed by two tabs.
                case PrinterCommandsEnum.PrintClientInformation:
                    return new byte[1][]
                        {
                            GenerateCommand(
                                PrinterCommandsEnum.PrintClientInformation,
                                $"{2}" +
                                "\t" +
                                "\t"
                            )
                        };

                // Unlike PrintSubTotal, this fixed form ignores value and always sends flag 4 with
                // an amount of 0.
                case PrinterCommandsEnum.SubTotal:
                    return new byte[1][]
                    {
                        GenerateCommand(
                            PrinterCommandsEnum.SubTotal,
                            $"{1}" +
                            "\t" +
                            $"{0}" +
                            "\t" +
                           $"{4}" +
                           "\t" +
                            $"{0}" +
                            "\t"
                        )
                    };

                // Both cases break out of the switch and end at the final empty return, just like
                // the default case, so they build no frames.
                case PrinterCommandsEnum.OpenFiscalInvoiceDocument:
                case PrinterCommandsEnum.OpenRefundFiscalDocument:
                    break;
                default:
                    return new byte[0][];
            }

            return new byte[0][];
        }
    }
}
