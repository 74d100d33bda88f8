/*
 * Runs the classic Datecs jobs through the printer service against the simulated DatecsDevice and
 * checks the recorded printout, the raw requests and the device counters. Service picks the model
 * from PrinterServices.SupportedPrinters, keeps its device in the field for the assertions and
 * installs an ask callback that records the question and declines. Receipt builds a 5.20 two-item
 * sale in the given VAT group, paid in one amount. Besides the shared jobs, these tests cover a
 * receipt discount, free-form reports and documents, the journal read-back and split payments.
 */
using Common.Enums;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
using Stubs.Devices;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace PrinterService.Tests
{
    /// <summary>The Datecs classic family's jobs through PrinterServices on the Frame A stand-in.</summary>
    public class DatecsTests
    {
        /// <summary>
        /// Replaced on each Service call; a test that calls Service several times reads only the
        /// newest device.
        /// </summary>
        DatecsDevice device;
        readonly List<string> asked = new List<string>();

        /// <summary>
        /// The default is the DP-25 for Bulgaria; an unknown model name makes First throw.
        /// </summary>
        IPrinterService Service(string model = "Datecs DP-25", SupportedCountriesEnum country = SupportedCountriesEnum.BG)
        {
            device = (DatecsDevice)StandIns.For(PrinterServices.SupportedPrinters.First(p => p.Name == model));
            // Returning false makes every operator question a refusal, which the status test
            // relies on.
            return Caller.Service(model, device, country, (title, messages) => { asked.AddRange(messages); return false; });
        }

        static ExtendedPrintData<ItemPrintData> Receipt(VATModel vat, PaymentEnum payment = PaymentEnum.Cash)
        {
            var receipt = new ExtendedPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "1", UserName = "Operator 1", OperationNumber = 1 };
            // 3.00 here plus 2.20 gives the 5.20 that TotalAmounts is fixed to below.
            receipt.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 2m, SinglePrice = 1.50m, VAT = vat });
            receipt.Items.Add(new ItemPrintData { ItemName = "Croissant", Quantity = 1m, SinglePrice = 2.20m, VAT = vat });
            receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, payment));
            return receipt;
        }

        static VATModel Bg => PrinterServices.SupportedVATGroups[SupportedCountriesEnum.BG][0];

        [Fact]
        public void FiscalReceiptSellsPaysAndClosesAsTheNextDocument()
        {
            using var service = Service();
            var receipt = Receipt(Bg);
            // Added after the payment was fixed, so the total stays 5.20; the assertions expect
            // its text exactly once.
            receipt.Items.Add(new ItemPrintData { ItemName = "Gift wrap", Quantity = 3m, SinglePrice = 0.10m, VAT = receipt.Items[0].VAT, IsFakeItem = true });   // its text only, once
            var result = service.PrintFiscalReceipt(receipt);

            // A fresh device reports DT000001 and 02000001 and numbers its first fiscal document
            // 101.
            Assert.Equal(("DT000001", "02000001", 101UL, 5.20m), (result.DeviceNumber, result.FiscalMemoryNumber, result.ReceiptNumber, result.TotalReceipt));
            Assert.Single(device.Recorded, l => l.Contains("3.000 x 0.10"));
            Assert.Equal(new[] { "SALE Coffee 3.00 Б", "SALE Croissant 2.20 Б", "SUBTOTAL 5.20", "PAYMENT P 5.20", "END FISCAL RECEIPT 5.20" },
                device.Recorded.Where(l => l.StartsWith("SALE") || l.StartsWith("SUB") || l.StartsWith("PAY") || l.StartsWith("END")));
            Assert.Equal(101, device.LastDocument);
            Assert.False(device.FiscalReceiptOpen);
        }

        [Fact]
        public void AReceiptLevelDiscountClosesTheReceiptAtTheDiscountedTotal()
        {
            using var service = Service();
            // DiscountPercent on the receipt applies to the whole sale, not to one item.
            var receipt = new ExtendedPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "1", UserName = "Operator 1", OperationNumber = 1, DiscountPercent = 10m };
            receipt.Items.Add(new ItemPrintData { ItemName = "Cheese", Quantity = 1m, SinglePrice = 13.34m, VAT = Bg });
            receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, PaymentEnum.Cash));

            // 13.34 less 10% is 12.006, rounded to 12.01; subtotal, payment and close all use that
            // figure.
            Assert.Equal(12.01m, service.PrintFiscalReceipt(receipt).TotalReceipt);
            Assert.Equal(new[] { "SUBTOTAL 12.01", "PAYMENT P 12.01", "END FISCAL RECEIPT 12.01" },
                device.Recorded.Where(l => l.StartsWith("SUB") || l.StartsWith("PAY") || l.StartsWith("END")));
        }

        [Fact]
        public void ReportPrintsTheCallersItemsOnANonFiscalReceipt()
        {
            using var service = Service();
            // ReportName prints as a text line, and the items are the two sale lines from Receipt.
            var report = new ReportPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "1", ReportName = "Shelf count 12B" };
            report.Items.AddRange(Receipt(Bg).Items);

            service.PrintReport(report);

            Assert.Equal("NON-FISCAL RECEIPT", device.Recorded.First());
            Assert.Contains(device.Recorded, line => line.Contains("Shelf count 12B"));
            // No property name of the data type may appear, so the report prints values rather
            // than a dump of the object.
            var propertyNames = typeof(ExtendedPrintData<ItemPrintData>).GetProperties().Select(p => p.Name).ToArray();
            Assert.DoesNotContain(device.Recorded, line => propertyNames.Any(line.Contains));
            // Each item line begins with the name and ends with amount and VAT letter: 2 × 1.50
            // shows as 3.00 Б.
            Assert.Contains(device.Recorded, line => line.StartsWith("Coffee") && line.EndsWith("3.00 Б"));
            Assert.Contains(device.Recorded, line => line.StartsWith("Croissant") && line.EndsWith("2.20 Б"));
            Assert.Equal("END NON-FISCAL", device.Recorded.Last());
        }

        [Fact]
        public void DocumentPrintsTheCallersDataAndAnUnknownTypeIsRefusedBeforePrinting()
        {
            using var service = Service();
            var document = Receipt(Bg);
            document.DocumentNumber = "42";

            // Generic is a known document type; its number 42 and total 5.20 appear in the
            // printout.
            service.PrintDocument(document, SupportedDocumentsEnum.Generic);

            Assert.Contains(device.Recorded, line => line.Contains("42"));
            Assert.Contains(device.Recorded, line => line.EndsWith("5.20"));
            device.Recorded.Clear();
            // An undefined type throws KeyNotFoundException before any line is printed.
            Assert.Throws<KeyNotFoundException>(() => service.PrintDocument(document, (SupportedDocumentsEnum)99));
            Assert.Empty(device.Recorded);
        }

        [Fact]
        public void EveryClassicModelPrintsAReceipt()
        {
            // Each model gets a fresh device, so every one must number its receipt 101 and pay
            // cash with code P.
            foreach (var model in new[] { "Datecs DP-05", "Datecs DP-150", "Datecs DP-25", "Datecs DP-35", "Datecs FMP-10", "Datecs FP-550", "Datecs FP-650",
                                          "Datecs FP-700", "Datecs FP-800", "Datecs WP-50", "Datecs FP-2000", "Datecs SK1-21F", "Datecs SK1-31F" })
            {
                using var service = Service(model);
                Assert.Equal(101UL, service.PrintFiscalReceipt(Receipt(Bg)).ReceiptNumber);
                Assert.Contains("PAYMENT P 5.20", device.Recorded);
            }
        }

        [Fact]
        public void RefundOpensARefundReceiptForTheOriginal()
        {
            using var service = Service();
            var refund = new RefundData<ItemPrintData>(SupportedCountriesEnum.BG) { UserNumber = "1", UserPassword = "1", OperationNumber = 1, ReceiptNumber = "42", ReceiptDate = DateTime.Now, Reason = RefundReasonEnum.Return };
            refund.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 1m, SinglePrice = 1.50m, VAT = Bg });
            refund.TotalAmounts.Add(new TotalPrintHelper(refund.Total, PaymentEnum.Cash));

            Assert.Equal(101UL, service.PrintRefund(refund).ReceiptNumber);
            Assert.StartsWith("REFUND RECEIPT", device.Recorded[0]);
            // The refund refers to receipt 42, and the opening line must contain it as 0999999942.
            Assert.Contains("0999999942", device.Recorded[0]);
            Assert.Contains("SALE Coffee 1.50 Б", device.Recorded);
            Assert.Equal("END FISCAL RECEIPT 1.50", device.Recorded.Last());
        }

        [Fact]
        public void NonFiscalReceiptPrintsTextBetweenOpenAndClose()
        {
            using var service = Service();
            service.PrintNonFiscalReceipt(Receipt(Bg));

            Assert.Equal("NON-FISCAL RECEIPT", device.Recorded.First());
            Assert.Equal("END NON-FISCAL", device.Recorded.Last());
            Assert.Contains(device.Recorded, l => l.Contains("Coffee"));
            // After the close no non-fiscal receipt is left open.
            Assert.False(device.NonFiscalOpen);
        }

        [Fact]
        public void XAndZReportsPrintTheDayAndZClosesIt()
        {
            using var service = Service();
            service.PrintFiscalReceipt(Receipt(Bg));
            service.PrintDailyReport(false);
            var z = service.PrintDailyReport(true);

            Assert.Equal(new[] { "X REPORT total 5.20", "Z REPORT total 5.20" }, device.Recorded.Where(l => l.Contains("REPORT total")));
            // Receipt 101 is followed by Z 102, so only the Z report advances the counter.
            Assert.Equal((1, 102), (device.ZReports, device.LastDocument));
            Assert.Equal(102UL, z.ReceiptNumber);
        }

        [Fact]
        public void DateTimeIsReadFromTheDeviceAndSetWhenOff()
        {
            using var service = Service();
            device.Clock = new DateTime(2024, 3, 5, 14, 30, 0);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), service.GetDateTime(), TimeSpan.FromSeconds(2));

            Assert.True(service.SetDateTime(DateTime.Now));
            Assert.Equal(DateTime.Now, device.Clock, TimeSpan.FromSeconds(2));
            // The time is set through a 0x3D request.
            Assert.Contains(device.Requests, r => r.Command == 0x3D);
        }

        [Fact]
        public void DiagnosticsPrintsOnTheDevice()
        {
            using var service = Service();
            Assert.True(service.PrintDiagnostics());
            // The one line holds the short model name and the serial number.
            Assert.Equal("DIAGNOSTICS DP-25 DT000001", Assert.Single(device.Recorded));
        }

        [Fact]
        public void FirmwareDateAndRevisionComeFromTheInfoReply()
        {
            using var service = Service();
            // A fresh device's info reply gives 19 November 2013 10:00 and revision 1.00BG.
            Assert.Equal(new DateTime(2013, 11, 19, 10, 0, 0), service.GetPrinterFirmwareDate());
            Assert.Equal("1.00BG", service.GetPrinterFirmwareRevision());
        }

        [Fact]
        public void SerialAndFiscalMemoryNumbersComeFromTheDevice()
        {
            using var service = Service();
            device.SerialNumber = "DT123456";
            device.FiscalMemoryNumber = "02654321";
            Assert.Equal(("DT123456", "02654321"), (service.GetPrinterSerialNumber(), service.GetPrinterFiscalMemoryNumber()));
        }

        [Fact]
        public void MoneyInAndOutAreRecordedWithTheirSign()
        {
            using var service = Service();
            Assert.Equal(10m, service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "1").TotalReceipt);
            Assert.Equal(-5m, service.MoneyTransfer(MoneyTransferEnum.CashOut, 5m, "1", "1").TotalReceipt);
            // Both lines print positive amounts; the sign of a cash out shows only in
            // TotalReceipt.
            Assert.Equal(new[] { "CASH IN 10.00", "CASH OUT 5.00" }, device.Recorded);
        }

        [Fact]
        public void PeriodReportCoversTheDateRange()
        {
            using var service = Service();
            service.PrintSummaryMonthReport(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            // Dates print as ddMMyy.
            Assert.Equal("PERIOD REPORT 010324 - 310324", Assert.Single(device.Recorded));
        }

        [Fact]
        public void JournalReadsBackTheDaysRecords()
        {
            using var service = Service();
            service.PrintFiscalReceipt(Receipt(Bg));
            var journal = service.GetJournal(DateTime.Today, DateTime.Today);

            // The journal's first line carries number 100, and the receipt's lines carry 101, each
            // number followed by a comma.
            Assert.StartsWith("100,", journal[0]);
            Assert.Contains(journal, l => l.StartsWith("101,") && l.EndsWith(",SALE Coffee 3.00 Б"));
            // One journal line per non-blank printed line plus one more, so the read-back covers
            // all of today's printout.
            Assert.Equal(device.Recorded.Count(l => l.Trim().Length > 0) + 1, journal.Length);
            // A range without documents yields an empty array rather than an error.
            Assert.Empty(service.GetJournal(DateTime.Today.AddDays(-9), DateTime.Today.AddDays(-8)));
        }

        [Fact]
        public void DuplicateReprintsTheLastReceipt()
        {
            using var service = Service();
            service.PrintFiscalReceipt(Receipt(Bg));
            Assert.NotNull(service.PrintDuplicate());
            Assert.Equal("DUPLICATE OF RECEIPT 101", device.Recorded.Last());
        }

        [Fact]
        public void PaymentCodesAndVatLettersFollowTheCountry()
        {
            using (var service = Service())
                service.PrintFiscalReceipt(Receipt(Bg, PaymentEnum.WithCreditCard));
            // On this family credit card prints as payment code N.
            Assert.Contains("PAYMENT N 5.20", device.Recorded);

            // Malawi uses the FP-700 with its first VAT group, which prints as A.
            using (var service = Service("Datecs FP-700", SupportedCountriesEnum.MLW))
                service.PrintFiscalReceipt(Receipt(PrinterServices.SupportedVATGroups[SupportedCountriesEnum.MLW][0]));
            Assert.Contains("SALE Coffee 3.00 A", device.Recorded);

            using (var service = Service("Datecs FP-2000"))   // a split payment: each way pays its own amount
            {
                var split = Receipt(Bg);
                split.TotalAmounts.Clear();
                // 2.00 + 3.20 = 5.20, the receipt total, so the two payments settle it exactly.
                split.TotalAmounts.Add(new TotalPrintHelper(2.00m, PaymentEnum.Cash));
                split.TotalAmounts.Add(new TotalPrintHelper(3.20m, PaymentEnum.WithCreditCard));
                service.PrintFiscalReceipt(split);
            }
            // device now holds the FP-2000's device, so only the split receipt's payments are
            // seen.
            Assert.Equal(new[] { "PAYMENT P 2.00", "PAYMENT N 3.20" }, device.Recorded.Where(l => l.StartsWith("PAYMENT")));

            using (var service = Service())   // no OnAccount payment on this family: refused by design, with the text of its key
                Assert.Equal("Not supported Bank account!",
                    Assert.Throws<NotSupportedException>(() => service.PrintFiscalReceipt(Receipt(Bg, PaymentEnum.OnAccount))).Message);
        }

        [Fact]
        public void AnOpenReceiptIsCancelledBeforeTheNextOne()
        {
            using var service = Service();
            // The device reports a receipt still open; the service cancels it before opening the
            // new one.
            device.FiscalReceiptOpen = true;
            service.PrintFiscalReceipt(Receipt(Bg));

            Assert.Equal("RECEIPT CANCELLED", device.Recorded[0]);
            Assert.Equal("END FISCAL RECEIPT 5.20", device.Recorded.Last());
        }

        [Fact]
        public void StatusErrorsStopOrAskTheOperator()
        {
            using (var service = Service())
            {
                device.Raise(1, 0x02, 0x35);   // payment refused: "command not allowed in this fiscal mode"
                // The refused payment becomes strNotEnoughMoney, and the already open receipt is
                // cancelled.
                var error = Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt(Bg)));
                Assert.Equal(LocalizationService.GetValue("strNotEnoughMoney"), error.Message);
                Assert.Equal("RECEIPT CANCELLED", device.Recorded.Last());
            }
            using (var service = Service())
            {
                device.Raise(0, 0x20);   // SB0SB1SB2: general error
                // A general error stops the job: the transfer returns null and the reasons are
                // kept in LastStopMessages.
                Assert.Null(service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "1"));
                Assert.NotEmpty(service.LastStopMessages);
                device.Raise(2, 0x01);   // no paper: the operator is asked, declines
                // The declining callback turns the no-paper question into
                // UserInterventionRequiredException before anything prints.
                Assert.Throws<UserInterventionRequiredException>(() => service.PrintDailyReport(false));
                Assert.Equal(LocalizationService.GetValue("strNoPaperLeft"), Assert.Single(asked));
                Assert.Empty(device.Recorded);
            }
        }
    }
}
