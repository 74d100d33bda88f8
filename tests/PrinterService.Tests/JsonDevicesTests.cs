/*
 * Exercises the JSON-over-HTTP fiscal devices end to end. Each test builds a recording device,
 * wraps it in an IPrinterService through Service, runs one or more print jobs, and compares the
 * lines the device recorded with the result the service returned. Data, Receipt and Refund build
 * the shared inputs: a two-item cash receipt totalling 5.20 and a one-item refund of 1.50, so the
 * expected totals in every test follow from them. The only state is each test's device instance.
 * Where a test runs several jobs on one service, the later assertions depend on what the earlier
 * jobs left on that device, such as receipt counters or the day's totals.
 */
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
using Stubs.Devices;
using System;
using System.Linq;
using Xunit;

namespace PrinterService.Tests
{
    /// <summary>The HTTP/JSON devices (Datecs FP-700 MX / FT-100 MX, Daisy FX 1300 Wi-Fi) through PrinterServices.</summary>
    public class JsonDevicesTests
    {
        /// <summary>
        /// These are model names as the service looks them up. MX is one of the two models the
        /// first theory runs, and WiFi is the only Wi-Fi model used here.
        /// </summary>
        const string MX = "Datecs FP-700 MX", WiFi = "Daisy FX1300 Wi-Fi";

        /// <summary>
        /// The last lambda answers every operator prompt raised during a job with true, so no test
        /// waits for input.
        /// </summary>
        static IPrinterService Service(string model, StandInDevice device) => Caller.Service(model, device, null, (t, m) => true);

        /// <summary>
        /// Stamps the same operator on any PrintData: number 1, password 1, name Operator 1 and
        /// OperationNumber 7. It then appends one item per tuple, each in VAT group Б at 20%. The
        /// recorded lines below show how each device renders that group; on the MX models it
        /// appears as A.
        /// </summary>
        static T Data<T>(T data, params (string name, decimal qty, decimal price)[] items) where T : PrintData<ItemPrintData>
        {
            data.UserNumber = "1"; data.UserPassword = "1"; data.UserName = "Operator 1"; data.OperationNumber = 7;
            foreach (var (name, qty, price) in items)
                data.Items.Add(new ItemPrintData { ItemName = name, Quantity = qty, SinglePrice = price, VAT = new VATModel("1", "Б", 20m) });
            return data;
        }

