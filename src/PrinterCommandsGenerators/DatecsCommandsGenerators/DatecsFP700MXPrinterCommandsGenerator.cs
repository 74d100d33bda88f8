/*
 * Turns a command enum value and its argument into request payloads for a printer that takes JSON.
 * GenericPrinterCommand unboxes the command to Datecs700MXJSONCommandsEnum and hands the argument
 * to one private builder per case. Each builder casts the argument to the model it expects, fills
 * a request type from Models.DatecsJSON, serializes it with System.Text.Json and encodes the text
 * with the static encoding field, returning a one-element array. The PIN builder sends a padded
 * password instead of JSON, and Status sends nothing. The X-report free text is laid out in
 * 40-column lines whose labels and values are aligned by strGenerate.
 */
using Common.Encodings;
using PrinterService.BaseCommandsGenerators;
using PrinterService.Enums.CommandsEnum;
using PrinterService.Helpers;
using PrinterService.Models;
using PrinterService.Models.DatecsJSON;
using PrinterService.Printer.Results;
using System;
using System.Collections.Generic;
using System.Text;
using Datecs700MXJSONReq = PrinterService.Models.DatecsJSON.Datecs700MXJSONReq;
using Datecs700MXJSONRes = PrinterService.Models.DatecsJSON.Datecs700MXJSONRes;

namespace PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators
{
    internal class DatecsFP700MXPrinterCommandsGenerator : DatecsJSONBasePrinterCommandsGenerator
    {
        /// <summary>
        /// Created once and shared by every instance; each builder only reads it for its final
        /// GetBytes call.
        /// </summary>
        private static readonly BaseEncoding encoding = new Windows1252Encoding();

        public DatecsFP700MXPrinterCommandsGenerator(BasePropertyCommandGenerator baseProperty) : base(baseProperty) { }


        /// <summary>
        /// Command and Value are open generics so one entry point serves every command; the caller
        /// must pair each command with the Value type its builder casts to: Pin, Invoices and
        /// InvoicesRefunde with PrintData&lt;ItemPrintData&gt;, CashInOut with MoneyTransferModel,
        /// InvoicesCopy with a string, and FreeText with a reports Root.
        /// </summary>
        public override byte[][] GenericPrinterCommand<Command, Value>(Command comand, Value value)
        {
            // The boxed command is converted to its own type and then unboxed to
            // Datecs700MXJSONCommandsEnum; a command that cannot unbox to that enum throws
            // InvalidCastException before any case is tried.
            var concreteCommand = (Datecs700MXJSONCommandsEnum)Convert.ChangeType(comand, typeof(Command));

            switch (concreteCommand)
            {
                case Datecs700MXJSONCommandsEnum.Pin:
                    return PinModel(value);
                case Datecs700MXJSONCommandsEnum.InvoicesRefunde:
                    return InvoicesRefundeModel(value);
                case Datecs700MXJSONCommandsEnum.Status:
                    // Status needs no request body, so it yields an array holding no payloads
                    // rather than one empty payload.
                    return new byte[0][];
                case Datecs700MXJSONCommandsEnum.InvoicesCopy:
                    return InvoiceCopyModel(value);
                case Datecs700MXJSONCommandsEnum.Invoices:
                    return InvoiceModel(value);
                case Datecs700MXJSONCommandsEnum.Reports:
                    // Reports ignores value; the request is built from the current date alone.
                    return ReportsModel();
                case Datecs700MXJSONCommandsEnum.CashInOut:
                    return CashInOut(value);
                case Datecs700MXJSONCommandsEnum.FreeText:
                    return FreeTextModel(value);
                // Any enum member without a case here throws NotImplementedException.
                default: throw new NotImplementedException("Command has not exist in generator");
            }
        }

