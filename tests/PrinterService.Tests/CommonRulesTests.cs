using Common.Encodings;
using Common.Enums;
using Common.Helpers;
using Common.Resources;
using PrinterService.BasePrinterServices;
using PrinterService.Helpers;
using PrinterService.Helpers.SystemPrinters;
using PrinterService.Enums;
using PrinterService.Models;
using Stubs.Devices;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

// The library keeps its catalog, culture and report totals in static state, as one process of a caller does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinterService.Tests
{
    /// <summary>The shared rules the jobs rest on: status decoding, messages, time limits, encodings.</summary>
    public class CommonRulesTests
    {
        [Fact]
        public void StatusBytesBecomeLocalizedMessagesAndStops()
        {
            // SB2 bit 0x08: fiscal receipt open; SB3 holds the whole code 0x03 (not Overflow 0x01).
            var status = new DaisyFiscalStatusObject(0x03080000UL);

            Assert.Contains(DaisyStateEnum.FiscalReceiptIsOpened, status.States);
            Assert.Contains(DaisyStateEnum.OverflowOperation, status.States);
            Assert.DoesNotContain(DaisyStateEnum.Overflow, status.States);
            // The two properties come from different bytes: the open-document flag from SB2 and
            // the error message from the SB3 code.
            Assert.True(status.HasOpennedDocument);
            Assert.Equal(LocalizationService.GetValue("strOverflowOperation"), status.ErrorMessage);
            Assert.Contains(LocalizationService.GetValue("strFiscalReceiptIsOpened"), status.Messages);
            // Checks that the key really has a translation; GetValue returns unknown text
            // unchanged, so without this the Contains check above would also pass on the bare key.
            Assert.NotEqual("strFiscalReceiptIsOpened", LocalizationService.GetValue("strFiscalReceiptIsOpened"));
        }

        /// <summary>Each NACK is answered by one resend, as many as the family's loop allows.</summary>
        [Theory]
        [InlineData("Datecs FP-700", 2), InlineData("Eltrade A3", 2), InlineData("Incotex-181KLQ", 3), InlineData("Incotex 777", 1)]
        [InlineData("ZIT B20", 2), InlineData("Electronica 12", 2)]
        public void ACommandAnsweredAfterItsLastResendSucceedsAndTheNextReadsItsOwnReply(string model, int resends)
        {
            var device = (FrameADevice)StandIns.For(PrinterServices.SupportedPrinters.First(p => p.Name == model));
            using var service = Caller.Service(model, device, null, (title, messages) => false);
            device.Clock = new DateTime(2024, 3, 5, 14, 30, 0);
            // Setting GarbledFrames to the family's resend count puts the first good reply on the
            // last attempt the service allows.
            device.GarbledFrames = resends;

            Assert.Equal(device.SerialNumber, service.GetPrinterSerialNumber());
            // Reading the clock after the serial number checks that the next command gets its own
            // reply and not a frame left over from the resends; a one-minute difference is
            // allowed.
            Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), service.GetDateTime(), TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void UnderACommaCultureTheDevicesGetTheAmountsThatWereGiven()
        {
            // A two-item cash sale paid with exactly its Total: 3 x 2.35 = 7.05 plus 0.75 x 14.80
            // = 11.10, which gives 18.15.
            static ExtendedPrintData<ItemPrintData> Sale(VATModel vat)
            {
                var sale = new ExtendedPrintData<ItemPrintData> { UserNumber = "1", UserPassword = "1", UserName = "Operator 1", OperationNumber = 1 };
                sale.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 3m, SinglePrice = 2.35m, VAT = vat });
                sale.Items.Add(new ItemPrintData { ItemName = "Cheese", Quantity = 0.75m, SinglePrice = 14.80m, VAT = vat, MeasureUnit = "kg" });
                sale.TotalAmounts.Add(new TotalPrintHelper(sale.Total, PaymentEnum.Cash));
                return sale;
            }
            var hostCulture = CultureInfo.CurrentCulture;
            // bg-BG uses a decimal comma, so an amount formatted with the current culture would
            // reach a device as 2,35 instead of 2.35.
            CultureInfo.CurrentCulture = new CultureInfo("bg-BG");
            try
            {
                var tremol = new TremolDevice();
                Caller.Service("Tremol M23", tremol, SupportedCountriesEnum.Kazakhstan, (title, messages) => false).PrintFiscalReceipt(Sale(new VATModel("1", "A", 12m)));
                // With ShiftStart more than 24 hours back and 30.25 in the drawer, the Port
                // service first pays the cash out and runs a Z report before the sale, as the
                // first two recorded lines show.
                var port = new PortDevice { ShiftStart = DateTime.Now.AddHours(-25), AutoPaidOutBeforeZ = "0", Cash = 30.25m };
                Caller.Service("Порт DPG-25", port, null, (title, messages) => false).PrintFiscalReceipt(Sale(new VATModel("1", "", SupportedCountriesEnum.BG)));
                var datecs = new DatecsDevice("FP-2000");
                Caller.Service("Datecs FP-2000", datecs, SupportedCountriesEnum.ZWE, (title, messages) => false).PrintFiscalReceipt(Sale(PrinterServices.SupportedVATGroups[SupportedCountriesEnum.ZWE][0]));

                // Quantities and prices keep the point and their given scale: 3 stays 3, and 14.80
                // keeps its trailing zero.
                Assert.Contains("SALE Coffee 3 x 2.35 A", tremol.Recorded);
                Assert.Contains("SALE Cheese 0.75 x 14.80 A", tremol.Recorded);
                Assert.Equal(new[] { "CASH OUT 30.25 #101", "Z REPORT #102" }, port.Recorded.Take(2));
                Assert.Contains("SALE Cheese 0.75 x 14.80 VAT 1", port.Recorded);
                // Only the payment line is checked for the Datecs device: the amount 18.15 must
                // keep its decimal point under the comma culture.
                Assert.Equal(new[] { "PAYMENT P 18.15" }, datecs.Recorded.Where(l => l.StartsWith("PAYMENT")));
            }
            finally { CultureInfo.CurrentCulture = hostCulture; }
        }

        [Fact]
        public void NoErrorCodeGivesNoErrorMessage()
        {
            // With only the SB2 flag set and SB3 zero there is no error code, so ErrorMessage is
            // null, not an empty string.
            Assert.Null(new DaisyFiscalStatusObject(0x00080000UL).ErrorMessage);
            Assert.Empty(new DaisyFiscalStatusObject(0UL).States);
        }

        [Fact]
        public void MemberShowsItsNameOrTheTextOfItsDisplayKey()
        {
            Assert.Equal("PrintingMechanismError", EnumHelper<DaisyStateEnum>.GetName(DaisyStateEnum.PrintingMechanismError));
            // SyntaxError has a display key, so GetName returns that key's text, while
            // PrintingMechanismError falls back to its member name.
            Assert.Equal("Syntax error", EnumHelper<DaisyStateEnum>.GetName(DaisyStateEnum.SyntaxError));   // its key's text
        }

        [Fact]
        public void LocalizationTranslatesKeysAndPassesOtherTextThrough()
        {
            Assert.NotEqual("strTotal", LocalizationService.GetValue("strTotal"));
            Assert.NotEqual("strАccountPayment", LocalizationService.GetValue("strАccountPayment"));
            // Text that is not a key, including the empty string, comes back as given, so literal
            // item text can safely go through GetValue.
            Assert.Equal("Coffee 2x1.50", LocalizationService.GetValue("Coffee 2x1.50"));
            Assert.Equal("", LocalizationService.GetValue(""));
        }

        [Fact]
        public void TimeoutFuncReturnsFalseAndRunsTheFallbackOnAHang()
        {
            bool fellBack = false;
            // The work sleeps 2000 ms against a 50 ms limit, so TimeoutFunc gives up, runs the
            // fallback and leaves result at default(int), which is 0.
            bool inTime = TimeoutHelper.TimeoutFunc(() => { Thread.Sleep(2000); return 1; }, 50, out int result, () => fellBack = true);

            Assert.False(inTime);
            Assert.True(fellBack);
            Assert.Equal(0, result);
            // When the work finishes in time, the fallback must not run; it throws here so that
            // any call to it would fail the test.
            Assert.True(TimeoutHelper.TimeoutFunc(() => 7, 1000, out result, () => throw new InvalidOperationException()));
            Assert.Equal(7, result);
        }

        [Fact]
        public void CyrillicRoundTripsThroughWindows1251OneBytePerCharacter()
        {
            var encoding = new Windows1251Encoding();
            byte[] bytes = encoding.GetBytes("Кафе Б");

            // Six characters give six bytes because Windows-1251 stores each Cyrillic letter and
            // the space in a single byte.
            Assert.Equal(6, bytes.Length);
            Assert.Equal(0xC1, bytes[5]);
            Assert.Equal("Кафе Б", encoding.GetString(bytes, 0, bytes.Length));
        }

        [Fact]
        public void DefaultFiscalReceiptTemplateFillsAQuantityLinePerItem()
        {
            var vat = new VATModel("1", "Б", 20m);
            var receipt = new PrintData<ItemPrintData>();
            receipt.Items.Add(new ItemPrintData { ItemName = "Coffee", Quantity = 2m, SinglePrice = 1.50m, VAT = vat });
            receipt.Items.Add(new ItemPrintData { ItemName = "Croissant", Quantity = 1m, SinglePrice = 2.20m, VAT = vat });

            // Takes the FiscalReceipt entry from the default template collection and fills it with
            // the two items.
            var template = new PrintTemplateHelper(new[] { 'Б', 'А' }, receipt, TemplateGenerator.GenerateDefaultTemplateСollection()[SupportedDocumentsEnum.FiscalReceipt], 32);
            // The fiscal device prints the item itself: the template adds a quantity line, left out for a quantity of 1.
            Assert.Equal(2, template.PrintableDetailText.Count);
            // Quantity 2 is written with three decimals and the price with two, giving "2.000 x
            // 1.50"; Trim drops any spaces around it.
            Assert.Equal("2.000 x 1.50", Assert.Single(template.PrintableDetailText[0]).Text.Trim());
            Assert.Empty(template.PrintableDetailText[1]);
        }
    }
}
