/*
 * Runs printer service jobs for the Datecs X models and the Порт models against the simulated
 * DatecsXDevice and PortDevice and checks their printout, document numbers and cash. Service
 * passes no country and two callbacks: the ask callback records the question, clears the device's
 * status flags and consents, so a job can carry on after the question, and the warn callback only
 * collects messages. Vat wraps a raw group code in a Bulgarian VATModel, so tests choose the code
 * the device must map. Receipt builds a 5.20 two-item sale and Refund a 1.50 refund of receipt 1.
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
    /// <summary>Datecs X (DP-05L … FP-700X) and Port printers on the X-framing stand-in, through PrinterServices.</summary>
    public class DatecsXTests
    {
        /// <summary>
        /// asked collects operator questions and warned collects warnings; xUnit gives each test a
        /// fresh pair.
        /// </summary>
        readonly List<string> asked = new List<string>(), warned = new List<string>();

        IPrinterService Service(string model, DatecsXDevice device)
            => Caller.Service(model, device, null, (title, messages) => { asked.AddRange(messages); device.StatusFlags = 0; return true; }, (title, messages) => warned.AddRange(messages));

        /// <summary>
        /// The code is used as given, so the payment test can check how each code maps to a device
        /// VAT group.
        /// </summary>
        static VATModel Vat(string code) => new VATModel(code, "", SupportedCountriesEnum.BG);

        static ExtendedPrintData<ItemPrintData> Receipt(PaymentEnum payment = PaymentEnum.Cash, string vat = "1")
        {
            var receipt = new ExtendedPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "1", UserName = "Operator 1", OperationNumber = 1 };
            receipt.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 2m, SinglePrice = 1.50m, VAT = Vat(vat) });
            receipt.Items.Add(new ItemPrintData { ItemName = "Croissant", Quantity = 1m, SinglePrice = 2.20m, VAT = Vat(vat) });
            // Fixed at 3.00 + 2.20 = 5.20.
            receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, payment));
            return receipt;
        }

        static RefundData<ItemPrintData> Refund()
        {
            // A refund of receipt 1, dated now, for one coffee at 1.50.
            var refund = new RefundData<ItemPrintData>(SupportedCountriesEnum.BG) { UserNumber = "1", UserPassword = "1", UserName = "Operator 1", OperationNumber = 1, ReceiptNumber = "1", ReceiptDate = DateTime.Now, Reason = RefundReasonEnum.Return };
            refund.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 1m, SinglePrice = 1.50m, VAT = Vat("1") });
            refund.TotalAmounts.Add(new TotalPrintHelper(refund.Total, PaymentEnum.Cash));
            return refund;
        }

        [Fact]
        public void DiagnosticsPrintsTheDiagnosticReport()
        {
            var device = new DatecsXDevice();
            Assert.True(Service("Datecs DP-25X", device).PrintDiagnostics());
            Assert.Equal(new[] { "DIAGNOSTICS" }, device.Recorded);
        }

        [Fact]
        public void DateTimeIsReadFromTheDeviceClock()
        {
            // The device clock runs three hours behind, so the read must equal now minus three
            // hours within two seconds.
            var device = new DatecsXDevice { ClockOffset = TimeSpan.FromHours(-3) };
            var read = Service("Datecs FP-700X", device).GetDateTime();
            Assert.InRange((DateTime.Now.AddHours(-3) - read).TotalSeconds, -2, 2);
        }

        [Fact]
        public void SetDateTimeSetsAClockThatIsOff()
        {
            var device = new DatecsXDevice { ClockOffset = TimeSpan.FromDays(1), ReadLimit = 7 };   // replies reach the service in pieces
            // The clock is a day ahead, so SetDateTime must set it; afterwards the offset is under
            // two seconds and one CLOCK SET line with today's dd-MM-yy is printed.
            Assert.True(Service("Datecs FMP-350X", device).SetDateTime(DateTime.Now));
            Assert.StartsWith("CLOCK SET " + DateTime.Now.ToString("dd-MM-yy"), device.Recorded.Single());
            Assert.InRange(device.ClockOffset.TotalSeconds, -2, 2);
        }

        [Theory]
        [InlineData(false, "X REPORT #101")]
        [InlineData(true, "Z REPORT #101")]
        public void DailyReportPrintsXOrZ(bool z, string printed)
        {
            var device = new DatecsXDevice();
            var result = Service("Datecs WP-50X", device).PrintDailyReport(z);
            Assert.Equal(new[] { printed }, device.Recorded);
            // A fresh device reports DT000001 and 02000001 and numbers its first document 101.
            Assert.Equal(("DT000001", "02000001", 101UL), (result.DeviceNumber, result.FiscalMemoryNumber, result.ReceiptNumber));
        }

        [Fact]
        public void FiscalReceiptSellsPaysAndCloses()
        {
            // LastDocument 41 makes this receipt number 42.
            var device = new DatecsXDevice { LastDocument = 41 };
            var result = Service("Datecs DP-25X", device).PrintFiscalReceipt(Receipt());
            // The filter drops padded text lines and the FISCAL opening line; VAT code 1 prints as
            // group 2 and cash as payment 0.
            Assert.Equal(new[] { "SALE Coffee 2 x 1.50 VAT 2", "SALE Croissant 1 x 2.20 VAT 2", "SUBTOTAL 5.20", "PAYMENT 0 5.20", "RECEIPT #42 CLOSED total 5.20" },
                device.Recorded.Where(l => l.Contains(" ") && l == l.Trim() && !l.StartsWith("FISCAL")));
            Assert.Equal(("DT000001", "02000001", 42UL, 5.20m), (result.DeviceNumber, result.FiscalMemoryNumber, result.ReceiptNumber, result.TotalReceipt));
            Assert.False(device.ReceiptOpen);
            // The cash sale adds 5.20 to the device's cash, which starts at 0.
            Assert.Equal(5.20m, device.Cash);
        }

        [Fact]
        public void NonFiscalReceiptPrintsTextLines()
        {
            var device = new DatecsXDevice();
            var result = Service("Datecs WP-500X", device).PrintNonFiscalReceipt(Receipt());
            Assert.Equal("NON-FISCAL RECEIPT", device.Recorded.First());
            Assert.Contains(device.Recorded, l => l.StartsWith("Croissant") && l.Contains("2.20"));
            Assert.Equal("NON-FISCAL #101 CLOSED", device.Recorded.Last());
            Assert.Equal(101UL, result.ReceiptNumber);
        }

        [Fact]
        public void RefundOpensAgainstTheOriginalReceipt()
        {
            var device = new DatecsXDevice();
            var result = Service("Datecs DP-05L", device).PrintRefund(Refund());
            // The opening line names the original receipt as #0999999991 and ends with the reason.
            Assert.StartsWith("REFUND RECEIPT of #0999999991", device.Recorded.First());
            Assert.EndsWith("reason 1", device.Recorded.First());
            Assert.Contains("SALE Coffee 1 x 1.50 VAT 2", device.Recorded);
            Assert.Equal("REFUND #101 CLOSED total 1.50", device.Recorded.Last());
            // A refund takes cash out of the device, so its cash ends at −1.50.
            Assert.Equal(("DT000001", 101UL, -1.50m), (result.DeviceNumber, result.ReceiptNumber, device.Cash));
        }

        [Fact]
        public void FirmwareDateAndRevisionComeFromTheInfoReply()
        {
            var service = Service("Datecs FMP-55X", new DatecsXDevice());
            Assert.Equal(new DateTime(2013, 11, 19, 10, 0, 0), service.GetPrinterFirmwareDate());
            // The X family reports revision 1.00 from the same info reply date.
            Assert.Equal("1.00", service.GetPrinterFirmwareRevision());
        }

        [Theory]
        [InlineData(MoneyTransferEnum.CashIn, "CASH IN 10.00 #101", 10)]
        [InlineData(MoneyTransferEnum.CashOut, "CASH OUT 10.00 #101", -10)]
        public void MoneyTransferMovesCash(MoneyTransferEnum type, string printed, decimal cash)
        {
            var device = new DatecsXDevice();
            var result = Service("Datecs WP-55X", device).MoneyTransfer(type, 10m, "1", "1");
            Assert.Equal(new[] { printed }, device.Recorded);
            // The printed amount is 10.00 either way, while TotalReceipt is +10 for cash in and
            // −10 for cash out.
            Assert.Equal((cash, 101UL), (result.TotalReceipt, result.ReceiptNumber));
        }

        [Fact]
        public void PeriodReportCoversTheDates()
        {
            var device = new DatecsXDevice();
            Service("Datecs FP-700X", device).PrintSummaryMonthReport(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            // Dates print as dd-MM-yy on this family.
            Assert.Equal(new[] { "PERIOD REPORT 01-03-24 - 31-03-24" }, device.Recorded);
        }

        [Fact]
        public void DuplicateReprintsTheLastReceipt()
        {
            var device = new DatecsXDevice { LastDocument = 7 };
            Assert.NotNull(Service("Datecs FMP-350X", device).PrintDuplicate());
            // The duplicate names the device's last document, 7.
            Assert.Equal(new[] { "DUPLICATE of #7" }, device.Recorded);
        }

        [Theory]
        [InlineData("Datecs DP-25X", "02000001")]
        [InlineData("Порт DPG-55", "36000042")]
        public void SerialAndFiscalMemoryNumbersComeFromTheInfoReply(string model, string fiscalMemory)
        {
            // Порт models get a PortDevice with their own serial and fiscal memory; Datecs models
            // get a fresh DatecsXDevice.
            var service = Service(model, model.StartsWith("Порт") ? new PortDevice { Serial = "ZK000009", FiscalMemory = "36000042" } : new DatecsXDevice());
            Assert.Equal(model.StartsWith("Порт") ? "ZK000009" : "DT000001", service.GetPrinterSerialNumber());
            Assert.Equal(fiscalMemory, service.GetPrinterFiscalMemoryNumber());
        }

        [Fact]
        public void JournalIsRefusedAsTheFamilyRefusesItAndPrintsNothing()
        {
            var device = new DatecsXDevice();
            // Refused before anything is printed.
            Assert.Throws<NotSupportedException>(() => Service("Datecs WP-50X", device).GetJournal(DateTime.Today.AddDays(-1), DateTime.Today));
            Assert.Empty(device.Recorded);
        }

        [Fact]
        public void PortReceiptAndRefundUseTheReceiptTypeAndQueryTheShift()
        {
            var device = new PortDevice();
            var service = Service("Порт DPG-25", device);
            var receipt = Receipt();
            receipt.Items.Add(new ItemPrintData { ItemName = "Gift wrap", Quantity = 3m, SinglePrice = 0.10m, VAT = receipt.Items[0].VAT, IsFakeItem = true });   // its text only, once
            var sale = service.PrintFiscalReceipt(receipt);
            // The fake item prints once, as text only.
            Assert.Single(device.Recorded, l => l.Contains("3.000 x 0.10"));
            service.PrintRefund(Refund());
            // Port opens both documents with a line naming the operator and numbers them 101 and
            // 102 in turn.
            Assert.Equal(new[] { "FISCAL RECEIPT operator 1", "RECEIPT #101 CLOSED total 5.20", "REFUND RECEIPT operator 1", "REFUND #102 CLOSED total 1.50" },
                device.Recorded.Where(l => l.Contains("RECEIPT") || l.Contains("CLOSED")));
            // Port prints no SUBTOTAL line.
            Assert.DoesNotContain("SUBTOTAL 5.20", device.Recorded);
            Assert.Equal((101UL, "DT000001"), (sale.ReceiptNumber, sale.DeviceNumber));
            // The sale's DocumentDateTime must lie within 30 seconds before now.
            Assert.InRange((DateTime.Now - sale.DocumentDateTime).TotalSeconds, 0, 30);
            // At least one request used command 0xFF.
            Assert.Contains(0xFF, device.Commands);
        }

        [Fact]
        public void PortForcesPayOutAndZReportWhenTheShiftIsOver()
        {
            // The shift began 25 hours ago and the drawer holds 30.
            var device = new PortDevice { ShiftStart = DateTime.Now.AddHours(-25), AutoPaidOutBeforeZ = "0", Cash = 30m };
            var result = Service("Порт DPG-150", device).PrintFiscalReceipt(Receipt());
            // Before the receipt the service pays out the whole 30 and prints a Z report, which
            // take 101 and 102, so the receipt gets 103.
            Assert.Equal(new[] { "CASH OUT 30.00 #101", "Z REPORT #102", "FISCAL RECEIPT operator 1" }, device.Recorded.Take(3));
            Assert.Equal("RECEIPT #103 CLOSED total 5.20", device.Recorded.Last());
            Assert.Equal(103UL, result.ReceiptNumber);
        }

        [Fact]
        public void PortItemDiscountAndSurchargeCarryTheirType()
        {
            var device = new PortDevice();
            var receipt = Receipt();
            (receipt.Items[0].DiscountPercent, receipt.Items[1].DiscountPercent) = (10m, -10m);
            receipt.TotalAmounts.Clear();
            // The payment is rebuilt from receipt.Total after the item percentages are set.
            receipt.TotalAmounts.Add(new TotalPrintHelper(receipt.Total, PaymentEnum.Cash));
            Service("Порт DPG-25", device).PrintFiscalReceipt(receipt);
            // 10 is a discount and −10 a surcharge, printed as -10.00% and +10.00%.
            Assert.Equal(new[] { "SALE Coffee 2 x 1.50 VAT 1 -10.00%", "SALE Croissant 1 x 2.20 VAT 1 +10.00%" }, device.Recorded.Where(l => l.StartsWith("SALE")));
            // Coffee 3.00 − 10% = 2.70 plus Croissant 2.20 + 10% = 2.42 gives 5.12.
            Assert.Equal("RECEIPT #101 CLOSED total 5.12", device.Recorded.Last());
        }

        [Fact]
        public void PortDailyReportToleratesError110109()
        {
            var device = new PortDevice();
            // Error 110109 on the 0x45 request is tolerated and the Z report still returns a
            // result, whereas 111002 on the same request stops it.
            device.Errors[0x45] = 110109;
            Assert.NotNull(Service("Порт DPG-25", device).PrintDailyReport(true));
            device.Errors[0x45] = 111002;
            Assert.Throws<CommandCanNotBeExcutedException>(() => Service("Порт DPG-25", device).PrintDailyReport(true));
        }

        [Theory]
        [InlineData("Порт DPG-25", SupportedPrintersEnum.Port25)]
        [InlineData("Порт DPG-25 V2", SupportedPrintersEnum.Port25V2)]
        [InlineData("Порт DPG-50 V2", SupportedPrintersEnum.Port50V2)]
        [InlineData("Порт DPG-55 V2", SupportedPrintersEnum.Port55V2)]
        [InlineData("Порт Pay-58", SupportedPrintersEnum.PortPay58)]
        [InlineData("Порт Pay-150", SupportedPrintersEnum.PortPay80)]
        public void EveryPortModelIsListedAndServed(string model, SupportedPrintersEnum type)
        {
            // Each display name maps to its SupportedPrintersEnum value.
            Assert.Equal(type, PrinterServices.GetSupportedPrinterEnumByName(model));
            // A fresh PortDevice reports DT000001.
            Assert.Equal("DT000001", Service(model, new PortDevice()).GetPrinterSerialNumber());
        }

        [Theory]
        [InlineData(PaymentEnum.Cash, "1", "PAYMENT 0 5.20", "VAT 2")]
        [InlineData(PaymentEnum.WithCreditCard, "2", "PAYMENT 1 5.20", "VAT 1")]
        [InlineData(PaymentEnum.WithDebitCard, "4", "PAYMENT 2 5.20", "VAT 4")]
        [InlineData(PaymentEnum.VoucherPayment, "3", "PAYMENT 3 5.20", "VAT 3")]
        [InlineData(PaymentEnum.Check, "1", "PAYMENT 0 5.20", "VAT 2")]
        public void PaymentTypesAndBulgarianVatGroupsMapToDeviceCodes(PaymentEnum payment, string vat, string paid, string group)
        {
            var device = new DatecsXDevice();
            // Check pays like cash with code 0; VAT codes 1 and 2 become groups 2 and 1, while 3
            // and 4 keep their number.
            Service("Datecs DP-25X", device).PrintFiscalReceipt(Receipt(payment, vat));
            Assert.Contains(paid, device.Recorded);
            Assert.EndsWith(group, device.Recorded.First(l => l.StartsWith("SALE")));
        }

        [Fact]
        public void AnOpenReceiptLeftOnTheDeviceIsCancelledFirst()
        {
            var device = new DatecsXDevice { ReceiptOpen = true };
            Service("Datecs FP-700X", device).PrintFiscalReceipt(Receipt());
            // The cancel comes before the new receipt opens, and user number 1 is sent as 0001.
            Assert.Equal(new[] { "RECEIPT CANCELLED", "FISCAL RECEIPT operator 0001" }, device.Recorded.Take(2));
            Assert.Equal("RECEIPT #101 CLOSED total 5.20", device.Recorded.Last());
        }

        [Fact]
        public void DeviceErrorsStopTheJobWithTheirMessage()
        {
            var device = new DatecsXDevice();
            // An error set on the 0x31 request stops the receipt with strSyntaxЕrror.
            device.Errors[0x31] = 111002;
            var error = Assert.Throws<CommandCanNotBeExcutedException>(() => Service("Datecs DP-25X", device).PrintFiscalReceipt(Receipt()));
            Assert.Equal(LocalizationService.GetValue("strSyntaxЕrror"), error.Message);

            device = new DatecsXDevice();
            // An error on the 0x35 request becomes strNotEnoughMoney, and the receipt already
            // opened is cancelled.
            device.Errors[0x35] = 111017;
            error = Assert.Throws<CommandCanNotBeExcutedException>(() => Service("Datecs DP-25X", device).PrintFiscalReceipt(Receipt()));
            Assert.Equal(LocalizationService.GetValue("strNotEnoughMoney"), error.Message);
            Assert.Equal("RECEIPT CANCELLED", device.Recorded.Last());
        }

        [Fact]
        public void StatusFlagsBecomeStopsAndOperatorQuestions()
        {
            var device = new DatecsXDevice { StatusFlags = (ulong)DatecsStateEnum.FiscalMemoryIsFull };
            // A full fiscal memory stops the job before any receipt opens.
            Assert.Throws<CommandCanNotBeExcutedException>(() => Service("Datecs DP-25X", device).PrintFiscalReceipt(Receipt()));
            Assert.DoesNotContain(device.Recorded, l => l.StartsWith("FISCAL RECEIPT"));

            device = new DatecsXDevice { StatusFlags = (ulong)DatecsStateEnum.NoPaper };
            // No paper asks the operator; the consenting callback clears the flag, so the receipt
            // goes ahead without an exception.
            Service("Datecs DP-25X", device).PrintFiscalReceipt(Receipt());
            Assert.Contains(LocalizationService.GetValue("strNoPaperLeft"), asked);
        }
    }
}