        /// <summary>
        /// Builds a refund invoice: one request item per PrintData item, a single cash payment for
        /// the whole total, and OperationNumber as relevantNumber.
        /// </summary>
        private byte[][] InvoicesRefundeModel<Value>(Value value)
        {
            var printData = new PrintData<ItemPrintData>();
            // The cast throws InvalidCastException unless value is a PrintData<ItemPrintData>.
            printData = (PrintData<ItemPrintData>)Convert.ChangeType(value, typeof(Value));
            var itemsList = new List<Models.DatecsJSON.Datecs700MXJSONReq.Item>();
            for (int i = 0; i < printData.Items.Count; i++)
            {
                itemsList.Add(
            new Models.DatecsJSON.Datecs700MXJSONReq.Item
            {
                discount = printData.Items[i].DiscountValue.ToString(),
                name = printData.Items[i].ItemName.Length < 42 ? printData.Items[i].ItemName : printData.Items[i].ItemName.Substring(0, 42),
                quantity = printData.Items[i].Quantity,
                unitPrice = printData.Items[i].SinglePrice,
                hsCode = printData.Items[i].hsCode != null ? printData.Items[i].hsCode : null,
                totalAmount = printData.Items[i].Quantity * printData.Items[i].SinglePrice,
            });
            }

            var invoice = new Models.DatecsJSON.Datecs700MXJSONReq.Invoice
            {
                cashier      = printData.UserName,
                ExemptionNumber = printData.UnicOperationNumber.Substring(printData.UnicOperationNumber.Length - 7, 7),
                invoiceType = (int)Datecs700MXJSONInvoiceType.Refund,
                items = itemsList,
                payment = new List<Models.DatecsJSON.Datecs700MXJSONReq.Payment>() { new Models.DatecsJSON.Datecs700MXJSONReq.Payment { amount = printData.TotalAmount, paymentType = (int)Datecs700MXJSONInvoicePaymentType.Cash } },
                relevantNumber = printData.OperationNumber.ToString(),
                transactionType = (int)Datecs700MXJSONInvoiceTransactionType.Normal,
            };
            // Default System.Text.Json options are used, so JSON property names are the model's
            // member names exactly as declared, including casing such as ExemptionNumber.
            var response = System.Text.Json.JsonSerializer.Serialize(invoice);
            return new byte[][] { encoding.GetBytes(response) };
        }

