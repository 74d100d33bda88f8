/*
 * Runs the OS-printer jobs against a real CUPS queue named Receipts and reads back what was
 * printed. Each job goes through a service made by Service, which passes settings with a custom
 * Report template. PrintedText records the highest job id that lpstat lists, runs the job, waits
 * for cups-pdf to write that job's PDF under the user profile, and then turns the spooled job file
 * into text with pdftotext. All tests share the one queue and compare job ids before and after, so
 * their collection runs without parallelism.
 */
using Common.Interfaces;
using PrinterService;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Enums.SytemPrinters;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.SystemPrinters;
using PrinterService.Models.Templates;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace PrinterService.Tests
{
    /// <summary>
    /// Tests in this collection run one at a time; two jobs printed at once would let LastJob pick
    /// up another test's job id.
    /// </summary>
    [CollectionDefinition("CUPS", DisableParallelization = true)]
    public class CupsCollection { }

    /// <summary>The OS-printer jobs on the real CUPS host (.ci/run starts cupsd with the cups-pdf queue "Receipts").</summary>
    [Collection("CUPS")]
    public class SystemPrinterCupsTests
    {
        const string Queue = "Receipts";

        [Fact]
        public void TheCupsQueueIsListedAsAnOsPrinter()
        {
            var printer = PrinterServices.SupportedPrinters.Single(p => p.Name == Queue);

            Assert.Equal(SupportedPrintersEnum.SystemPrinter, printer.PrinterType);
            Assert.False(printer.IsFiscal);
            Assert.Contains(Queue, PrinterServices.SuportedSystemPrinterList());
        }

        [Fact]
        public void FiscalReceiptIsPrintedOnTheQueue()
        {
            using var service = Service();
            string text = PrintedText(() => service.PrintFiscalReceipt(Receipt()));

            // The pattern allows any run of spaces between name and amount because pdftotext
            // -layout keeps column padding; 2 x 1.50 gives Coffee 3.00.
            Assert.Matches(@"Coffee\s+3\.00", text);
            Assert.Matches(@"Croissant\s+2\.20", text);
        }

        [Fact]
        public void NonFiscalReceiptByFiscalDeviseIsPrintedOnTheQueue()
        {
            // In this variant PrinterName is null and the service comes from
            // GetFiscalDeviceServices, so the queue is named only through FiscalDevise.
            using var service = Service(byFiscalDevise: true);
            string text = PrintedText(() => service.PrintNonFiscalReceipt(Receipt()));

            Assert.Contains("Croissant", text);
        }

        [Fact]
        public void ZReportPrintsTheSumOfTheSalesAndClearsThem()
        {
            using var service = Service();
            // A first Z report clears any totals that earlier tests left, so the report below
            // counts only the two receipts that follow.
            service.PrintDailyReport(true);
            service.PrintFiscalReceipt(Receipt());
            service.PrintFiscalReceipt(Receipt(paid: 20.00m));   // 14.80 change

            string z = PrintedText(() => service.PrintDailyReport(true));
            string x = PrintedText(() => service.PrintDailyReport(false));

            // Each receipt totals 2 x 1.50 + 2.20 = 5.20, so two receipts give 10.40 even though
            // the second was paid with 20.00, and SALES 2.00 matches the two receipts. The X
            // report after the Z shows zeros, which proves the Z cleared them.
            Assert.StartsWith("Z\nSALES 2.00\nTOTAL 10.40", z);
            Assert.StartsWith("X\nSALES 0.00\nTOTAL 0.00", x);
            // After the reports, this checks for paydetails.config under the user profile.
            Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".Telbebex", "PrinterService", "paydetails.config")));
        }

        [Fact]
        public void CardTerminalDocumentIsPrintedOnTheQueue()
        {
            using var service = Service();
            // The card-terminal document prints the data from Card, so its merchant name and
            // masked card number must appear in the output.
            string text = PrintedText(() => service.PrintDocument(new TransactionPrintData(new Card(), "1", "1"), SupportedDocumentsEnum.BoricaTransaction));

            Assert.Contains("Corner Cafe", text);
            Assert.Contains("************1234", text);
        }

        [Fact]
        public void JobsAnOsPrinterHasNoneOfThrowNotImplemented()
        {
            using var service = Service();

            // These jobs have nothing to do on an OS printer, so the service throws instead of
            // printing.
            Assert.Throws<NotImplementedException>(() => service.PrintRefund(new RefundData<ItemPrintData>(Common.Enums.SupportedCountriesEnum.BG)));
            Assert.Throws<NotImplementedException>(() => service.PrintDiagnostics());
            Assert.Throws<NotImplementedException>(() => service.GetPrinterSerialNumber());
        }

        static IPrinterService Service(bool byFiscalDevise = false)
        {
            var settings = new SelectedSettingsDevice { FiscalDevise = Queue, PrinterName = byFiscalDevise ? null : Queue, UserName = "Operator 1", Language = new CultureInfo("en") };
            var report = new List<TemplateSemantic> { new TemplateSemantic { SemanticLine = SemanticLineEnum.Header, MacrosRow = new List<MacrosModel[]> {
                new[] { TemplateGenerator.GetMacros(AllMacrosEnum.ReportType) },
                new[] { TemplateGenerator.GetMacrosTxt("SALES "), TemplateGenerator.GetMacros(AllMacrosEnum.SalesQuantityReport) },
                new[] { TemplateGenerator.GetMacrosTxt("TOTAL "), TemplateGenerator.GetMacros(AllMacrosEnum.TotalAmountReport) } } } };
            // This Report template prints the report type, then SALES and TOTAL each followed by
            // its value, which is the layout the Z/X test expects at the start of the text.
            var mandatory = new BaseFiscalPrintSettings(settings, new Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>> { [SupportedDocumentsEnum.Report] = report });
            // Both factories get a null communicator and a userInterventionRequired that always
            // answers true.
            return byFiscalDevise
                ? PrinterServices.GetFiscalDeviceServices(mandatory, EncodingEnum.Windows1251, null, (t, m) => true, (t, m) => { })
                : PrinterServices.GetPrinterServices(mandatory, EncodingEnum.Windows1251, null, (t, m) => true, (t, m) => { });
        }

        static ExtendedPrintData<ItemPrintData> Receipt(decimal? paid = null)
        {
            var vat = new VATModel("1", "A", 20m);
            var receipt = new ExtendedPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "1", OperationNumber = 1 };
            receipt.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 2m, SinglePrice = 1.50m, VAT = vat });
            receipt.Items.Add(new ItemPrintData { ItemName = "Croissant", Quantity = 1m, SinglePrice = 2.20m, VAT = vat });
            // Without paid, the cash amount equals the Total of 5.20; Receipt(20.00m) pays more
            // than the total, which leaves change.
            receipt.TotalAmounts.Add(new TotalPrintHelper(paid ?? receipt.Total, PaymentEnum.Cash));
            return receipt;
        }

        /// <summary>Runs the job, waits for the new job of the queue to be done by cups-pdf and gives the text of the PDF it was sent.</summary>
        static string PrintedText(Action job)
        {
            int before = LastJob();
            job();
            int id = LastJob();
            Assert.True(id > before, "no new job in the CUPS queue");
            // For job 12, for example, this waits for PDF/receipt-job_12.pdf in the user profile.
            string output = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF", $"receipt-job_{id}.pdf");
            // Polls every 100 ms up to 300 times, about 30 seconds, before the assertion below
            // reports the missing file.
            for (int i = 0; i < 300 && !File.Exists(output); i++) Thread.Sleep(100);
            Assert.True(File.Exists(output), $"cups-pdf wrote no {output}");
            // The text is read from the job's spool file, named d plus the id padded to five
            // digits and -001, so job 12 reads d00012-001; the PDF is only waited for as the sign
            // that the job finished.
            return Run("pdftotext", $"-layout /var/spool/cups/d{id:00000}-001 -").Replace("\r", "");
        }

        /// <summary>
        /// Takes the highest number from lpstat lines that start with the queue name and a dash,
        /// across all jobs, or 0 when the queue has none.
        /// </summary>
        static int LastJob() => Regex.Matches(Run("lpstat", $"-W all -o {Queue}"), $@"^{Queue}-(\d+)", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(0).Max();

        static string Run(string file, string arguments)
        {
            // Standard output is read to the end before waiting, so a large output cannot fill the
            // pipe and leave the child blocked.
            using var process = Process.Start(new ProcessStartInfo(file, arguments) { RedirectStandardOutput = true });
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        /// <summary>
        /// Card is both the transaction and its merchant: Merchant returns this same instance.
        /// </summary>
        class Card : ITransactionPrintData, IMerchant
        {
            public IMerchant Merchant => this;
            public decimal Amount => 5.20m;
            public decimal CashBack => 0m;
            public string TerminalIdentification => "T1000001";
            public string CardNumber => "************1234";
            public string CardInterfaceText => "CHIP";
            public string TransactionTypeName => "SALE";
            public string SignatureNeedText => "";
            public string PaymentSystem => "VISA";
            public int TransactionNumber => 7;
            public DateTime TransactionDateTime => DateTime.Now;
            public string ReferenceNumber => "000123";
            public string AutorizationCode => "A1B2C3";
            public string MerchantIdentification => "M42";
            public string MerchantPhone => "";
            public string MerchantPostCode => "1000";
            public string MerchantTitle => "";
            public string MerchantAddress => "1 Main St";
            public string MerchantCity => "Sofia";
            public string MerchantName => "Corner Cafe";
        }
    }
}
