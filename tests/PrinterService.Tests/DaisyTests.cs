/*
 * Runs every public job of the printer service against the simulated DaisyDevice from
 * Stubs.Devices and checks the lines it records, the raw requests it receives and its counters.
 * Each test gets its service from Service, which looks the model up in
 * PrinterServices.SupportedPrinters, takes the matching device and keeps it in the device field
 * for the assertions. Receipt builds a two-item sale of 5.20 that most tests print before
 * comparing lines. The operator callback always declines and keeps its messages in asked, so tests
 * can see which question was raised and that the job stopped.
 */
using Common.Enums;
using Common.Exceptions;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
using PrinterService.Models.Templates;
using Stubs.Devices;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

namespace PrinterService.Tests
{
    /// <summary>The Daisy family's jobs (with the eXpert SX of Tanzania) through PrinterServices on the Daisy stand-in.</summary>
    public class DaisyTests
    {
        /// <summary>
        /// Replaced on every Service call, so after a second call in one test the assertions see
        /// only the newest device.
        /// </summary>
        DaisyDevice device;
        /// <summary>
        /// xUnit creates a new class instance for each test, so this list starts empty in every
        /// test.
        /// </summary>
        readonly List<string> asked = new List<string>();

        /// <summary>
        /// The model name must match a SupportedPrinters entry exactly, or First throws; the cast
        /// expects StandIns.For to return a DaisyDevice for every model used here.
        /// </summary>
        IPrinterService Service(string model = "Daisy FX1300", SupportedCountriesEnum country = SupportedCountriesEnum.BG)
        {
            device = (DaisyDevice)StandIns.For(PrinterServices.SupportedPrinters.First(p => p.Name == model));
            // The ask callback records the question and returns false, so any question put to the
            // operator ends as a refusal.
            return Caller.Service(model, device, country, (title, messages) => { asked.AddRange(messages); return false; });
        }