        /// <summary>
        /// Only a reports Root argument produces the X-report layout; for any other Value type,
        /// text stays empty and the empty string is encoded and returned as the single payload.
        /// </summary>
        private byte[][] FreeTextModel<Value>(Value value)
        {
            string text = string.Empty;
            if (typeof(Value) == typeof(Datecs700MXJSONRes.Reports.Root))
            {
                var reports = (Datecs700MXJSONRes.Reports.Root)Convert.ChangeType(value, typeof(Value));
                // The report is a fixed list of centered text lines, some bold: a title, today's
                // date, paid-in, paid-out, discount and cash figures, four VAT groups, invoice
                // totals and credit-note totals, separated by blank lines and 40-character rows of
                // underscores. Invoice count, turnover and VAT pass false to strGenerate and so
                // print without forced decimals, while the credit-note figures print with two.
                var freeText = new Models.DatecsJSON.Datecs700MXJSONReq.FreeText()
                {
                    lines = new List<Models.DatecsJSON.Datecs700MXJSONReq.Line> {
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
               // The date line always shows 00:00:00 as the time, because those zeros are literals
               // in the format string. Groups A to D read TaxRates[0] to TaxRates[3], so TaxRates
               // must hold at least four entries or indexing throws; group B prints only its net
               // value, while A, C and D also print their percentage with two decimals and their
               // VAT.
               alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                format = Datecs700MXJSONReq.format.Bold.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="X-REPORT"},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
               alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                format = Datecs700MXJSONReq.format.Bold.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="  "},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                format = Datecs700MXJSONReq.format.Bold.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="DATE: "+DateTime.Now.ToString("yyyy-MM-dd 00:00:00")},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="".PadLeft(40,'_')},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                          alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<int>("PAID IN",reports.paidInCount,false)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                             alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("",reports.paidInValue,true)},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
               alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                format = Datecs700MXJSONReq.format.Bold.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="  "},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<int>("PAID OUT",reports.paidOutCount,false)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                             alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("",reports.paidOutValue,true)},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
               alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                format = Datecs700MXJSONReq.format.Bold.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="  "},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<int>("DISCOUNT COUNT",reports.discountCount,false)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                             alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("DISCOUNT VALUE",reports.discountValue,true)},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
               alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                format = Datecs700MXJSONReq.format.Bold.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="  "},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                                 format = Datecs700MXJSONReq.format.Bold.ToString(),
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("CASH",reports.cash,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                                format = Datecs700MXJSONReq.format.Bold.ToString(),
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="DAILY TERNOVER, VAT"},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                                format = Datecs700MXJSONReq.format.Bold.ToString(),
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="VAT GROUP A="+reports.TaxRates[0].percent.ToString("0.00")+"%"},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                             alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("NET VALUE",reports.TaxRates[0].neto,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                             alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("VAT",reports.TaxRates[0].vat,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                          alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="".PadLeft(40,'_')},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                                format = Datecs700MXJSONReq.format.Bold.ToString(),
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="VAT GROUP B"},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                             alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("NET VALUE",reports.TaxRates[1].neto,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                          alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="".PadLeft(40,'_')},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                                format = Datecs700MXJSONReq.format.Bold.ToString(),
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="VAT GROUP C="+reports.TaxRates[2].percent.ToString("0.00")+"%"},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                             alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("NET VALUE",reports.TaxRates[2].neto,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                               alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("VAT",reports.TaxRates[2].vat,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                          alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="".PadLeft(40,'_')},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                                format = Datecs700MXJSONReq.format.Bold.ToString(),
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="VAT GROUP D="+reports.TaxRates[3].percent.ToString("0.00")+"%"},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                             alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("NET VALUE",reports.TaxRates[3].neto,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                         alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("VAT",reports.TaxRates[3].vat,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                          alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="".PadLeft(40,'_')},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                             alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                             format = Datecs700MXJSONReq.format.Bold.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="  "},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                          alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<int>("INVOICE COUNT",reports.receiptCount,false)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                        alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("TOTAL INVOICE TURNOVER",reports.TotalFromSales,false)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                            alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("TOTAL INVOICE VAT",reports.totalVat,false)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                          alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="".PadLeft(40,'_')},

                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                                alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("TOTAL CREDIT NOTES TURNOVER",reports.TotalFromSalesStorno,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                                alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value =strGenerate<double>("TOTAL CREDIT NOTES VAT",reports.totalVatStorno,true)},
                        new Models.DatecsJSON.Datecs700MXJSONReq.Line() {
                          alignment = Datecs700MXJSONReq.alignment.Center.ToString(),
                lineType = Datecs700MXJSONReq.lineType.Text.ToString(),
                value ="".PadLeft(40,'_')},




                    }
                };

                // The enum members were turned into their names with ToString, so the JSON carries
                // strings such as Center and Bold rather than numbers.
                text = System.Text.Json.JsonSerializer.Serialize(freeText);
            }
           return new byte[][] { encoding.GetBytes(text) };
        }
        /// <summary>
        /// Right-aligns value against a left label inside lenght columns, 40 by default: "CASH"
        /// with 12.5 formatted as "12.50" gets 40 − 4 − 5 = 31 spaces. When label and value
        /// together exceed lenght, PadLeft receives a negative width and throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string strGenerate<T>(string text,T value, bool isFormate,int lenght=40)
        {
            double doubleValue = 0;
            if (typeof(T) == typeof(int))
                doubleValue = Convert.ToDouble(Convert.ChangeType(value, typeof(T)));
            else
                doubleValue = (double)Convert.ChangeType(value, typeof(T));

            string valueString = string.Empty;
            // With isFormate true there are always two decimals (12.5 becomes "12.50"); with false
            // the default double text is used (12.5 stays "12.5", 3 becomes "3"). Both use the
            // current culture's decimal separator.
            if (isFormate)
                valueString = doubleValue.ToString("0.00");
            else
                valueString = doubleValue.ToString();
            return text + "".PadLeft(lenght - text.Length - valueString.Length, ' ') + valueString;
        }

        /// <summary>
        /// Requests an X report for a single day: start and end dates are both today in yyyy-MM-dd
        /// form, and the report type is the literal "x report".
        /// </summary>
        private byte[][] ReportsModel()
        {
         
            var reports = new Datecs700MXJSONReq.Reports
            {
                endDate = DateTime.Now.ToString("yyyy-MM-dd"),
                startDate = DateTime.Now.ToString("yyyy-MM-dd"),
                reportType = "x report"
              
            };
            var reportsString = System.Text.Json.JsonSerializer.Serialize(reports);
            return new byte[][] { encoding.GetBytes(reportsString) };
        }
        private byte[][] CashInOut<Value>(Value value)
        {
            // value must be a MoneyTransferModel; amount is copied as is, and the transfer enum is
            // sent as its integer value in operationType.
            var cashInOut = (MoneyTransferModel)Convert.ChangeType(value, typeof(Value));
            var cashInOutDatecs = new Datecs700MXJSONReq.CashIinOut
            {
                amount = cashInOut.amount,
                operationType = (int)cashInOut.moneyTransferEnum
            };
            string response = System.Text.Json.JsonSerializer.Serialize(cashInOutDatecs);
            return new byte[][] { encoding.GetBytes(response) };
        }
        /// <summary>
        /// Requests a copy of the invoice identified by the string value, which goes into
        /// relevantNumber; the invoice type sent is Refund, with a Normal transaction type.
        /// </summary>
        private byte[][] InvoiceCopyModel<Value>(Value value)
        {
            var invoiceCopy = (string)Convert.ChangeType(value, typeof(Value));
            var invoice = new Datecs700MXJSONReq.InvoiceCopy
            {
                invoiceType = (int)Datecs700MXJSONInvoiceType.Refund,
                relevantNumber = invoiceCopy,
                transactionType = (int)Datecs700MXJSONInvoiceTransactionType.Normal
            };

            var response = System.Text.Json.JsonSerializer.Serialize(invoice);
            return new byte[][] { encoding.GetBytes(response) };
            
        }

        /// <summary>
        /// The PIN goes out as plain text, not JSON: UserPassword is left-padded with zeros to four
        /// characters, so "7" becomes "0007", and a password of four or more characters is sent
        /// unchanged.
        /// </summary>
        private byte[][] PinModel<Value>(Value value)
        {
            // Unlike the other builders, this uses a direct (object) cast, which throws
            // InvalidCastException for any other Value type.
            var printData = (PrintData<ItemPrintData>)(object)value;

            return new byte[][] { encoding.GetBytes(printData.UserPassword.PadLeft(4, '0')) };
        }

        /// <summary>
        /// Builds a sale invoice the same way as the refund builder, except that items carry no
        /// totalAmount and no relevantNumber is set.
        /// </summary>
        private byte[][] InvoiceModel<Value>(Value value)
        {
            var printData = new PrintData<ItemPrintData>();
            printData = (PrintData<ItemPrintData>)(object)value;
            var itemsList = new List<Models.DatecsJSON.Datecs700MXJSONReq.Item>();
            for (int i = 0; i < printData.Items.Count; i++)
            {
                itemsList.Add(
            new Models.DatecsJSON.Datecs700MXJSONReq.Item
            {
                discount = printData.Items[i].DiscountValue.ToString() == "" ? null : printData.Items[i].DiscountValue.ToString(),
                name = printData.Items[i].ItemName.Length < 42 ? printData.Items[i].ItemName : printData.Items[i].ItemName.Substring(0, 42),
                quantity = printData.Items[i].Quantity,
                unitPrice = printData.Items[i].SinglePrice,
                hsCode = printData.Items[i].hsCode != null ? printData.Items[i].hsCode : null
            });
            }
            var invoice = new Models.DatecsJSON.Datecs700MXJSONReq.Invoice
            {
                
                cashier = printData.UserName,
                ExemptionNumber = printData.UnicOperationNumber.Substring(printData.UnicOperationNumber.Length - 7, 7),
                invoiceType = (int)Datecs700MXJSONInvoiceType.Sale,
                items = itemsList,
                payment = new List<Models.DatecsJSON.Datecs700MXJSONReq.Payment>() { new Models.DatecsJSON.Datecs700MXJSONReq.Payment { amount = printData.TotalAmount, paymentType = (int)Datecs700MXJSONInvoicePaymentType.Cash } },
                transactionType = (int)Datecs700MXJSONInvoiceTransactionType.Normal,
            };
          
            var response = System.Text.Json.JsonSerializer.Serialize(invoice);
            return new byte[][] { encoding.GetBytes(response) };
        }
    }
}
