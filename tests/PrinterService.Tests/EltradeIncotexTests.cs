/*
 * Runs print jobs for the Eltrade and Incotex Bulgarian models through the services that
 * PrinterServices builds, and checks what each job records on the device object returned by
 * StandIns.For. The Service helper stores that device in a field, so every assertion after it
 * reads the device of the last service built. The operator prompt answers false and keeps its
 * messages in a list. Tests mostly take one model of each family, but some walk every supported
 * model. The expected lines and results pin the commands sent, the document numbers returned and
 * how status bits and errors turn into exceptions or prompts.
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
    /// <summary>The Eltrade and Incotex families' jobs through PrinterServices on their Frame A stand-ins.</summary>
    public class EltradeIncotexTests
    {
        /// <summary>
        /// One model of each family; most tests run as a Theory over both names.
        /// </summary>
        const string Eltrade = "Eltrade B1 KL", Incotex = "Incotex-300SKLQ";
        /// <summary>
        /// Reassigned by every Service call, so within a loop or a second using block it refers to
        /// the newest service's device.
        /// </summary>
        DatecsDevice device;
        /// <summary>
        /// Collects every message the operator prompt was shown; xUnit creates a new class instance
        /// per test, so it starts empty in each test.
        /// </summary>
        readonly List<string> asked = new List<string>();

        /// <summary>
        /// Looks the model up by its exact name in SupportedPrinters (First throws when the name is
        /// unknown) and builds its service for BG with a prompt callback that records the messages
        /// and declines by returning false.
        /// </summary>
        IPrinterService Service(string model)
        {
            device = (DatecsDevice)StandIns.For(PrinterServices.SupportedPrinters.First(p => p.Name == model));
            return Caller.Service(model, device, SupportedCountriesEnum.BG, (title, messages) => { asked.AddRange(messages); return false; });
        }

        /// <summary>
        /// Two coffees at 1.50 give 3.00 and one croissant adds 2.20, so the single payment line
        /// carries the receipt total of 5.20 with the chosen payment type; all items use the first
        /// BG VAT group.
        /// </summary>
        static ExtendedPrintData<ItemPrintData> Receipt(PaymentEnum payment = PaymentEnum.Cash)
        {
            var vat = PrinterServices.SupportedVATGroups[SupportedCountriesEnum.BG][0];
            var receipt = new ExtendedPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "1", UserName = "Operator 1", OperationNumber = 1 };
            receipt.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 2m, SinglePrice = 1.50m, VAT = vat });
            receipt.Items.Add(new ItemPrintData { ItemName = "Croissant", Quantity = 1m, SinglePrice = 2.20m, VAT = vat });
            receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, payment));
            return receipt;
        }

        [Theory, InlineData(Eltrade), InlineData(Incotex)]
        public void FiscalReceiptSellsPaysAndClosesAsTheNextDocument(string model)
        {
            using var service = Service(model);
            device.ReadLimit = 7;   // each reply reaches the service in pieces
            var result = service.PrintFiscalReceipt(Receipt());

            // The first receipt on a fresh device comes back as number 101, and the serial and
            // fiscal memory numbers in the result are the ones the device reported.
            Assert.Equal((device.SerialNumber, device.FiscalMemoryNumber, 101UL, 5.20m), (result.DeviceNumber, result.FiscalMemoryNumber, result.ReceiptNumber, result.TotalReceipt));
            // Keeps only the sale, subtotal, payment and close lines, so the order sell, subtotal,
            // pay, close is checked and any status or info lines are ignored.
            Assert.Equal(new[] { "SALE Coffee 3.00 Б", "SALE Croissant 2.20 Б", "SUBTOTAL 5.20", "PAYMENT P 5.20", "END FISCAL RECEIPT 5.20" },
                device.Recorded.Where(l => l.StartsWith("SALE") || l.StartsWith("SUB") || l.StartsWith("PAY") || l.StartsWith("END")));
            Assert.False(device.FiscalReceiptOpen);
        }

        [Fact]
        public void EveryModelPrintsAReceiptOnItsOwnService()
        {
            var services = new List<string>();
            // Ten model names, five per family; the device field is replaced each time round, so
            // each check reads that model's own recording.
            foreach (var model in new[] { "Eltrade PRP-250 FKL", "Eltrade A3", "Eltrade B1 KL", "Eltrade Epson TMT-810 FKL", "Eltrade A1 KL",
                                          "Incotex-133KLQ", "Incotex-181KLQ", "Incotex-300SKLQ", "Incotex-300SMKLQ", "Incotex 777" })
            {
                using var service = Service(model);
                Assert.Equal(101UL, service.PrintFiscalReceipt(Receipt()).ReceiptNumber);
                Assert.Contains("PAYMENT P 5.20", device.Recorded);
                services.Add(service.GetType().Name);
            }
            // Only two service type names are required; the other models may share a type with
            // them.
            Assert.Contains("EltradeA1KLPrinterService", services);
            Assert.Contains("Incotex777PrinterService", services);
        }

        [Theory]
        [InlineData(Eltrade, "S 44000001 R 0999999942 2024-03-05T15:30:00")]
        [InlineData("Eltrade PRP-250 FKL", "R0999999942")]
        [InlineData(Incotex, "0999999942 SS0 05-03-24 15:30:00 44000001")]
        public void RefundOpensARefundReceiptForTheOriginal(string model, string original)
        {
            using var service = Service(model);
            // Receipt 42 on fiscal memory 44000001, dated with the given timestamp; each expected
            // fragment is the layout in which that model writes the original receipt into the
            // refund opening line.
            var refund = new RefundData<ItemPrintData>(SupportedCountriesEnum.BG)
                { UserNumber = "1", UserPassword = "1", OperationNumber = 1, ReceiptNumber = "42", ReceiptDate = new DateTime(2024, 3, 5, 15, 30, 0), FiscalMemoryNumber = "44000001", Reason = RefundReasonEnum.Return };
            refund.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 1m, SinglePrice = 1.50m, VAT = PrinterServices.SupportedVATGroups[SupportedCountriesEnum.BG][0] });
            refund.TotalAmounts.Add(new TotalPrintHelper(refund.Total, PaymentEnum.Cash));

            Assert.Equal(101UL, service.PrintRefund(refund).ReceiptNumber);
            Assert.StartsWith("REFUND RECEIPT", device.Recorded[0]);
            Assert.Contains(original, device.Recorded[0]);
            Assert.Contains("SALE Coffee 1.50 Б", device.Recorded);
            // The refunded coffee's 1.50 is the whole refund total, so the close line must carry
            // it.
            Assert.Equal("END FISCAL RECEIPT 1.50", device.Recorded.Last());
        }

        [Theory, InlineData(Eltrade), InlineData(Incotex)]
        public void NonFiscalReceiptPrintsTextBetweenOpenAndClose(string model)
        {
            using var service = Service(model);
            service.PrintNonFiscalReceipt(Receipt());

            // Opening and closing frame the whole recording, with the item text between them.
            Assert.Equal("NON-FISCAL RECEIPT", device.Recorded.First());
            Assert.Equal("END NON-FISCAL", device.Recorded.Last());
            Assert.Contains(device.Recorded, l => l.Contains("Croissant"));
        }

        [Theory, InlineData(Eltrade), InlineData(Incotex)]
        public void XAndZReportsPrintTheDayAndZClosesIt(string model)
        {
            using var service = Service(model);
            service.PrintFiscalReceipt(Receipt());
            service.PrintDailyReport(false);
            var z = service.PrintDailyReport(true);

            Assert.Equal(new[] { "X REPORT total 5.20", "Z REPORT total 5.20" }, device.Recorded.Where(l => l.Contains("REPORT total")));
            // The receipt is 101; one Z report is counted, and both the device's last document and
            // the Z result are 102.
            Assert.Equal((1, 102, 102UL), (device.ZReports, device.LastDocument, z.ReceiptNumber));
        }

        [Theory, InlineData(Eltrade), InlineData(Incotex)]
        public void DateTimeIsReadFromTheDeviceAndSetWhenOff(string model)
        {
            using var service = Service(model);
            device.Clock = new DateTime(2024, 3, 5, 14, 30, 0);
            // The two-second tolerance absorbs any time the service spends reading the clock.
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), service.GetDateTime(), TimeSpan.FromSeconds(2));

            // Sets the host's current time and expects the device clock to follow within two
            // seconds.
            Assert.True(service.SetDateTime(DateTime.Now));
            Assert.Equal(DateTime.Now, device.Clock, TimeSpan.FromSeconds(2));
        }

        [Theory, InlineData(Eltrade, "DIAGNOSTICS B1 KL ED000001"), InlineData(Incotex, "DIAGNOSTICS 300SKLQ IN000001")]
        public void DiagnosticsPrintsOnTheDevice(string model, string printed)
        {
            using var service = Service(model);
            Assert.True(service.PrintDiagnostics());
            // Exactly one line is printed, made of the model suffix and the device serial.
            Assert.Equal(printed, Assert.Single(device.Recorded));
        }

        [Theory, InlineData(Eltrade), InlineData(Incotex)]
        public void FirmwareDateAndRevisionComeFromTheInfoReply(string model)
        {
            using var service = Service(model);
            // Both families give the same firmware date and revision from the device's info reply.
            Assert.Equal(new DateTime(2013, 11, 19, 10, 0, 0), service.GetPrinterFirmwareDate());
            Assert.Equal("1.00", service.GetPrinterFirmwareRevision());
        }

        [Theory, InlineData(Eltrade), InlineData(Incotex)]   // Eltrade: comma fields 5 and 6; Incotex: 4 and 5
        public void SerialAndFiscalMemoryNumbersComeFromTheDevice(string model)
        {
            using var service = Service(model);
            device.SerialNumber = "XY123456";
            device.FiscalMemoryNumber = "02654321";
            // Values are changed after the service is built, so they must be read from the device
            // at call time.
            Assert.Equal(("XY123456", "02654321"), (service.GetPrinterSerialNumber(), service.GetPrinterFiscalMemoryNumber()));
        }

        [Theory, InlineData(Eltrade), InlineData(Incotex)]
        public void MoneyInAndOutAreRecordedWithTheirSign(string model)
        {
            using var service = Service(model);
            Assert.Equal(10m, service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "1").TotalReceipt);
            // Cash out returns a negative total while the device records an unsigned amount in
            // both cases.
            Assert.Equal(-5m, service.MoneyTransfer(MoneyTransferEnum.CashOut, 5m, "1", "1").TotalReceipt);
            Assert.Equal(new[] { "CASH IN 10.00", "CASH OUT 5.00" }, device.Recorded);
        }

        [Theory, InlineData(Eltrade), InlineData(Incotex)]
        public void PeriodReportCoversTheDateRange(string model)
        {
            using var service = Service(model);
            Assert.NotNull(service.PrintSummaryMonthReport(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)));
            // Both dates are written as day, month and two-digit year on one line.
            Assert.Equal("PERIOD REPORT 010324 - 310324", Assert.Single(device.Recorded));
        }

        [Theory, InlineData(Eltrade), InlineData(Incotex)]
        public void DuplicateReprintsTheLastReceipt(string model)
        {
            using var service = Service(model);
            service.PrintFiscalReceipt(Receipt());
            Assert.Equal(device.SerialNumber, service.PrintDuplicate().DeviceNumber);
            // The duplicate names the last receipt's number, 101.
            Assert.Equal("DUPLICATE OF RECEIPT 101", device.Recorded.Last());
        }

        [Fact]
        public void JournalAndOnAccountPaymentsAreRefusedByDesign()
        {
            foreach (var model in new[] { Eltrade, Incotex })
            {
                using var service = Service(model);
                // Journal reading throws NotSupportedException for both families.
                Assert.Throws<NotSupportedException>(() => service.GetJournal(DateTime.Today, DateTime.Today));
                Assert.StartsWith(LocalizationService.GetValue("strNotSupported"),
                    Assert.Throws<NotSupportedException>(() => service.PrintFiscalReceipt(Receipt(PaymentEnum.OnAccount))).Message);
                // No request with this command number reaches the device, so the on-account
                // payment is refused before it is sent.
                Assert.DoesNotContain(device.Requests, r => r.Command == 0x77);
            }
        }

        [Fact]
        public void PaymentCodesAndAmountsFollowTheFamily()
        {
            using (var service = Service(Eltrade))
                service.PrintFiscalReceipt(Receipt(PaymentEnum.WithCreditCard));
            // An Eltrade card payment sends code M with the 5.20 total after a tab.
            Assert.Contains(device.Requests, r => r.Command == 0x35 && r.Data == "\tM5.20");
            var split = Receipt(PaymentEnum.WithCreditCard);
            split.TotalAmounts.Clear();
            split.TotalAmounts.Add(new TotalPrintHelper(2.00m, PaymentEnum.WithCreditCard));
            split.TotalAmounts.Add(new TotalPrintHelper(3.20m, PaymentEnum.Cash));
            using (var service = Service(Incotex))
                service.PrintFiscalReceipt(split);
            // Incotex sends code D for the card; the split 2.00 card plus 3.20 cash still adds up
            // to the 5.20 total and prints two payment lines in the given order.
            Assert.Contains(device.Requests, r => r.Command == 0x35 && r.Data == "\tD2.00");
            Assert.Equal(new[] { "PAYMENT D 2.00", "PAYMENT P 3.20" }, device.Recorded.Where(l => l.StartsWith("PAYMENT")));
        }

        [Fact]
        public void AnOpenReceiptIsCancelledByIncotexAndStopsEltrade()
        {
            using (var service = Service(Incotex))
            {
                // An Incotex receipt left open is cancelled first, and the new receipt then prints
                // through to its close.
                device.FiscalReceiptOpen = true;
                service.PrintFiscalReceipt(Receipt());
                Assert.Equal("RECEIPT CANCELLED", device.Recorded[0]);
                Assert.Equal("END FISCAL RECEIPT 5.20", device.Recorded.Last());
            }
            using (var service = Service(Eltrade))   // Eltrade opens without a status query: the device refuses
            {
                device.NonFiscalOpen = true;
                Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt()));
                Assert.Contains(LocalizationService.GetValue("strNonFiscalDocumentIsOpened"), service.LastStopMessages);
                // Nothing is recorded because the device refuses before any sale line.
                Assert.Empty(device.Recorded);
            }
        }

        [Fact]
        public void StatusBitsAndErrorCodesStopOrAskTheOperator()
        {
            using (var service = Service(Eltrade))
            {
                device.Raise(5, 0x02);   // "fiscal memory formatted" blocks a receipt here (the reverse of Datecs)
                Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt()));
                // The blocking reason is kept in LastStopMessages after the throw.
                Assert.Contains(LocalizationService.GetValue("strFiscalMemoryIsFormated"), service.LastStopMessages);
            }
            using (var service = Service(Eltrade))
            {
                device.Raise(1, 0x02, 0x35);   // payment refused
                Assert.Equal(LocalizationService.GetValue("strNotEnoughMoney"),
                    Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt())).Message);
                // After the payment error the open receipt is cancelled, so the cancel is the last
                // recorded line.
                Assert.Equal("RECEIPT CANCELLED", device.Recorded.Last());
            }
            using (var service = Service(Incotex))
            {
                // Only the close step fails, and the exception message is the mapped localized
                // text.
                device.Raise(3, 0x15, 0x38);   // S3 is an error code: "available amount is insufficient" on close
                Assert.Equal(LocalizationService.GetValue("strAvailableAmountIsInsufficient"),
                    Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt())).Message);
                device.Raise(2, 0x01);   // no paper: the operator is asked, declines
                Assert.Throws<UserInterventionRequiredException>(() => service.PrintDailyReport(false));
                // The paper-out prompt is the only message asked in this test, so the close error
                // above did not reach the operator; declining turns into
                // UserInterventionRequiredException.
                Assert.Equal(LocalizationService.GetValue("strNoPaperGetNewPaper"), Assert.Single(asked));
            }
        }
    }
}
