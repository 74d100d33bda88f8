/*
 * Runs the same set of jobs for each model name in the InlineData rows, so one assertion covers
 * every family listed. Service looks the model up in PrinterServices.SupportedPrinters, gets its
 * DaisyDevice from StandIns.For and keeps it in the device field for the assertions. It answers
 * every operator prompt with false after noting the prompt's messages in asked. Receipt builds two
 * items in the first Bulgarian VAT group totalling 5.20, and Sales filters the recorded lines down
 * to the sale, subtotal, payment and closing steps. Tests then check Recorded, the device's
 * counters and Requests, and the returned results.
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
using System.Globalization;
using System.Linq;
using Xunit;

namespace PrinterService.Tests
{
    /// <summary>The ZIT (B20, B30) and Electronica 12 jobs through PrinterServices on their Daisy-dialect stand-ins.</summary>
    public class ZitElectronicaTests
    {
        /// <summary>
        /// Set by each Service call, so after a second call in the same test it refers to the newer
        /// device.
        /// </summary>
        DaisyDevice device;
        readonly List<string> asked = new List<string>();

        IPrinterService Service(string model)
        {
            // First throws if no supported printer has exactly this name, and the cast requires
            // that model's device to be a DaisyDevice.
            device = (DaisyDevice)StandIns.For(PrinterServices.SupportedPrinters.First(p => p.Name == model));
            // Answering false declines every prompt, which is why the no-paper case ends in
            // UserInterventionRequiredException.
            return Caller.Service(model, device, SupportedCountriesEnum.BG, (title, messages) => { asked.AddRange(messages); return false; });
        }

        /// <summary>
        /// The first group of the Bulgarian VAT table, rendered as letter Б in the recorded lines.
        /// </summary>
        static VATModel Bg => PrinterServices.SupportedVATGroups[SupportedCountriesEnum.BG][0];

        /// <summary>
        /// coffeePrice lets a test set the first item's price to zero; the payment still equals the
        /// computed total.
        /// </summary>
        static ExtendedPrintData<ItemPrintData> Receipt(PaymentEnum payment = PaymentEnum.Cash, decimal coffeePrice = 1.50m)
        {
            var receipt = new ExtendedPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "1", UserName = "Operator 1", OperationNumber = 1 };
            receipt.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 2m, SinglePrice = coffeePrice, VAT = Bg });
            receipt.Items.Add(new ItemPrintData { ItemName = "Croissant", Quantity = 1m, SinglePrice = 2.20m, VAT = Bg });
            receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, payment));
            return receipt;
        }

        /// <summary>
        /// Keeps only lines starting with SALE, SUB, PAY or END, dropping the header, the fake
        /// item's text and any other printed text.
        /// </summary>
        static IEnumerable<string> Sales(IEnumerable<string> recorded) =>
            recorded.Where(l => l.StartsWith("SALE") || l.StartsWith("SUB") || l.StartsWith("PAY") || l.StartsWith("END"));

        [Theory]
        [InlineData("ZIT B20", "ZT000001", "50000001")]
        [InlineData("ZIT B30", "ZT000001", "50000001")]
        [InlineData("Electronica 12", "EL000001", "51000001")]
        public void FiscalReceiptAddsItemsThroughTheFamilysOwnItemLine(string model, string serial, string fm)
        {
            using var service = Service(model);
            var receipt = Receipt();
            receipt.Items.Add(new ItemPrintData { ItemName = "Gift wrap", Quantity = 3m, SinglePrice = 0.10m, VAT = Bg, IsFakeItem = true });   // its text only, once
            var result = service.PrintFiscalReceipt(receipt);

            Assert.Equal((serial, fm, 101UL, 5.20m), (result.DeviceNumber, result.FiscalMemoryNumber, result.ReceiptNumber, result.TotalReceipt));
            // Items leave with their line total only, so Coffee 2 × 1.50 shows 3.00, and cash is
            // payment code P.
            Assert.Equal(new[] { "SALE Coffee 3.00 Б", "SALE Croissant 2.20 Б", "SUBTOTAL 5.20", "PAYMENT P 5.20", "END FISCAL RECEIPT 5.20" }, Sales(device.Recorded));
            Assert.Single(device.Recorded, l => l.Contains("3.000 x 0.10"));
            // The request picked by command 0x31 carries the item as a tab-separated name, VAT
            // letter and line total.
            Assert.StartsWith("Coffee\tБ\t3.00", device.Requests.First(r => r.Command == 0x31).Data);
        }

        [Theory]
        [InlineData("ZIT B20", "0001")]
        [InlineData("Electronica 12", "1")]
        public void RefundOpensARefundReceiptForTheOriginal(string model, string clerk)
        {
            using var service = Service(model);
            // The fiscal memory number is taken from the device so that the refund line can be
            // matched against it.
            var refund = new RefundData<ItemPrintData>(SupportedCountriesEnum.BG) { UserNumber = "0001", UserPassword = "1", OperationNumber = 1, ReceiptNumber = "42", ReceiptDate = new DateTime(2024, 3, 5, 10, 0, 0), FiscalMemoryNumber = device.FiscalMemoryNumber, Reason = RefundReasonEnum.Return };
            refund.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 1m, SinglePrice = 1.50m, VAT = Bg });
            refund.TotalAmounts.Add(new TotalPrintHelper(refund.Total, PaymentEnum.Cash));

            Assert.Equal(101UL, service.PrintRefund(refund).ReceiptNumber);
            // UserNumber 0001 is printed as is by B20 but as 1 by Electronica 12. Return goes out
            // as reason 0, the receipt number may carry leading digits before 42, and the date
            // reads as day-month-two-digit-year with the time.
            Assert.Matches($@"^REFUND RECEIPT \(operator {clerk}\) reason 0 of receipt \d*42 at 05-03-24 10:00:00 FM {device.FiscalMemoryNumber}$", device.Recorded[0]);
            // The refund line shows 1.50, the amount for one Coffee.
            Assert.Equal(new[] { "SALE Coffee 1.50 Б", "PAYMENT P 1.50", "END FISCAL RECEIPT 1.50" }, Sales(device.Recorded));
        }

        [Theory]
        [InlineData("ZIT B20")]
        [InlineData("Electronica 12")]
        public void NonFiscalReceiptPrintsTextBetweenOpenAndClose(string model)
        {
            using var service = Service(model);
            service.PrintNonFiscalReceipt(Receipt());
            Assert.Equal(("NON-FISCAL RECEIPT", "END NON-FISCAL"), (device.Recorded.First(), device.Recorded.Last()));
            Assert.Contains(device.Recorded, l => l.StartsWith("Coffee"));
            // After the close, the device has no non-fiscal receipt left open.
            Assert.False(device.NonFiscalOpen);
        }

        [Theory]
        [InlineData("ZIT B30")]
        [InlineData("Electronica 12")]
        public void XAndZReportsPrintTheDayAndZClosesIt(string model)
        {
            using var service = Service(model);
            service.PrintFiscalReceipt(Receipt());
            service.PrintDailyReport(false);
            // The Z report takes the next number after receipt 101. Both reports show the 5.20 day
            // total, and only the Z report counts as closing the day.
            Assert.Equal(102UL, service.PrintDailyReport(true).ReceiptNumber);
            Assert.Equal(new[] { "X REPORT total 5.20", "Z REPORT total 5.20" }, device.Recorded.Where(l => l.Contains("REPORT total")));
            Assert.Equal(1, device.ZReports);
        }

        [Theory]
        [InlineData("ZIT B20")]
        [InlineData("Electronica 12")]
        public void DateTimeIsReadFromTheDeviceAndSetWhenOff(string model)
        {
            using var service = Service(model);
            device.Clock = new DateTime(2024, 3, 5, 14, 30, 0);
            // The device clock is read back within two seconds, and SetDateTime then moves it to
            // the current time.
            Assert.Equal(device.Clock, service.GetDateTime(), TimeSpan.FromSeconds(2));
            Assert.True(service.SetDateTime(DateTime.Now));
            Assert.Equal(DateTime.Now, device.Clock, TimeSpan.FromSeconds(2));
        }

        [Theory]
        [InlineData("ZIT B20", "DIAGNOSTICS B20 ZT000001")]
        [InlineData("Electronica 12", "DIAGNOSTICS E12 EL000001")]
        public void DiagnosticsPrintsOnTheDevice(string model, string printed)
        {
            using var service = Service(model);
            Assert.True(service.PrintDiagnostics());
            // Each family prints a single diagnostics line with its own tag and serial.
            Assert.Equal(printed, Assert.Single(device.Recorded));
        }

        [Theory]
        [InlineData("ZIT B20", "2013-11-19 10:00")]
        [InlineData("Electronica 12", "2021-03-05 14:30")]
        public void FirmwareDateAndRevisionComeFromTheFamilysInfoLayout(string model, string date)
        {
            using var service = Service(model);
            // Each family lays out its firmware date differently, yet both parse to a DateTime,
            // and the revision reads 1.00 for both.
            Assert.Equal(DateTime.Parse(date, CultureInfo.InvariantCulture), service.GetPrinterFirmwareDate());
            Assert.Equal("1.00", service.GetPrinterFirmwareRevision());
        }

        [Theory]
        [InlineData("ZIT B20")]
        [InlineData("Electronica 12")]
        public void SerialAndFiscalMemoryNumbersComeFromTheDevice(string model)
        {
            using var service = Service(model);
            (device.SerialNumber, device.FiscalMemoryNumber) = ("XX123456", "99654321");
            // The numbers change after the service is created, so both getters must read them from
            // the device rather than from a value taken at creation.
            Assert.Equal(("XX123456", "99654321"), (service.GetPrinterSerialNumber(), service.GetPrinterFiscalMemoryNumber()));
        }

        [Theory]
        [InlineData("ZIT B20")]
        [InlineData("Electronica 12")]
        public void MoneyInAndOutMoveTheDrawerCash(string model)
        {
            using var service = Service(model);
            Assert.Equal(10m, service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "1").TotalReceipt);
            Assert.Equal(-5m, service.MoneyTransfer(MoneyTransferEnum.CashOut, 5m, "1", "1").TotalReceipt);
            Assert.Equal(new[] { "CASH IN 10.00", "CASH OUT 5.00" }, device.Recorded);
            // 55 is the device's opening 50 plus 10 paid in and minus 5 paid out; the cash-out
            // result carries -5.
            Assert.Equal(55m, device.CashInDrawer);
        }

        [Theory]
        [InlineData("ZIT B20")]
        [InlineData("Electronica 12")]
        public void PeriodReportCoversTheDateRange(string model)
        {
            using var service = Service(model);
            Assert.NotNull(service.PrintSummaryMonthReport(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31)));
            // The range prints as ddMMyy - ddMMyy with a space on each side of the dash, and the
            // result is not null.
            Assert.Equal("PERIOD REPORT 010324 - 310324", Assert.Single(device.Recorded));
        }

        [Theory]
        [InlineData("ZIT B20")]
        [InlineData("Electronica 12")]
        public void DuplicateReprintsTheLastReceipt(string model)
        {
            using var service = Service(model);
            service.PrintFiscalReceipt(Receipt());
            Assert.NotNull(service.PrintDuplicate());
            // The duplicate names the number of the receipt printed just before it.
            Assert.Equal("DUPLICATE OF RECEIPT 101", device.Recorded.Last());
        }

        [Theory]
        [InlineData("ZIT B20")]
        [InlineData("Electronica 12")]
        public void RefusedByDesign_JournalAndPaymentsWithoutACode(string model)
        {
            using var service = Service(model);
            Assert.Throws<NotSupportedException>(() => service.GetJournal(DateTime.Today, DateTime.Today));
            // OnAccount has no payment code in these families, so the receipt is refused with a
            // message starting with the localized not-supported text.
            Assert.StartsWith(LocalizationService.GetValue("strNotSupported"),
                Assert.Throws<NotSupportedException>(() => service.PrintFiscalReceipt(Receipt(PaymentEnum.OnAccount))).Message);
        }

        [Theory]
        [InlineData("ZIT B20", "PAYMENT C 5.20", "PAYMENT N 5.20")]
        [InlineData("Electronica 12", "PAYMENT C 5.20", "PAYMENT I 5.20")]
        public void PaymentCodesFollowTheFamilysTable(string model, string card, string voucher)
        {
            using var service = Service(model);
            service.PrintFiscalReceipt(Receipt(PaymentEnum.WithCreditCard));
            service.PrintFiscalReceipt(Receipt(PaymentEnum.VoucherPayment));
            Assert.Equal(new[] { card, voucher }, device.Recorded.Where(l => l.StartsWith("PAYMENT")));
        }

        [Theory]
        [InlineData("ZIT B20")]
        [InlineData("Electronica 12")]
        public void AZeroItemCancelsTheReceiptAndOtherErrorCodesBecomeMessages(string model)
        {
            using (var service = Service(model))
            {
                // A zero-priced item makes the receipt fail with the localized not-enough-money
                // message, and the open receipt is then cancelled.
                var error = Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt(coffeePrice: 0m)));
                Assert.Equal(LocalizationService.GetValue("strNotEnoughMoney"), error.Message);
                Assert.Equal("RECEIPT CANCELLED", device.Recorded.Last());
            }
            // A second Service call replaces device, so the drawer change below applies to a fresh
            // device.
            using (var service = Service(model))
            {
                // With 3.00 in the drawer, a 5.00 cash out is refused as out of range.
                device.CashInDrawer = 3m;
                Assert.Equal(LocalizationService.GetValue("strOutOfRangeValue"),
                    Assert.Throws<CommandCanNotBeExcutedException>(() => service.MoneyTransfer(MoneyTransferEnum.CashOut, 5m, "1", "1")).Message);
            }
        }

        [Theory]
        [InlineData("ZIT B20")]
        [InlineData("Electronica 12")]
        public void AnOpenReceiptIsCancelledFirstAndNoPaperAsksTheOperator(string model)
        {
            using var service = Service(model);
            // The open receipt is cancelled first, and the new one still closes with 5.20.
            device.FiscalReceiptOpen = true;
            service.PrintFiscalReceipt(Receipt());
            Assert.Equal(("RECEIPT CANCELLED", "END FISCAL RECEIPT 5.20"), (device.Recorded[0], device.Recorded.Last()));

            // After device.Raise(2, 0x01), the X report shows the no-paper prompt. Because the
            // prompt answers false, the job throws UserInterventionRequiredException.
            device.Raise(2, 0x01);
            Assert.Throws<UserInterventionRequiredException>(() => service.PrintDailyReport(false));
            Assert.Equal(LocalizationService.GetValue("strNoPaperGetNewPaper"), Assert.Single(asked));
        }
    }
}