        /// <summary>
        /// Worked total: Coffee 2 × 1.50 = 3.00 plus Croissant 1 × 2.20 = 2.20 gives 5.20, paid as
        /// one amount of the given kind. With coffeePrice 0 the first line becomes a zero item,
        /// which the error-code test uses to make the device refuse the receipt.
        /// </summary>
        static ExtendedPrintData<ItemPrintData> Receipt(VATModel vat, PaymentEnum payment = PaymentEnum.Cash, decimal coffeePrice = 1.50m)
        {
            var receipt = new ExtendedPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "1", UserName = "Operator 1", OperationNumber = 1 };
            receipt.Items.Add(new ItemPrintData { ItemID = 1, ItemName = "Coffee", Quantity = 2m, SinglePrice = coffeePrice, VAT = vat });
            receipt.Items.Add(new ItemPrintData { ItemID = 2, ItemName = "Croissant", Quantity = 1m, SinglePrice = 2.20m, VAT = vat });
            // receipt.Total is read once here, so items added to the receipt afterwards do not
            // change the amount paid.
            receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, payment));
            return receipt;
        }

        /// <summary>
        /// The first VAT group listed for Bulgaria; the assertions expect it to print as the letter
        /// Б.
        /// </summary>
        static VATModel Bg => PrinterServices.SupportedVATGroups[SupportedCountriesEnum.BG][0];

        /// <summary>
        /// Keeps only sale, subtotal, payment and end lines, so comparisons ignore headers and free
        /// text.
        /// </summary>
        static IEnumerable<string> Sales(IEnumerable<string> recorded) =>
            recorded.Where(l => l.StartsWith("SALE") || l.StartsWith("SUB") || l.StartsWith("PAY") || l.StartsWith("END"));

        [Fact]
        public void FiscalReceiptAddsItemsPaysAndClosesAsTheNextDocument()
        {
            using var service = Service();
            var receipt = Receipt(Bg);
            // The fake item is added after the payment was fixed at 5.20; the assertions expect it
            // once as text, while the sale lines and the total still cover only the two real
            // items.
            receipt.Items.Add(new ItemPrintData { ItemName = "Gift wrap", Quantity = 3m, SinglePrice = 0.10m, VAT = receipt.Items[0].VAT, IsFakeItem = true });   // its text only, once
            var result = service.PrintFiscalReceipt(receipt);

            // A fresh device reports DY000001 and 36000001 and numbers its first fiscal document
            // 101.
            Assert.Equal(("DY000001", "36000001", 101UL, 5.20m), (result.DeviceNumber, result.FiscalMemoryNumber, result.ReceiptNumber, result.TotalReceipt));
            Assert.Single(device.Recorded, l => l.Contains("3.000 x 0.10"));
            Assert.Equal(new[] { "SALE Coffee 3.00 Б", "SALE Croissant 2.20 Б", "SUBTOTAL 5.20", "PAYMENT P 5.20", "END FISCAL RECEIPT 5.20" }, Sales(device.Recorded));
            // The raw data of the 0x31 requests is name, tab, VAT letter and line amount, with
            // quantity already multiplied in: 2 × 1.50 is sent as 3.00.
            Assert.Equal(new[] { "Coffee\tБ3.00", "Croissant\tБ2.20" }, device.Requests.Where(r => r.Command == 0x31).Select(r => r.Data));
            // After closing, LastDocument equals the receipt number and no fiscal receipt is left
            // open.
            Assert.Equal((101, false), (device.LastDocument, device.FiscalReceiptOpen));
        }

        [Fact]
        public void EveryDaisyModelPrintsAReceipt()
        {
            // Each model gets a fresh device, so every one must start its numbering at 101.
            foreach (var model in new[] { "Daisy Compact S", "Daisy Compact M", "Daisy FX1300", "Daisy NX21 01", "Daisy eXpert SX", "Daisy eXpert 01",
                                          "Daisy Perfect M 01", "Daisy Perfect S 01", "Daisy Perfect SA", "Daisy FX1200C" })
            {
                using var service = Service(model);
                Assert.Equal(101UL, service.PrintFiscalReceipt(Receipt(Bg)).ReceiptNumber);
                Assert.Equal("END FISCAL RECEIPT 5.20", device.Recorded.Last());
            }
        }

        [Fact]
        public void RefundOpensARefundReceiptForTheOriginal()
        {
            using var service = Service("Daisy Compact M");
            // The refund names original receipt 42, its date and fiscal memory; the regex expects
            // operator 0001 to print as 1 and the date as dd-MM-yy HH:mm:ss.
            var refund = new RefundData<ItemPrintData>(SupportedCountriesEnum.BG) { UserNumber = "0001", UserPassword = "1", OperationNumber = 1, ReceiptNumber = "42", ReceiptDate = new DateTime(2024, 3, 5, 10, 0, 0), FiscalMemoryNumber = "36000001", Reason = RefundReasonEnum.OperatorMistake };
            refund.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 1m, SinglePrice = 1.50m, VAT = Bg });
            refund.TotalAmounts.Add(new TotalPrintHelper(refund.Total, PaymentEnum.Cash));

            Assert.Equal(101UL, service.PrintRefund(refund).ReceiptNumber);
            Assert.Matches(@"^REFUND RECEIPT \(operator 1\) reason 1 of receipt \d*42 at 05-03-24 10:00:00 FM 36000001$", device.Recorded[0]);
            // No SUBTOTAL line appears here, so the refund pays straight after its sale line.
            Assert.Equal(new[] { "SALE Coffee 1.50 Б", "PAYMENT P 1.50", "END FISCAL RECEIPT 1.50" }, Sales(device.Recorded));
        }

        [Fact]
        public void NonFiscalReceiptPrintsTextAndTheEXpert01AsksTheStatusPerLine()
        {
            foreach (var model in new[] { "Daisy FX1300", "Daisy eXpert 01" })
            {
                using var service = Service(model);
                service.PrintNonFiscalReceipt(Receipt(Bg));

                Assert.Equal(("NON-FISCAL RECEIPT", "END NON-FISCAL"), (device.Recorded.First(), device.Recorded.Last()));
                Assert.Contains(device.Recorded, l => l.StartsWith("Coffee"));
                // Pairs each request with the command sent just before it and keeps only the 0x2A
                // requests.
                var lines = device.Requests.Select((r, i) => (r.Command, Before: i > 0 ? device.Requests[i - 1].Command : 0)).Where(r => r.Command == 0x2A).ToList();
                // For the eXpert 01 every 0x2A line must follow a 0x4A request; for the FX1300 at
                // least one must not.
                Assert.Equal(model.EndsWith("01"), lines.All(r => r.Before == 0x4A));
            }
        }

        [Fact]
        public void XAndZReportsPrintTheDayAndZClosesIt()
        {
            using var service = Service();
            service.PrintFiscalReceipt(Receipt(Bg));
            service.PrintDailyReport(false);
            var z = service.PrintDailyReport(true);

            // Both reports show the 5.20 taken by the receipt printed before them.
            Assert.Equal(new[] { "X REPORT total 5.20", "Z REPORT total 5.20" }, device.Recorded.Where(l => l.Contains("REPORT total")));
            // The receipt is 101 and the Z is 102, so the X report leaves the document counter
            // unchanged.
            Assert.Equal((1, 102, 102UL), (device.ZReports, device.LastDocument, z.ReceiptNumber));
        }

        [Fact]
        public void DateTimeIsReadFromTheDeviceAndSetWhenOff()
        {
            using var service = Service();
            // Setting the device clock first lets the read be checked against a known time, within
            // two seconds.
            device.Clock = new DateTime(2024, 3, 5, 14, 30, 0);
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), service.GetDateTime(), TimeSpan.FromSeconds(2));

            // The device clock is far from now, so SetDateTime must send the time; its single 0x3D
            // request carries it as dd.MM.yy HH:mm:ss.
            Assert.True(service.SetDateTime(DateTime.Now));
            Assert.Equal(DateTime.Now, device.Clock, TimeSpan.FromSeconds(2));
            Assert.Matches(@"^\d\d\.\d\d\.\d\d \d\d:\d\d:\d\d$", device.Requests.Single(r => r.Command == 0x3D).Data);
        }

        [Fact]
        public void DiagnosticsPrintsOnTheDevice()
        {
            using var service = Service("Daisy Compact S");
            Assert.True(service.PrintDiagnostics());
            // The one recorded line holds the short model name and the serial number.
            Assert.Equal("DIAGNOSTICS CompactS DY000001", Assert.Single(device.Recorded));
        }

        [Fact]
        public void FirmwareDateAndRevisionComeFromTheInfoReply()
        {
            using var service = Service();
            // The info reply holds revision, date and time, which the service splits into 2.05 and
            // 17 August 2022 09:15.
            device.Firmware = "2.05 17-08-2022 09:15";
            Assert.Equal(new DateTime(2022, 8, 17, 9, 15, 0), service.GetPrinterFirmwareDate());
            Assert.Equal("2.05", service.GetPrinterFirmwareRevision());
        }

        [Fact]
        public void SerialAndFiscalMemoryNumbersComeFromTheDevice()
        {
            using var service = Service();
            (device.SerialNumber, device.FiscalMemoryNumber) = ("DY123456", "36654321");
            Assert.Equal(("DY123456", "36654321"), (service.GetPrinterSerialNumber(), service.GetPrinterFiscalMemoryNumber()));
        }

        [Fact]
        public void MoneyInAndOutMoveTheDrawerCash()
        {
            using var service = Service();
            Assert.Equal(10m, service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "1").TotalReceipt);
            Assert.Equal(-5m, service.MoneyTransfer(MoneyTransferEnum.CashOut, 5m, "1", "1").TotalReceipt);
            Assert.Equal(new[] { "CASH IN 10.00", "CASH OUT 5.00" }, device.Recorded);
            // 55 = 50 + 10 − 5, so the device starts with 50 in the drawer and each transfer moves
            // it.
            Assert.Equal(55m, device.CashInDrawer);
        }

        [Fact]
        public void PeriodReportCoversTheDateRange()
        {
            using var service = Service();
            // The range is passed end first, yet the printed range runs 01.03 to 31.03 in ddMMyy,
            // so the service orders the two dates.
            Assert.Equal(101UL, service.PrintSummaryMonthReport(new DateTime(2024, 3, 31), new DateTime(2024, 3, 1)).ReceiptNumber);
            Assert.Equal("PERIOD REPORT 010324 - 310324", Assert.Single(device.Recorded));
        }

        [Fact]
        public void DuplicateReprintsTheLastReceipt()
        {
            using var service = Service();
            service.PrintFiscalReceipt(Receipt(Bg));
            Assert.NotNull(service.PrintDuplicate());
            // The duplicate names the receipt just printed, 101.
            Assert.Equal("DUPLICATE OF RECEIPT 101", device.Recorded.Last());
        }

        [Fact]
        public void TanzaniaProgramsEachItemAsAPluSellsByPluAndClosesThePluReportOnZ()
        {
            using var service = Service("Daisy eXpert SX", SupportedCountriesEnum.TZ);
            var tz = PrinterServices.SupportedVATGroups[SupportedCountriesEnum.TZ][0];
            // Tanzania runs on the eXpert SX with the first TZ VAT group, which prints as the
            // letter A.
            Assert.Equal(5.20m, service.PrintFiscalReceipt(Receipt(tz)).TotalReceipt);

            // Each item is programmed as a PLU keyed by its ItemID, holding name, VAT letter and
            // unit price.
            Assert.Equal(("Coffee", 'A', 1.50m), device.Plus[1]);
            // Sales send the PLU number and quantity with 0.00 after the @, and the printed unit
            // price 1.50 comes from the programmed PLU.
            Assert.Equal(new[] { "1*2.000@0.00", "2*1.000@0.00" }, device.Requests.Where(r => r.Command == 0x3A).Select(r => r.Data));
            Assert.Equal(new[] { "SALE Coffee 2 x 1.50 3.00 A", "SALE Croissant 1 x 2.20 2.20 A", "PAYMENT P 5.20", "END FISCAL RECEIPT 5.20" }, Sales(device.Recorded));

            // After the Z the last request is 0x6F with data Z, and the PLU report lists each PLU
            // with its sold quantity.
            service.PrintDailyReport(true);
            Assert.Equal((0x6F, "Z"), (device.Requests.Last().Command, device.Requests.Last().Data));
            Assert.Equal(new[] { "PLU 1 Coffee 2", "PLU 2 Croissant 1", "PLU REPORT Z" }, device.Recorded.Skip(device.Recorded.Count - 3));
        }

        [Fact]
        public void RefusedByDesign_JournalAndPaymentsWithoutACode()
        {
            using var service = Service();
            // The journal is refused for this family.
            Assert.Throws<NotSupportedException>(() => service.GetJournal(DateTime.Today, DateTime.Today));
            // OnAccount has no Daisy payment code, so the receipt is refused with a message that
            // begins with the localized strNotSupported text.
            Assert.StartsWith(LocalizationService.GetValue("strNotSupported"),
                Assert.Throws<NotSupportedException>(() => service.PrintFiscalReceipt(Receipt(Bg, PaymentEnum.OnAccount))).Message);
        }

        [Fact]
        public void PaymentCodesFollowTheDaisyTable()
        {
            using var service = Service();
            service.PrintFiscalReceipt(Receipt(Bg, PaymentEnum.WithCreditCard));
            service.PrintFiscalReceipt(Receipt(Bg, PaymentEnum.VoucherPayment));
            // On the Daisy table credit card prints as C and voucher as N.
            Assert.Equal(new[] { "PAYMENT C 5.20", "PAYMENT N 5.20" }, device.Recorded.Where(l => l.StartsWith("PAYMENT")));
        }

        [Fact]
        public void DeviceErrorCodesInStatusByte3BecomeMessages()
        {
            using (var service = Service())   // a zero item: the receipt is cancelled
            {
                // The device refuses the zero item; the service turns its error into
                // strNotEnoughMoney and cancels the open receipt.
                var error = Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt(Bg, coffeePrice: 0m)));
                Assert.Equal(LocalizationService.GetValue("strNotEnoughMoney"), error.Message);
                Assert.Equal("RECEIPT CANCELLED", device.Recorded.Last());
            }
            using (var service = Service())   // more cash out than in the drawer
            {
                // With 3 in the drawer a cash out of 5 is refused with strOutOfRangeValue, and
                // nothing is printed.
                device.CashInDrawer = 3m;
                Assert.Equal(LocalizationService.GetValue("strOutOfRangeValue"),
                    Assert.Throws<CommandCanNotBeExcutedException>(() => service.MoneyTransfer(MoneyTransferEnum.CashOut, 5m, "1", "1")).Message);
                Assert.Empty(device.Recorded);
            }
        }

        [Theory, InlineData("Daisy FX1300", SupportedCountriesEnum.BG), InlineData("Daisy eXpert SX", SupportedCountriesEnum.TZ)]
        public void AnOverdueDayIsClosedWithTheOperatorsConsentBeforeTheReceiptItNumbers(string model, SupportedCountriesEnum country)
        {
            // This local device hides the field; ZNeeded makes it demand a Z report before the
            // next receipt.
            var device = new DaisyDevice { ZNeeded = true };
            // This callback consents, so the service prints the overdue Z itself instead of
            // stopping.
            using var service = Caller.Service(model, device, country, (title, messages) => true);
            var result = service.PrintFiscalReceipt(Receipt(PrinterServices.SupportedVATGroups[country][0]));
            // The Z shows 0.00 because nothing was sold on this device before it.
            Assert.Equal(("Z REPORT total 0.00", "END FISCAL RECEIPT 5.20"), (device.Recorded[0], device.Recorded.Last()));
            // The receipt number equals the counter after both documents, so the receipt is
            // numbered after the Z.
            Assert.Equal((ulong)device.LastDocument, result.ReceiptNumber);
        }

        [Fact]
        public void StatusFlagsStopOrAskTheOperatorAndAnOpenReceiptIsCancelledFirst()
        {
            using (var service = Service())
            {
                // A receipt left open on the device must be cancelled before the new one opens.
                device.FiscalReceiptOpen = true;
                service.PrintFiscalReceipt(Receipt(Bg));
                Assert.Equal(("RECEIPT CANCELLED", "END FISCAL RECEIPT 5.20"), (device.Recorded[0], device.Recorded.Last()));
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
                // UserInterventionRequiredException, and asked holds just the
                // strNoPaperGetNewPaper text.
                Assert.Throws<UserInterventionRequiredException>(() => service.PrintDiagnostics());
                Assert.Equal(LocalizationService.GetValue("strNoPaperGetNewPaper"), Assert.Single(asked));
                Assert.Empty(device.Recorded);
            }
        }

        [Fact]
        public void AGarbledFrameIsSentAgainOnceAfterNack()
        {
            using var service = Service();
            // One garbled frame is answered with NACK and sent again, so the read succeeds; two
            // exhaust the single resend and raise CommunicationException.
            device.GarbledFrames = 1;
            Assert.Equal("DY000001", service.GetPrinterSerialNumber());
            device.GarbledFrames = 2;
            Assert.Throws<CommunicationException>(() => service.GetPrinterSerialNumber());
        }

        [Fact]
        public void WiFiModelRunsItsClassicFramesOnTheDaisyTable()
        {
            // The Wi-Fi model is built straight through GetFiscalDeviceServices from settings,
            // with an ask callback that consents and a warn callback that does nothing.
            var wifi = new DaisyWiFiDevice();
            var settings = new SelectedSettingsDevice { FiscalDevise = "Daisy FX1300 Wi-Fi", SupportedCountriesEnum = SupportedCountriesEnum.BG, UserNumber = "01", UserPassword = "1", Language = new CultureInfo("bg") };
            using var service = PrinterServices.GetFiscalDeviceServices(new BaseFiscalPrintSettings(settings), EncodingEnum.Windows1251, wifi, (t, m) => true, (t, m) => { });

            Assert.True(service.PrintDiagnostics());
            // The firmware revision comes from this device's own info reply.
            Assert.Equal("ONL-4.01BG", service.GetPrinterFirmwareRevision());
            Assert.Equal(10m, service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "1").TotalReceipt);
            Assert.NotNull(service.PrintSummaryMonthReport(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)));
            // The printed lines match the classic Daisy ones, with FX1300 as the short model name.
            Assert.Equal(new[] { "DIAGNOSTICS FX1300 DY000001", "CASH IN 10.00", "PERIOD REPORT 010324 - 310324" }, wifi.Recorded);
        }
    }
}
