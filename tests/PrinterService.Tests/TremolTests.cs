/*
 * Runs print jobs for the models named in each test on a TremolDevice, which logs every printed
 * line in Recorded and exposes flags the tests flip, such as ExtraStatus, State, ReceiptOpen and
 * Fiscalized. Service builds the settings for one model and country through
 * PrinterServices.GetFiscalDeviceServices. It wires the operator prompt to record its messages in
 * asked and then run operatorFixes, so a test can clear a blocking status while the service waits
 * for an answer. Fill and Receipt create the shared data, Coffee 2 × 1.50 and Croissant 1 × 2.20
 * for 5.20, taking VAT groups from the country's table. Several tests run more than one job on the
 * same service, so later steps see the device state that earlier ones left.
 */
using Common.Enums;
using Common.Exceptions;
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
    /// <summary>Tremol fiscal printers (classic, reworked, M20/M23, G03) through PrinterServices on the Tremol stand-in.</summary>
    public class TremolTests
    {
        /// <summary>
        /// Holds every message the service shows in an operator prompt, across all jobs of one
        /// test, in the order shown.
        /// </summary>
        readonly List<string> asked = new List<string>();
        /// <summary>
        /// Runs inside the prompt before it answers; a test sets it to clear the reported fault so
        /// the service's next status check can find it gone.
        /// </summary>
        Action operatorFixes = () => { };

        /// <summary>
        /// Ukraine is the default country, and the settings carry operator 1 with password 0 and a
        /// Bulgarian culture.
        /// </summary>
        IPrinterService Service(string model, TremolDevice device, SupportedCountriesEnum country = SupportedCountriesEnum.Ukraine)
        {
            var settings = new SelectedSettingsDevice
            {
                FiscalDevise = model, PrinterName = model, SupportedCountriesEnum = country,
                UserNumber = "1", UserPassword = "0", UserName = "Operator 1", Language = new CultureInfo("bg"),
            };
            // The prompt callback always answers true, so each prompt counts as handled. The
            // second callback discards whatever it is given.
            return PrinterServices.GetFiscalDeviceServices(new BaseFiscalPrintSettings(settings), EncodingEnum.Windows1251, device,
                (title, messages) => { asked.AddRange(messages); operatorFixes(); return true; }, (title, messages) => { });
        }

        /// <summary>Two items (the second in VAT group <paramref name="secondVat"/>) paid by <paramref name="payment"/>, or one item.</summary>
        static T Fill<T>(T data, SupportedCountriesEnum country, bool twoItems = true, PaymentEnum payment = PaymentEnum.Cash, decimal? paid = null, int secondVat = 0) where T : PrintData<ItemPrintData>
        {
            // A country missing from SupportedVATGroups falls back to a single group A at 12%.
            // secondVat indexes the chosen table, so it must be within that table's length.
            var vat = PrinterServices.SupportedVATGroups.TryGetValue(country, out var groups) ? groups : new[] { new VATModel("1", "A", 12m) };
            data.UserNumber = "1"; data.UserPassword = "0"; data.UserName = "Operator 1"; data.OperationNumber = 1;
            data.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 2m, SinglePrice = 1.50m, VAT = vat[0] });
            // With twoItems false only Coffee remains, for a 3.00 total.
            if (twoItems) data.Items.Add(new ItemPrintData { ItemName = "Croissant", Quantity = 1m, SinglePrice = 2.20m, VAT = vat[secondVat] });
            // paid replaces only the payment amount; paid: 4m leaves a 5.20 receipt paid with
            // 4.00.
            data.TotalAmounts.Add(new TotalPrintHelper(paid ?? data.Total, payment));
            return data;
        }

        static ExtendedPrintData<ItemPrintData> Receipt(SupportedCountriesEnum country, PaymentEnum payment = PaymentEnum.Cash, decimal? paid = null, int secondVat = 0)
            => Fill(new ExtendedPrintData<ItemPrintData>(), country, true, payment, paid, secondVat);

        [Fact]
        public void DiagnosticsIsPrinted()
        {
            var device = new TremolDevice();
            Assert.True(Service("Tremol FP01-KL-V2", device).PrintDiagnostics());
            Assert.Equal(new[] { "DIAGNOSTICS" }, device.Recorded);
        }

        [Fact]
        public void ClockIsSetAndReadBack()
        {
            var device = new TremolDevice();
            using var service = Service("Tremol S21", device);
            // Setting the target three hours ahead makes it plain that the read-back comes from
            // the device clock, not the local one.
            DateTime target = DateTime.Now.AddHours(3);

            Assert.True(service.SetDateTime(target));
            // The recorded format uses a single y for the year, and the value read back only has
            // to fall within one minute of the target.
            Assert.Equal("DATE SET " + target.ToString("dd-MM-y HH:mm:ss", CultureInfo.InvariantCulture), device.Recorded.Single());
            Assert.InRange(service.GetDateTime(), target.AddMinutes(-1), target.AddMinutes(1));
        }

        [Fact]
        public void XAndZReportsAreNumberedFromTheDevice()
        {
            var device = new TremolDevice();
            using var service = Service("Tremol ZS-KL-V2", device);

            var x = service.PrintDailyReport(false);
            var z = service.PrintDailyReport(true);

            Assert.Equal(new[] { "X REPORT", "Z REPORT" }, device.Recorded);
            // The X report takes device number 42 and the Z report 43, and the Z result also
            // carries the device serial and fiscal memory number.
            Assert.Equal(("ZK123456", "50123456", 42UL, 43UL), (z.DeviceNumber, z.FiscalMemoryNumber, x.ReceiptNumber, z.ReceiptNumber));
        }

        [Fact]
        public void FiscalReceiptSendsItemsAndTakesTheNumberReturnedAtClose()
        {
            var device = new TremolDevice();
            var receipt = Receipt(SupportedCountriesEnum.Bulgaria);
            receipt.Items.Add(new ItemPrintData { ItemName = "Gift wrap", Quantity = 3m, SinglePrice = 0.10m, VAT = receipt.Items[0].VAT, IsFakeItem = true });   // its text only, once
            var result = Service("Tremol FP15-KL-V2", device, SupportedCountriesEnum.Bulgaria).PrintFiscalReceipt(receipt);
            // A fake item prints one text line with its quantity as 3.000 and adds nothing to the
            // 5.20 total the result reports.
            Assert.Single(device.Recorded, l => l.Contains("3.000 x 0.10"));

            // For Bulgaria each item goes out as quantity 1 at its line total, so Coffee 2 × 1.50
            // becomes 1 x 3.00.
            Assert.Contains("SALE Coffee 1 x 3.00 Б", device.Recorded);
            Assert.Contains("SALE Croissant 1 x 2.20 Б", device.Recorded);
            Assert.Contains("PAYMENT 0 5.20", device.Recorded);
            // The receipt number comes from the close step, and the result repeats 42 and builds
            // its verification value from the serial and that number.
            Assert.Equal("RECEIPT CLOSED 42", device.Recorded.Last());
            Assert.Equal((42UL, 5.20m, "https://verify.example/ZK123456/42"), (result.ReceiptNumber, result.TotalReceipt, result.VerificationUrl));
        }

        [Fact]
        public void KazakhstanReceiptSendsItems()
        {
            var device = new TremolDevice();
            var result = Service("Tremol M23", device, SupportedCountriesEnum.Kazakhstan).PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Kazakhstan));

            // Kazakhstan keeps the quantity and unit price as entered, 2 x 1.50, with VAT letter
            // A.
            Assert.Contains("SALE Coffee 2 x 1.50 A", device.Recorded);
            Assert.Contains("SALE Croissant 1 x 2.20 A", device.Recorded);
            Assert.Equal(42UL, result.ReceiptNumber);
        }

        [Fact]
        public void G03ReceiptIsPaidOnceAndSendsItemsAtTheirUnitPrice()
        {
            var device = new TremolDevice();
            var result = Service("Trenol G03 type B/C", device, SupportedCountriesEnum.Bulgaria).PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Bulgaria));

            // For Bulgaria this model also folds each item to 1 x its line total.
            Assert.Contains("SALE Coffee 1 x 3.00 Б", device.Recorded);
            Assert.Contains("SALE Croissant 1 x 2.20 Б", device.Recorded);
            // Exactly one SUBTOTAL and one PAYMENT are sent, in that order, each for the full
            // 5.20.
            Assert.Equal(new[] { "SUBTOTAL 5.20", "PAYMENT 0 5.20" }, device.Recorded.Where(l => l.StartsWith("SUBTOTAL") || l.StartsWith("PAYMENT")));
            Assert.Equal((42UL, "RECEIPT CLOSED 42"), (result.ReceiptNumber, device.Recorded.Last()));

            var macedonian = new TremolDevice();
            Service("Trenol G03 type B/C", macedonian, SupportedCountriesEnum.Macedonia).PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Macedonia));
            // For Macedonia the same model keeps 2 x 1.50 with letter A.
            Assert.Contains("SALE Coffee 2 x 1.50 A", macedonian.Recorded);
        }

        [Fact]
        public void NonFiscalReceiptPrintsItsTemplateLines()
        {
            var device = new TremolDevice();
            var result = Service("Tremol M20", device).PrintNonFiscalReceipt(Receipt(SupportedCountriesEnum.Ukraine));

            // The non-fiscal receipt opens and closes on the device. Each item prints as a text
            // line ending with its line total and VAT letter, and the closing number 42 fills the
            // result.
            Assert.Equal("NON-FISCAL OPEN", device.Recorded.First());
            Assert.Contains(device.Recorded, line => line.StartsWith("Coffee") && line.EndsWith("3.00 A"));
            Assert.Equal("NON-FISCAL CLOSED 42", device.Recorded.Last());
            Assert.Equal(("50123456", 42UL), (result.FiscalMemoryNumber, result.ReceiptNumber));
        }

        [Fact]
        public void RefundNamesTheOriginalReceiptAndIsPaidBackOnce()
        {
            var device = new TremolDevice();
            // Fill is reused with twoItems false, so the refund holds only Coffee for 3.00; the
            // original receipt is dated the day before.
            var refund = Fill(new RefundData<ItemPrintData>(SupportedCountriesEnum.Bulgaria) { ReceiptNumber = "000000017", ReceiptDate = DateTime.Now.AddDays(-1), Reason = RefundReasonEnum.Return }, SupportedCountriesEnum.Bulgaria, twoItems: false);
            var result = Service("Tremol FP07-KL-V2", device, SupportedCountriesEnum.Bulgaria).PrintRefund(refund);

            // The leading zeros of 000000017 are dropped when the refund is opened.
            Assert.Equal("REFUND OPEN of 17", device.Recorded.First());
            Assert.Contains("SALE Coffee 1 x 3.00 Б", device.Recorded);
            Assert.Equal(new[] { "SUBTOTAL 3.00", "PAYMENT 0 3.00" }, device.Recorded.Where(l => l.StartsWith("SUBTOTAL") || l.StartsWith("PAYMENT")));
            Assert.Equal((42UL, 3.00m), (result.ReceiptNumber, result.TotalReceipt));
        }

        [Fact]
        public void FirmwareDateAndRevisionAreRead()
        {
            using var service = Service("Tremol SB", new TremolDevice());
            // The firmware date and revision are read from the device's reply: here a fixed date
            // with time, and 2.05.
            Assert.Equal(new DateTime(2013, 11, 19, 10, 0, 0), service.GetPrinterFirmwareDate());
            Assert.Equal("2.05", service.GetPrinterFirmwareRevision());
        }

        [Fact]
        public void MoneyInAndOutWithThePaddedPassword()
        {
            var device = new TremolDevice();
            using var service = Service("Tremol ZM-KL-V2", device);

            // Both transfers are sent as operator 1 with password 0.
            var cashIn = service.MoneyTransfer(MoneyTransferEnum.CashIn, 10m, "1", "0");
            var cashOut = service.MoneyTransfer(MoneyTransferEnum.CashOut, 5m, "1", "0");

            Assert.Equal(new[] { "CASH IN 10.00", "CASH OUT 5.00" }, device.Recorded);
            // A cash out comes back as a negative total (5.00 out gives -5) and takes device
            // number 43.
            Assert.Equal((10m, -5m, 43UL), (cashIn.TotalReceipt, cashOut.TotalReceipt, cashOut.ReceiptNumber));
        }

        [Fact]
        public void PeriodReportNeedsAFiscalizedMemory()
        {
            var device = new TremolDevice();
            using var service = Service("Tremol S-KL-V2", device);

            // The later date is passed first, yet the recorded range runs from the first day to
            // the last, each written as ddMMyy.
            var result = service.PrintSummaryMonthReport(new DateTime(2026, 3, 31), new DateTime(2026, 3, 1));
            // Once the memory is not fiscalized, the same report returns null without printing, so
            // Recorded keeps a single line.
            device.Fiscalized = false;

            Assert.Equal(new[] { "PERIOD REPORT 010326-310326" }, device.Recorded);
            Assert.Equal(42UL, result.ReceiptNumber);
            Assert.Null(service.PrintSummaryMonthReport(DateTime.Today.AddDays(-7), DateTime.Today));
        }

        [Fact]
        public void DuplicateIsPrintedOnceThenRefused()
        {
            var device = new TremolDevice();
            using var service = Service("Tremol Z-KL-V2", device);

            // The first duplicate reprints receipt 41 and names the device serial.
            Assert.Equal("ZK123456", service.PrintDuplicate().DeviceNumber);
            // A second duplicate of the same receipt is refused before anything is printed, with
            // the localized already-issued message.
            var refused = Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintDuplicate());

            Assert.Equal(new[] { "DUPLICATE 41" }, device.Recorded);
            Assert.Equal(Common.Resources.LocalizationService.GetValue("strAlreadyIssuedDuplicate"), refused.Message);
        }

        [Fact]
        public void SerialAndFiscalMemoryNumbersComeFromTheDevice()
        {
            using var service = Service("Tremol A19 Plus", new TremolDevice { SerialNumber = "ZK999001", FiscalMemoryNumber = "50999001" });
            Assert.Equal(("ZK999001", "50999001"), (service.GetPrinterSerialNumber(), service.GetPrinterFiscalMemoryNumber()));
        }

        [Fact]
        public void PaymentCodesAndVatLettersFollowTheGenerator()
        {
            var classic = new TremolDevice();
            var reworked = new TremolDevice();
            // secondVat: 2 puts Croissant in the third Bulgarian VAT group.
            Service("Tremol S21", classic, SupportedCountriesEnum.Bulgaria).PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Bulgaria, PaymentEnum.WithCreditCard, secondVat: 2));
            Service("Tremol FP03-KL-V2", reworked, SupportedCountriesEnum.Bulgaria).PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Bulgaria, PaymentEnum.WithCreditCard));

            Assert.Contains("SALE Croissant 1 x 2.20 В", classic.Recorded);
            // The classic model sends card as payment code 7 and the third group as letter В; the
            // reworked FP03 model sends card as code 1.
            Assert.Contains("PAYMENT 7 5.20", classic.Recorded);
            Assert.Contains("PAYMENT 1 5.20", reworked.Recorded);
            // Debit card has no code on the M23 in Bulgaria and throws NotSupportedException with
            // the fixed text Not supported Card!.
            Assert.Equal("Not supported Card!", Assert.Throws<NotSupportedException>(() => Service("Tremol M23", new TremolDevice(), SupportedCountriesEnum.Bulgaria)
                .PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Bulgaria, PaymentEnum.WithDebitCard))).Message);
        }

        [Fact]
        public void ItemsGoOutOnlyForTheCountriesTheServiceNames()
        {
            var device = new TremolDevice();
            Service("Tremol FP01-KL-V2", device).PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Ukraine));
            // With Ukraine as the country no SALE line is sent and the subtotal reads 0.00, yet
            // the full 5.20 is paid and the receipt closes as 42.
            Assert.Equal(new[] { "RECEIPT OPEN operator 1", "SUBTOTAL 0.00", "PAYMENT 0 5.20", "RECEIPT CLOSED 42" }, device.Recorded);
        }

        [Fact]
        public void StatusFlagsAskTheOperatorOrStop()
        {
            var device = new TremolDevice { ExtraStatus = 0x100 }; // no paper
            // The prompt clears the no-paper flag, so the diagnostics job that raised it can go
            // on.
            operatorFixes = () => device.ExtraStatus = 0;
            using var service = Service("Tremol M-KL-V2", device);

            Assert.True(service.PrintDiagnostics());
            // Exactly one prompt was shown, with the localized no-paper text.
            Assert.Equal(new[] { Common.Resources.LocalizationService.GetValue("strPrinterNotReadyNoPaper") }, asked);

            device.ExtraStatus = 0x40; // hardware clock error blocks a new receipt
            // This flag raises no prompt: the job stops with the generic cannot-execute message
            // before any receipt is opened.
            var stop = Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Bulgaria)));
            Assert.Equal(Common.Resources.LocalizationService.GetValue("strCommandCanNotBeExecuted"), stop.Message);
            Assert.DoesNotContain(device.Recorded, line => line.StartsWith("RECEIPT OPEN"));

            device.State = 0x30;   // a state byte the service does not know, four times: no response
            // The failure is reported through CommunicationException.Status rather than as a
            // message text.
            Assert.Equal(CommunicationStatusEnum.NoResponseFromPrinter, Assert.Throws<CommunicationException>(() => service.PrintDiagnostics()).Status);
            device.State = 0x41;   // busy for the whole 20-second window
            // A device that stays busy ends in PrinterIsNotReady rather than
            // NoResponseFromPrinter.
            Assert.Equal(CommunicationStatusEnum.PrinterIsNotReady, Assert.Throws<CommunicationException>(() => service.PrintDiagnostics()).Status);
            // Only the first diagnostics job printed; the two failing attempts recorded nothing.
            Assert.Equal(1, device.Recorded.Count(line => line == "DIAGNOSTICS"));
        }

        [Fact]
        public void DeviceErrorsAndAnOpenReceipt()
        {
            var device = new TremolDevice { ReceiptOpen = true };
            using var service = Service("Tremol FP24", device, SupportedCountriesEnum.Bulgaria);

            // paid: 4m leaves 1.20 of the 5.20 unpaid.
            var error = Assert.Throws<CommandCanNotBeExcutedException>(() => service.PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Bulgaria, paid: 4m)));

            // The receipt left open on the device is cancelled before the new one opens.
            Assert.Equal(new[] { "RECEIPT CANCELLED", "RECEIPT OPEN operator 1" }, device.Recorded.Take(2));
            // The unpaid residue surfaces as the localized payment-residue message.
            Assert.Equal(Common.Resources.LocalizationService.GetValue("strPaymentResidueAccount"), error.Message);
            // After the failure the new receipt stays open on the device rather than being
            // cancelled.
            Assert.True(device.ReceiptOpen);
        }

        [Fact]
        public void JournalIsRefusedByDesign()
        {
            using var service = Service("Tremol S25", new TremolDevice());
            // Asking for the journal throws NotSupportedException on this model.
            Assert.Throws<NotSupportedException>(() => service.GetJournal(DateTime.Today.AddDays(-1), DateTime.Today));
        }
    }
}
