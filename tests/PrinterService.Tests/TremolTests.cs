using Common.Enums;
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
        readonly List<string> asked = new List<string>();

        IPrinterService Service(string model, TremolDevice device, SupportedCountriesEnum country = SupportedCountriesEnum.Ukraine)
        {
            var settings = new SelectedSettingsDevice
            {
                FiscalDevise = model, PrinterName = model, SupportedCountriesEnum = country,
                UserNumber = "1", UserPassword = "0", UserName = "Operator 1", Language = new CultureInfo("bg"),
            };
            return PrinterServices.GetFiscalDeviceServices(new BaseFiscalPrintSettings(settings), EncodingEnum.Windows1251, device,
                (title, messages) => { asked.AddRange(messages); return true; }, (title, messages) => { });
        }

        static T Fill<T>(T data, SupportedCountriesEnum country, params decimal[] quantities) where T : PrintData<ItemPrintData>
        {
            var vat = PrinterServices.SupportedVATGroups.TryGetValue(country, out var groups) ? groups[0] : new VATModel("1", "A", 12m);
            data.UserNumber = "1"; data.UserPassword = "0"; data.UserName = "Operator 1"; data.OperationNumber = 1;
            string[] names = { "Coffee", "Croissant" };
            for (int i = 0; i < quantities.Length; i++)
                data.Items.Add(new ItemPrintData { ItemName = names[i], Quantity = quantities[i], SinglePrice = 1.50m + i * 0.70m, VAT = vat });
            data.TotalAmounts.Add(new TotalPrintHelper(data.Total, PaymentEnum.Cash));
            return data;
        }

        static ExtendedPrintData<ItemPrintData> Receipt(SupportedCountriesEnum country) => Fill(new ExtendedPrintData<ItemPrintData>(), country, 2m, 1m);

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
            DateTime target = DateTime.Now.AddHours(3);

            Assert.True(service.SetDateTime(target));
            Assert.Equal("DATE SET " + target.ToString("dd-MM-y HH:mm:ss", CultureInfo.InvariantCulture), device.Recorded.Single());
            Assert.Equal(new DateTime(target.Year, target.Month, target.Day, target.Hour, target.Minute, 0), service.GetDateTime());
        }

        [Fact]
        public void XAndZReportsAreNumberedFromTheDevice()
        {
            var device = new TremolDevice();
            using var service = Service("Tremol ZS-KL-V2", device);

            var x = service.PrintDailyReport(false);
            var z = service.PrintDailyReport(true);

            Assert.Equal(new[] { "X REPORT", "Z REPORT" }, device.Recorded);
            Assert.Equal(("ZK123456", "50123456", 42UL, 43UL), (z.DeviceNumber, z.FiscalMemoryNumber, x.ReceiptNumber, z.ReceiptNumber));
        }

        [Fact]
        public void FiscalReceiptSendsItemsAndTakesTheNumberReturnedAtClose()
        {
            var device = new TremolDevice();
            var result = Service("Tremol FP15-KL-V2", device, SupportedCountriesEnum.Bulgaria).PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Bulgaria));

            Assert.Contains("SALE Coffee 1 x 3.00 Б", device.Recorded);
            Assert.Contains("SALE Croissant 1 x 2.20 Б", device.Recorded);
            Assert.Contains("PAYMENT 0 5.20", device.Recorded);
            Assert.Equal("RECEIPT CLOSED 42", device.Recorded.Last());
            Assert.Equal((42UL, 5.20m, "https://verify.example/ZK123456/42"), (result.ReceiptNumber, result.TotalReceipt, result.VerificationUrl));
        }

        [Fact]
        public void KazakhstanReceiptSendsItems()
        {
            var device = new TremolDevice();
            var result = Service("Tremol M23", device, SupportedCountriesEnum.Kazakhstan).PrintFiscalReceipt(Receipt(SupportedCountriesEnum.Kazakhstan));

            Assert.Contains("SALE Coffee 2 x 1.50 A", device.Recorded);
            Assert.Contains("SALE Croissant 1 x 2.20 A", device.Recorded);
            Assert.Equal(42UL, result.ReceiptNumber);
        }
    }
}
