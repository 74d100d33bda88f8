/*
 * A printer service built on PlatformSpecificPrinterService that passes its command generator,
 * communicator, user-intervention callback, warning callback and mandatory-property service
 * unchanged to the base constructor. Shutdown runs from Dispose through Disconnect, which starts a
 * "Close" task, waits on all tasks and then closes the communicator. Receipt layout runs through
 * AddItemToNonFiscalReceipt, which uses numStrFormat for two-decimal amounts and the command
 * generator's VAT group labels. That method builds 40-character item rows and puts any prefix
 * comment lines from the template before them.
 */
using Common.Enums;
using Common.Helpers;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.Models.Templates;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PrinterService.BasePrinterServices
{
   internal class BaseSystemPrinterService:PlatformSpecificPrinterService
    {

        public BaseSystemPrinterService(PrinterService.Interfaces.IPrinterCommandsGenerator commandGenerator,
                               ICommunicator communicator, Func<string, string[], bool> userInterventionRequired,
                               Action<string, string[]> warningVisualizer,
                               PrinterService.Interfaces.IMandatoryPropertyPrinterService mandatoryProperty)
            : base(commandGenerator, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

        public override bool ThrowCommunicationException => throw new NotImplementedException();

        public override string[] DateTimeFormats => throw new NotImplementedException();

        public override string FirmwareDateTimeFormat => throw new NotImplementedException();

        public override int MaxResponseLength => throw new NotImplementedException();

        public override int MaxCommandLength => throw new NotImplementedException();

        public override int MaxCommandDataLength => throw new NotImplementedException();

        public override void Dispose()
        {
            // Disconnect runs first so the communicator is closed through the task sequence;
            // SuppressFinalize then tells the runtime that no finalizer needs to run for this
            // object.
            Disconnect();
            Debug.WriteLine("Dispose service");
            GC.SuppressFinalize(this);
        }

        protected virtual void Disconnect()
        {
           // Any exception from these three steps is only written to debug output, so Dispose
           // still reaches SuppressFinalize; if StartedTask or WaitEndAllTask throws,
           // communicator.Close is skipped.
           try
           {
               // The "Close" task is started before the wait and the communicator is closed only
               // after it, so the close is the last step in the sequence.
               StartedTask("Close", true);
               WaitEndAllTask();
               communicator.Close();
           }
           catch (Exception ex)
           {
               Debug.WriteLine(ex.Message);
           }
        }
            
        public override DateTime GetDateTime()
        {
            throw new NotImplementedException();
        }

        public override string[] GetJournal(DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }


        public override DateTime GetPrinterFirmwareDate()
        {
            throw new NotImplementedException();
        }

        public override string GetPrinterFirmwareRevision()
        {
            throw new NotImplementedException();
        }


        public override string GetPrinterFiscalMemoryNumber()
        {
            throw new NotImplementedException();
        }

        public override string GetPrinterSerialNumber()
        {
            throw new NotImplementedException();
        }


        public override FiscalResult MoneyTransfer(MoneyTransferEnum transferType, decimal amount, string clerkNumber, string password)
        {
            throw new NotImplementedException();
        }


        public override FiscalResult PrintDailyReport(bool isZReport)
        {
            throw new NotImplementedException();
        }

        public override bool PrintDiagnostics()
        {
            throw new NotImplementedException();
        }

        public override void PrintDocument<T>(T printData, SupportedDocumentsEnum supportedDocuments)
        {
            throw new NotImplementedException();
        }

        public override FiscalResult PrintDuplicate()
        {
            throw new NotImplementedException();
        }

        public override FiscalResult PrintFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            throw new NotImplementedException();
        }

        public override FiscalResult PrintNonFiscalReceipt<T>(PrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            throw new NotImplementedException();
        }

        public override FiscalResult PrintRefund<T>(RefundData<T> refundData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            throw new NotImplementedException();
        }

        public override void PrintReport<T>(ReportPrintData<T> printData, SupportedDocumentsEnum supportedDocuments = SupportedDocumentsEnum.Default)
        {
            throw new NotImplementedException();
        }

        public override FiscalResult PrintSummaryMonthReport(DateTime startDate, DateTime endDate)
        {
            throw new NotImplementedException();
        }

        public override bool SetDateTime(DateTime? date = null)
        {
            throw new NotImplementedException();
        }

        protected override ulong GetLastPrintedDocumentNumber()
        {
            throw new NotImplementedException();
        }


        protected override bool Initialize()
        {
            throw new NotImplementedException();
        }

        protected override bool InitializeProperti<Value>(Value value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the characters of s in reverse order, for example "abc" gives "cba"; a null s
        /// throws at ToCharArray.
        /// </summary>
        string Reverse(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }
        /// <summary>
        /// Formats a decimal or nullable decimal with two decimal places; any other type gives an
        /// empty string. A null nullable gives an empty string too, because the empty result of
        /// ToString is taken as null.
        /// </summary>
        protected string numStrFormat<dec>(dec value)
        {
            // The branch is chosen by the static type argument, not the runtime value, so a
            // decimal passed as object falls to the empty-string case.
            if (typeof(dec) == typeof(decimal?))
            {
                var type = typeof(dec);
                var realType = Nullable.GetUnderlyingType(type);

                // The nullable is turned into text and parsed back into its underlying decimal;
                // both steps use the current culture, so for example 12.5 gives "12.5" and then
                // 12.5 again.
                decimal? valuedec = string.IsNullOrEmpty(value.ToString()) ? null : (decimal?)Convert.ChangeType(value.ToString(), realType);
                // A null decimal? interpolated with a format gives an empty string; 12.5 gives
                // "12.50".
                return $"{valuedec:0.00}";
            }
            else if (typeof(dec) == typeof(decimal))
            {
                decimal dec1 = (decimal)Convert.ChangeType(value, typeof(dec));
                // The value itself is formatted, so for example 3 gives "3.00".
                return $"{value:0.00}";
            }
            else
                return string.Empty;
        }
        /// <summary>
        /// The result is the prefix comment lines, skipped for commentless items and wrapped to
        /// NonFiscalLineLenght by FormatComments, followed by one or two lines for the item itself.
        /// </summary>
        protected virtual List<string> AddItemToNonFiscalReceipt<T>(T item, Template template) where T : ItemPrintData
        {
            List<string> bPrinterLines = new List<string>();
            List<string> bPrinterLines1 = new List<string>();
            if (!item.IsCommentlessItem)
            {
                // The prefix comment lines gathered here come before the item lines in the
                // result; bPrinterLines1 is appended below.
                foreach (var comment in Helpers.PrintHelper<T>.FormatComments(item, NonFiscalLineLenght, template.Bodies.Where(t => t.Order == PrintOrderEnum.PreFix)))
                {
                    bPrinterLines.Add(comment);
                }
            }

            // For quantity 2 and unit price 1.5 this gives "2x1.50".
            var price1 = $"{item.Quantity}x{numStrFormat(item.SinglePrice)}";
            // The VAT label comes from commandGenerator.VATGroups at the item's VAT index, so an
            // index outside that collection throws; a price of 3 in group "B" gives "3.00 B".
            var price = $"{numStrFormat(item.Price)} {commandGenerator.VATGroups[item.VAT.Index]}";
            // A name shorter than 18 characters shares the row with the amounts. Tracing "Milk",
            // "2x1.50" and "3.00 B": the name is padded to 18 characters, price1 to 22 - 6 = 16,
            // and "3.00 B" ends the row at 40 characters. PadRight never truncates, so a price1
            // longer than its slot pushes the row past 40.
            if (item.ItemName.Length < 18)
            {

                string NewStrItem = item.ItemName.PadRight(18, ' ') + price1.PadRight(22 - price.Length, ' ') + price;
                List<string> NewItem = new List<string>(bPrinterLines);
                NewItem.Add(NewStrItem);
             bPrinterLines1.ForEach(fe => NewItem.Add(fe));
                return NewItem;
            }
            else
            {
                // A name of 18 or more characters goes on its own line untruncated, and the
                // amounts row then starts with 18 spaces so its columns match the one-line layout.
                List<string> NewItem = new List<string>(bPrinterLines);
                NewItem.Add(item.ItemName);
                string FormatedItem = "".PadRight(18, ' ') + price1.PadRight(22 - price.Length, ' ') + price;

                NewItem.Add(FormatedItem);
                bPrinterLines1.ForEach(fe => NewItem.Add(fe));
                return NewItem;
            }
        }

    }
}
