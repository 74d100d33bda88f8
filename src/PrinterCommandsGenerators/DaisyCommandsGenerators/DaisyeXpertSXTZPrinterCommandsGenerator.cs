/*
 * Builds text commands for a fiscal printer model by overriding the payment and open-receipt
 * commands of DaisyFiscalPrinterCommandsGenerator and adding PLU sale, PLU programming and
 * Z-report requests. Each method checks its input, formats numbers with a dot as decimal
 * separator, and passes one command code and a parameter string to the inherited GenerateCommand.
 * The result comes back as a one-element array, or as an empty array when a programming code has
 * no branch.
 */
using Common.Helpers;
using Common.Resources;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.Models.TZDaisy;
using System;
using System.Globalization;

namespace PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators
{
    internal class DaisyeXpertSXTZPrinterCommandsGenerator : DaisyFiscalPrinterCommandsGenerator
    {
        public DaisyeXpertSXTZPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty)
        {
        }

        /// <summary>
        /// A zero amount sends only the tab, with no payment code. A positive amount appends the
        /// code for the mode and the amount in invariant culture. Unsupported modes and negative
        /// amounts throw before any command is built.
        /// </summary>
        public override byte[][] FiscalPayment(PaymentEnum paymentMode, decimal amount)
        {
            if (!SupportedPaymentTypes.ContainsKey(paymentMode))
            {
                throw new NotSupportedException($"{LocalizationService.GetValue("strNotSupported")} {EnumHelper<PaymentEnum>.GetName(paymentMode)}!");
            }

            if (amount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(amount));
            }

            return new byte[][]
             {
                GenerateCommand(PrinterCommandsEnum.FiscalPayment, $"\t{(amount !=0? string.Concat(SupportedPaymentTypes[paymentMode].ToString(),amount.ToString(CultureInfo.InvariantCulture)): string.Empty)}")
             };
        }


        public override byte[][] OpenFiscalDocument(string clerkNumber, string password)
        {
            // A clerk number above 20 is rejected, and Convert throws if it is not an integer.
            // Parsing also drops leading zeros, so clerk 03 with password 1 gives 3,1E.
            if (Convert.ToInt32(clerkNumber) > 20) throw new Exception("Max Number of operators is 20. Chek your clerk Number - " + clerkNumber);
            //11^1,2345E@
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.OpenFiscalDocument, $"{Convert.ToInt32(clerkNumber)},{password}E")
            };
        }



        /// <summary>
        /// The quantity gets three decimals, and a culture comma becomes a dot, so PLU 6 with
        /// quantity 1.5 gives 6*1.500.
        /// </summary>
        public byte[][] SaleByPLU(int PLU, decimal qty)
        {
            //201^6*1.000@
            return new byte[][]
            {
                GenerateCommand(PrinterCommandsEnum.SaleByPLU, $"{PLU}*{qty.ToString("0.000").Replace(',','.')}")
            };
        }


        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            // The command is read as PrinterCommandsEnum, and each branch casts the value to the
            // model it expects, so a value of another type makes the cast throw.
            PrinterCommandsEnum command = (PrinterCommandsEnum)Convert.ChangeType(comand, typeof(Command));

            SaleByPlusModel saleProduct;
            ProgrammingPLUModel setProduct;
            switch (command)
            {
                case PrinterCommandsEnum.SaleByPLU:
                    saleProduct = (SaleByPlusModel)Convert.ChangeType(value, typeof(Value));
                    return new byte[][] { GenerateCommand(PrinterCommandsEnum.SaleByPLU,
                    $"{saleProduct.PLUnumber}"+"*"+ saleProduct.Quantity.ToString("0.000").Replace(',','.') +"@"+ saleProduct.Price.ToString("0.00").Replace(',', '.')) };

                case PrinterCommandsEnum.Programming:
                    setProduct = (ProgrammingPLUModel)Convert.ChangeType(value, typeof(Value));
                    switch (setProduct.CodePLUEnum)
                    {
                        // Code, tax group and PLU number are joined, followed by price, name with
                        // CR, barcode, department plus one, fractional quantity and stock, so Dept
                        // 0 is sent as 1.
                        case SettingCodePLUEnum.P:
                            //P0003^13.99,ROZDIELNE,(CR+) BARCODE,Err-KOL,Tax,Package_TYPE,StockQty@ //Programming price
                            return new byte[][] { GenerateCommand(PrinterCommandsEnum.Programming
                            , $"{setProduct.CodePLUEnum.ToString() + setProduct.TaxGroup + $"{setProduct.PLUNum},"}" 
                            + $"{setProduct.Price.ToString("0.00").Replace(',', '.')+ ","}" 
                            + $"{setProduct.NamePLU + $"{setProduct.CR}"}"
                            + $"{setProduct.Barcode + ","}" 
                            + $"{(setProduct.Dept + 1) + ","}"
                            + $"{setProduct.FracQty + ","}"
                            + $"{setProduct.StockQty}") };

                        case SettingCodePLUEnum.D:
                            return new byte[][] { GenerateCommand(PrinterCommandsEnum.Programming, $"{setProduct.CodePLUEnum.ToString() + setProduct.PLUNum}") };
                    }
                    // Programming codes other than P and D end up here and return the empty array
                    // below.
                    break;
                case PrinterCommandsEnum.DailyReport: //create Z daily report
                    // A daily report goes out as ReportsByPLUs with parameter Z.
                    return new byte[][] { GenerateCommand(PrinterCommandsEnum.ReportsByPLUs, "Z") };
                default:
                    throw new Exception("Command not found in GenericPrinterCommand");

            }
            return new byte[0][];
        }
    }
}