        static ExtendedPrintData<ItemPrintData> Receipt(PaymentEnum payment = PaymentEnum.Cash)
        {
            // Coffee 2 × 1.50 = 3.00 plus Croissant 1 × 2.20 gives the 5.20 total that the tests
            // in this class assert.
            var receipt = Data(new ExtendedPrintData<ItemPrintData>(), ("Coffee", 2m, 1.50m), ("Croissant", 1m, 2.20m));
            // The payment is added after the items so that it takes the total of both, as one
            // amount in the chosen payment type.
            receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, payment));
            return receipt;
        }

        static RefundData<ItemPrintData> Refund()
        {
            // The refund points back at receipt 12 with a fixed date, reason and unique operation
            // number; its single item makes the refunded total 1.50.
            var refund = Data(new RefundData<ItemPrintData>(Common.Enums.SupportedCountriesEnum.BG)
            { ReceiptNumber = "12", ReceiptDate = new DateTime(2026, 1, 5, 10, 0, 0), Reason = RefundReasonEnum.OperatorMistake, UnicOperationNumber = "DT000001-0001-0000012" }, ("Coffee", 1m, 1.50m));
            refund.TotalAmounts.Add(new TotalPrintHelper(refund.Total, PaymentEnum.Cash));
            return refund;
        }

        [Theory]
        [InlineData(MX), InlineData("Datecs FT-100 MX")]
        public void MXReceiptIsAnInvoiceNumberedByTheDevice(string model)
        {
            // The job tests set Pin to 0001; MXDeviceErrorsStopTheJob shows that a receipt sent
            // with 4321 is stopped.
            var device = new DatecsMXDevice { Pin = "0001" };
            var result = Service(model, device).PrintFiscalReceipt(Receipt());

            // The receipt number is the device's invoice number rather than a counter kept by the
            // service, and the same number heads the recorded INVOICE line.
            Assert.Equal(1234567890000001UL, result.ReceiptNumber);
            Assert.Equal(5.20m, result.TotalReceipt);
            // Each item keeps its own quantity and unit price (2 x 1.50, not 1 x 3.00), cash goes
            // out as payment code 0, and TOTAL repeats 5.20.
            Assert.Equal(new[] { "INVOICE 1234567890000001", "SALE Coffee 2 x 1.50 A", "SALE Croissant 1 x 2.20 A", "PAYMENT 0 5.20", "TOTAL 5.20" }, device.Recorded);
        }

        [Fact]
        public void MXRefundIsACreditNote()
        {
            var device = new DatecsMXDevice { Pin = "0001" };
            var result = Service(MX, device).PrintRefund(Refund());

            // A credit note also takes a fresh invoice number from the device; the trailing 7 on
            // its first line matches the OperationNumber that Data sets.
            Assert.Equal(1234567890000001UL, result.ReceiptNumber);
            Assert.Equal(1.50m, result.TotalReceipt);
            Assert.Equal(new[] { "CREDIT NOTE 1234567890000001 for 7", "REFUND Coffee 1 x 1.50 A", "PAYMENT 0 1.50", "TOTAL 1.50" }, device.Recorded);
        }

        [Fact]
        public void MXZReportReprintsTheDayFiguresAndXDoesNothing()
        {
            var device = new DatecsMXDevice { Pin = "0001" };
            var service = Service(MX, device);
            service.PrintFiscalReceipt(Receipt());
            service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "1");
            // Clearing the log after the setup jobs leaves only what the reports print in
            // Recorded.
            device.Recorded.Clear();

            // PrintDailyReport(false) is the X report, which on the MX models prints nothing at
            // all.
            service.PrintDailyReport(false);
            Assert.Empty(device.Recorded);
            service.PrintDailyReport(true);
            Assert.StartsWith("REPORT x report", device.Recorded[0]);
            // 15.20 is the 5.20 receipt plus the 10.00 paid in. The label is padded to 35
            // characters so the line is 40 wide, as the invoice count line is with 39 + 1.
            Assert.Contains("CASH".PadRight(35) + "15.20", device.Recorded);
            Assert.Contains("INVOICE COUNT".PadRight(39) + "1", device.Recorded);
            Assert.Contains("VAT GROUP A=16.00%", device.Recorded);
        }

        [Fact]
        public void MXMoneyInAndOut()
        {
            // Both transfers are recorded even though no Pin is set on this device.
            var device = new DatecsMXDevice();
            var service = Service(MX, device);
            service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "1");
            service.MoneyTransfer(MoneyTransferEnum.CashOut, 4.5m, "1", "1");

            // Amounts are printed with two decimals, so 4.5 is written as 4.50.
            Assert.Equal(new[] { "PAID IN 10.00", "PAID OUT 4.50" }, device.Recorded);
        }

        [Fact]
        public void MXDuplicateCopiesTheLastInvoiceOfTheRequestId()
        {
            var device = new DatecsMXDevice { Pin = "0001", SerialNumber = "DT123456" };
            var service = Service(MX, device);
            service.PrintFiscalReceipt(Receipt());
            // The duplicate copies the receipt printed just above and reports the device serial as
            // DeviceNumber.
            var result = service.PrintDuplicate();

            // The duplicate's result carries 1 as its number, while the COPY line names the full
            // invoice number and the 5.20 total.
            Assert.Equal(1UL, result.ReceiptNumber);
            Assert.Equal(5.20m, result.TotalReceipt);
            Assert.Equal("DT123456", result.DeviceNumber);
            Assert.Equal("COPY 1234567890000001 5.20", device.Recorded.Last());
        }

        [Fact]
        public void MXSerialComesFromTheDeviceAndTheFMNumberIsFixed()
        {
            var service = Service(MX, new DatecsMXDevice { SerialNumber = "DT654321" });
            // The serial is read from the device, while the fiscal memory number is expected to be
            // 999999999 whatever the device holds.
            Assert.Equal("DT654321", service.GetPrinterSerialNumber());
            Assert.Equal("999999999", service.GetPrinterFiscalMemoryNumber());
        }

        [Fact]
        public void MXDeviceErrorsStopTheJob()
        {
            // A rejected PIN reaches the caller as NotImplementedException carrying the device's
            // own message text.
            var wrongPin = Assert.Throws<NotImplementedException>(() => Service(MX, new DatecsMXDevice { Pin = "4321" }).PrintFiscalReceipt(Receipt()));
            Assert.Equal("PIN code sent by the POS is invalid.", wrongPin.Message);
            var device = new DatecsMXDevice { SecureElementInserted = false };
            // With the secure element missing, the Z report throws an exception whose message is
            // the device's field name, and nothing is printed.
            Assert.Equal("secureElement", Assert.Throws<Exception>(() => Service(MX, device).PrintDailyReport(true)).Message);
            Assert.Empty(device.Recorded);
        }

        [Fact]
        public void MXByteProtocolJobsAreNotOffered()
        {
            var service = Service(MX, new DatecsMXDevice());
            // These jobs have no counterpart on the MX models and throw NotSupportedException
            // instead of printing.
            Assert.Throws<NotSupportedException>(() => service.GetDateTime());
            Assert.Throws<NotSupportedException>(() => service.PrintDiagnostics());
            Assert.Throws<NotSupportedException>(() => service.PrintNonFiscalReceipt(Receipt()));
        }

        [Fact]
        public void WiFiReceiptMapsItemsVatAndPaymentsToECRSteps()
        {
            var device = new DaisyWiFiDevice();
            var receipt = Receipt(PaymentEnum.WithCreditCard);
            // The single card payment from Receipt is replaced by 2.00 on card plus 3.20 in cash,
            // which still sums to 5.20.
            receipt.TotalAmounts.Clear();
            receipt.TotalAmounts.Add(new TotalPrintHelper(2.00m, PaymentEnum.WithCreditCard));
            receipt.TotalAmounts.Add(new TotalPrintHelper(3.20m, PaymentEnum.Cash));   // each payment sends its own amount
            var result = Service(WiFi, device).PrintFiscalReceipt(receipt);

            Assert.Equal(1UL, result.ReceiptNumber);
            // Card maps to payment code C and cash to P, in the order the payments were added, and
            // VAT letter Б is passed through unchanged. The header ends in the OperationNumber 7,
            // and TOTAL is followed by the device receipt number #1.
            Assert.Equal(new[] { "FISCAL RECEIPT DY000001-OP01-0000007 operator 1", "SALE Coffee 2 x 1.50 Б", "SALE Croissant 1 x 2.20 Б", "PAYMENT C 2.00", "PAYMENT P 3.20", "TOTAL 5.20 #1" }, device.Recorded);
        }

        [Fact]
        public void WiFiRefundLinksTheOriginalReceipt()
        {
            var device = new DaisyWiFiDevice();
            Service(WiFi, device).PrintRefund(Refund());

            Assert.StartsWith("REFUND RECEIPT DY000001-OP01-0000012 for ", device.Recorded[0]);
            // The original receipt's date is written as day-month-two-digit-year with the time,
            // and OperatorMistake goes out as reason 1.
            Assert.EndsWith("of 05-01-26 10:00:00 reason 1", device.Recorded[0]);
            Assert.Equal("TOTAL 1.50 #1", device.Recorded.Last());
        }

        [Fact]
        public void WiFiNonFiscalReceiptAndDocumentPrintTheirTemplates()
        {
            var device = new DaisyWiFiDevice();
            var service = Service(WiFi, device);
            // Both the non-fiscal receipt and the Default document print as service documents, so
            // the device numbers them 1 and 2 and each lists Coffee once.
            Assert.Equal(1UL, service.PrintNonFiscalReceipt(Receipt()).ReceiptNumber);
            service.PrintDocument(Receipt(), SupportedDocumentsEnum.Default);

            Assert.Equal(2, device.Recorded.Count(l => l == "SERVICE DOCUMENT"));
            Assert.Equal("END SERVICE DOCUMENT #2", device.Recorded.Last());
            Assert.Equal(2, device.Recorded.Count(l => l.Contains("Coffee")));
        }

        [Fact]
        public void WiFiDailyReportsPrintButReturnNull()
        {
            var device = new DaisyWiFiDevice();
            var service = Service(WiFi, device);
            service.PrintFiscalReceipt(Receipt());

            // Both reports print, but the service returns null for them, so the caller gets no
            // report number.
            Assert.Null(service.PrintDailyReport(false));
            Assert.Null(service.PrintDailyReport(true));
            // The Z report takes the next device number (#2) after the receipt (#1), and both
            // reports show the 5.20 day total.
            Assert.Equal(new[] { "X REPORT total 5.20", "Z REPORT total 5.20 #2" }, device.Recorded.TakeLast(2));
        }

        [Fact]
        public void WiFiDuplicateReprintsTheLastReceipt()
        {
            var device = new DaisyWiFiDevice();
            var service = Service(WiFi, device);
            service.PrintFiscalReceipt(Receipt());
            // The duplicate gets its own device number, 2, rather than the original receipt's 1.
            Assert.Equal(2UL, service.PrintDuplicate().ReceiptNumber);

            // The original receipt fills the first five lines (header, two sales, payment, total),
            // so Skip(5) lands on the DUPLICATE marker and the reprinted header.
            Assert.Equal(new[] { "DUPLICATE", "FISCAL RECEIPT DY000001-OP01-0000007 operator 1" }, device.Recorded.Skip(5).Take(2));
        }

        [Fact]
        public void WiFiSetDateTimeCorrectsADriftedClock()
        {
            // The device clock runs three hours behind. After SetDateTime the drift must be under
            // five seconds, and the clock setting must be the only recorded line.
            var device = new DaisyWiFiDevice { ClockDrift = TimeSpan.FromHours(-3) };
            Assert.True(Service(WiFi, device).SetDateTime(DateTime.Now));

            Assert.StartsWith("CLOCK SET", Assert.Single(device.Recorded));
            Assert.True(device.ClockDrift.Duration() < TimeSpan.FromSeconds(5));
        }

        [Fact]
        public void WiFiSerialAndFMNumbersComeFromDiagnosticInfo()
        {
            var service = Service(WiFi, new DaisyWiFiDevice { SerialNumber = "DY777777", FiscalMemoryNumber = "36777777" });
            Assert.Equal("DY777777", service.GetPrinterSerialNumber());
            Assert.Equal("36777777", service.GetPrinterFiscalMemoryNumber());
        }

        [Fact]
        public void WiFiOpenReceiptIsCancelledAndDeviceErrorsBecomeMessages()
        {
            // Before a receipt, an open fiscal receipt is cancelled and then the one-hour clock
            // drift is corrected, in that order, although this test never asks for the time to be
            // set.
            var device = new DaisyWiFiDevice { FiscalReceiptOpen = true, ClockDrift = TimeSpan.FromHours(1) };
            var service = Service(WiFi, device);
            service.PrintFiscalReceipt(Receipt());
            Assert.Equal("RECEIPT CANCELLED", device.Recorded[0]);
            Assert.StartsWith("CLOCK SET", device.Recorded[1]);
            Assert.Equal("TOTAL 5.20 #1", device.Recorded.Last());
            // An open service document is closed first instead, and the receipt that follows is
            // still numbered #1.
            var withServiceDocument = new DaisyWiFiDevice { ServiceDocumentOpen = true };
            Service(WiFi, withServiceDocument).PrintFiscalReceipt(Receipt());
            Assert.Equal("END SERVICE DOCUMENT #1", withServiceDocument.Recorded[0]);

            // The device now expects operator password 2 while Data sends 1. The device's error
            // text becomes the message of CommandCanNotBeExcutedException.
            device.OperatorPassword = 2;
            var error = Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt()));
            Assert.StartsWith("Въведена е грешна парола", error.Message);
        }
    }
}
