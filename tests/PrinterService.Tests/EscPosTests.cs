/*
 * Drives receipt printers without fiscal memory (ESC/POS brands and Datecs DPP) through the
 * service PrinterServices selects, and reads the lines recorded by the EscPosPrinter object that
 * StandIns.For returns. Each Service call builds settings from the model name and optional
 * templates, creates the device from the settings' device configuration and passes both in with
 * CP866 encoding. Tests check line layout, feeds and cuts, template use, paper errors and the
 * refusal of every fiscal operation.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Resources;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Enums.SytemPrinters;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
using PrinterService.Models.SystemPrinters;
using PrinterService.Models.Templates;
using Stubs.Devices;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace PrinterService.Tests
{
    /// <summary>Receipt printers without fiscal memory (ESC/POS, Datecs DPP) on the EscPosPrinter stand-in.</summary>
    public class EscPosTests
    {
        static IPrinterService Service(string model, out EscPosPrinter device, SupportedCountriesEnum country = SupportedCountriesEnum.Bulgaria,
            Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>> templates = null)
        {
            // Country defaults to Bulgaria; the model name doubles as the printer name.
            var settings = new SelectedSettingsDevice { FiscalDevise = model, PrinterName = model, SupportedCountriesEnum = country, UserNumber = "1", UserPassword = "0", UserName = "Operator 1" };
            var mandatory = new BaseFiscalPrintSettings(settings, templates);
            device = (EscPosPrinter)StandIns.For(mandatory.SelectedDeviceConfiguration);
            // The first callback always answers true and the second does nothing, so no test here
            // waits on the operator.
            return PrinterServices.GetFiscalDeviceServices(mandatory, EncodingEnum.CP866, device, (t, m) => true, (t, m) => { });
        }

        static ExtendedPrintData<ItemPrintData> Receipt()
        {
            // A 20% group named with a Cyrillic letter; the items also have Cyrillic names.
            var vat = new VATModel("1", "А", 20m);
            var receipt = new ExtendedPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "0", UserName = "Operator 1", OperationNumber = 1 };
            receipt.Items.Add(new ItemPrintData { ItemName = "Кафе", Quantity = 2m, SinglePrice = 1.50m, VAT = vat });
            receipt.Items.Add(new ItemPrintData { ItemName = "Кроасан", Quantity = 1m, SinglePrice = 2.20m, VAT = vat });
            receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, PaymentEnum.Cash));
            return receipt;
        }

        [Fact]
        public void NonFiscalReceiptPrintsItsLinesThenFeedsAndCuts()
        {
            using var service = Service("Citizen Generic 48", out var device);

            var result = service.PrintNonFiscalReceipt(Receipt());

            Assert.Equal(0UL, (ulong)result.ReceiptNumber);
            // In the 48-column layout each item line fills the whole width, with the name at the
            // left and the amount and VAT letter at the right.
            Assert.Contains(device.Recorded, l => l.StartsWith("Кафе") && l.EndsWith("3.00 Б") && l.Length == 48);
            Assert.Contains(new string('-', 48), device.Recorded);
            Assert.Contains(device.Recorded, l => l.StartsWith(LocalizationService.GetValue("strTotal")) && l.EndsWith(" 5.20"));
            // Each non-fiscal job ends with four feeds and a cut.
            Assert.Equal(new[] { "FEED", "FEED", "FEED", "FEED", "CUT" }, device.Recorded.TakeLast(5));

            // A plain PrintData without totals or payments must still print its item lines.
            var plain = new PrintData<ItemPrintData> { UserNumber = "1", UserPassword = "0", UserName = "Operator 1" };   // not an ExtendedPrintData
            plain.Items.AddRange(Receipt().Items);
            device.Recorded.Clear();
            service.PrintNonFiscalReceipt(plain);
            Assert.Contains(device.Recorded, l => l.StartsWith("Кафе") && l.EndsWith("3.00 Б"));
        }

        [Fact]
        public void DuplicateReprintsTheLastReceipt()
        {
            using var service = Service("Epson Generic 40", out var device);
            service.PrintNonFiscalReceipt(Receipt());
            var first = device.Recorded.ToList();

            service.PrintDuplicate();

            var again = device.Recorded.Skip(first.Count).ToList();
            // The reprint repeats exactly as many lines as the first print, with the same item
            // lines.
            Assert.Equal(first.Count, again.Count);
            Assert.Equal(first.Where(l => l.StartsWith("Кафе")), again.Where(l => l.StartsWith("Кафе")));
            Assert.Equal("CUT", again.Last());
        }

        [Fact]
        public void ReportPrintsItsNameAndItemsThenFeedsAndCuts()
        {
            var own = new List<TemplateSemantic> { new TemplateSemantic { SemanticLine = SemanticLineEnum.Header, MacrosRow = new List<MacrosModel[]> { new[] { TemplateGenerator.GetMacrosTxt("OWN") } } } };
            // Builds settings for the same model with its own Report template, which the service
            // built below does not receive.
            new BaseFiscalPrintSettings(new SelectedSettingsDevice { FiscalDevise = "Zonerich Generic 40" },
                new Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>> { [SupportedDocumentsEnum.Report] = own });   // another caller's template stays with its settings
            using var service = Service("Zonerich Generic 40", out var device);
            var report = new ReportPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "0", ReportName = "Sales" };
            report.Items.AddRange(Receipt().Items);

            service.PrintReport(report);

            // Index 1 holds the centred report name, so the default report template is the one in
            // use.
            Assert.Equal("Sales", device.Recorded[1].Trim());
            Assert.Contains(device.Recorded, line => line.StartsWith("Кафе") && line.EndsWith("3.00 Б"));
            Assert.Contains(device.Recorded, line => line.StartsWith("Кроасан") && line.EndsWith("2.20 Б"));
            Assert.Equal("CUT", device.Recorded.Last());
        }

        class Slip : ITransactionPrintData, IMerchant
        {
            /// <summary>
            /// The slip serves as its own merchant, so one object supplies both interfaces.
            /// </summary>
            public IMerchant Merchant => this;
            public decimal Amount => 12.34m;
            public decimal CashBack => 0m;
            public string TerminalIdentification => "T0001";
            public string CardNumber => "************1234";
            public string CardInterfaceText => "CHIP";
            public string TransactionTypeName => "ПОКУПКА";
            /// <summary>
            /// Signature text, phone and title are left empty.
            /// </summary>
            public string SignatureNeedText => "";
            public string PaymentSystem => "VISA";
            public int TransactionNumber => 7;
            public DateTime TransactionDateTime => DateTime.Now;
            public string ReferenceNumber => "REF42";
            public string AutorizationCode => "AUTH99";
            public string MerchantIdentification => "M0001";
            public string MerchantPhone => "";
            public string MerchantPostCode => "1000";
            public string MerchantTitle => "";
            public string MerchantAddress => "ул. Витоша 1";
            public string MerchantCity => "София";
            public string MerchantName => "Кафене Ъгъла";
        }

        [Fact]
        public void CardTerminalSlipPrintsOnTheDppAfterItsAcknowledgements()
        {
            using var service = Service("Datecs DPP-350C", out var device);

            service.PrintDocument(new TransactionPrintData(new Slip(), "1", "0"), SupportedDocumentsEnum.BoricaTransaction);

            // The DPP records a reset and a clock line before the slip's content.
            Assert.Equal("RESET", device.Recorded[0]);
            Assert.StartsWith("CLOCK ", device.Recorded[1]);
            Assert.Contains(device.Recorded, l => l.Trim() == "Кафене Ъгъла");
            Assert.Contains(device.Recorded, l => l.Contains("T0001") && l.Contains("M0001"));
            Assert.Contains(device.Recorded, l => l.Contains("AUTH99") && l.Contains("REF42"));

            var own = new List<TemplateSemantic> { new TemplateSemantic { SemanticLine = SemanticLineEnum.Header, MacrosRow = new List<MacrosModel[]> {
                new[] { TemplateGenerator.GetMacrosTxt("No "), TemplateGenerator.GetMacros(AllMacrosEnum.PinPadTransactionNumber) },
                new[] { TemplateGenerator.GetMacrosTxt("User "), TemplateGenerator.GetMacros(AllMacrosEnum.PinPadUserNumber) } } } };
            // With its own header template, the first two lines become the literal texts followed
            // by transaction number 7 and user number 1 from the print data.
            using var epson = Service("Epson Generic 40", out var printer, templates: new Dictionary<SupportedDocumentsEnum, List<TemplateSemantic>> { [SupportedDocumentsEnum.BoricaTransaction] = own });
            epson.PrintDocument(new TransactionPrintData(new Slip(), "1", "0"), SupportedDocumentsEnum.BoricaTransaction);
            Assert.Equal(new[] { "No 7", "User 1" }, printer.Recorded.Take(2));
        }

        [Fact]
        public void GenericDocumentPrintsTheCallersNameNumberAndTotal()
        {
            using var service = Service("Epson Generic 40", out var device);
            var document = Receipt();
            document.DocumentName = "Delivery note";
            document.DocumentNumber = "42";

            service.PrintDocument(document, SupportedDocumentsEnum.Default);

            Assert.Contains(device.Recorded, line => line.Trim() == "Delivery note");
            Assert.Contains(device.Recorded, line => line.TrimEnd().EndsWith("42"));
            // The total is matched in invariant culture format, here 5.20.
            Assert.Contains(device.Recorded, line => line.TrimEnd().EndsWith(document.Total.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void DppOutOfPaperStopsTheJobWithItsMessage()
        {
            using var service = Service("Datecs DPP-250", out var device);
            device.PaperOut = true;

            // The paper-out status stops the job with both the paper text and the common error
            // text in one message.
            var error = Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintNonFiscalReceipt(Receipt()));

            Assert.Contains(LocalizationService.GetValue("strNoPaperLeft"), error.Message);
            Assert.Contains(LocalizationService.GetValue("strCommonErrorPreventingCommandFromExecuting"), error.Message);
            // The check runs before anything is printed.
            Assert.Empty(device.Recorded);
        }

        [Fact]
        public void FiscalJobsAreRefused()
        {
            using var service = Service("3Logic A80", out var device);
            var refund = new RefundData<ItemPrintData>(SupportedCountriesEnum.Bulgaria) { UserNumber = "1", UserPassword = "0", ReceiptNumber = "1", ReceiptDate = DateTime.Now };
            Action[] jobs =
            {
                () => service.PrintFiscalReceipt(Receipt()), () => service.PrintRefund(refund), () => service.PrintDailyReport(false),
                () => service.PrintDailyReport(true), () => service.PrintDiagnostics(), () => service.GetDateTime(), () => service.SetDateTime(DateTime.Now),
                () => service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "0"), () => service.PrintSummaryMonthReport(DateTime.Today.AddDays(-30), DateTime.Today),
                () => service.GetJournal(DateTime.Today.AddDays(-1), DateTime.Today), () => service.GetPrinterSerialNumber(), () => service.GetPrinterFiscalMemoryNumber(),
                () => service.GetPrinterFirmwareRevision(), () => service.GetPrinterFirmwareDate(),
            };

            foreach (var job in jobs)
                Assert.Equal(LocalizationService.GetValue("strNotSupportedFunction"), Assert.Throws<NotSupportedException>(job).Message);
            Assert.Empty(device.Recorded);
        }

        [Fact]
        public void EachGenericBrandIsFoundByItsOwnName()
        {
            // Four brands at two widths give eight names.
            var names = new[] { "Epson", "Citizen", "Star", "Zonerich" }.SelectMany(b => new[] { b + " Generic 40", b + " Generic 48" }).ToArray();

            var types = names.Select(PrinterServices.GetSupportedPrinterEnumByName).ToArray();

            // All eight names resolve to distinct printer types, and none falls back to the system
            // printer.
            Assert.Equal(names.Length, types.Distinct().Count());
            Assert.DoesNotContain(SupportedPrintersEnum.SystemPrinter, types);
        }
    }
}
