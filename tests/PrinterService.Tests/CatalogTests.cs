/*
 * Checks the static catalog that PrinterServices exposes: which models and manufacturers it lists,
 * how names map to SupportedPrintersEnum, which configurations each link type yields, and the
 * language, VAT-group and system-printer lists. These tests only read shared static state and send
 * nothing to a device.
 */
using Common.Enums;
using PrinterService.Enums;
using PrinterService.Models;
using System.Linq;
using Xunit;

namespace PrinterService.Tests
{
    /// <summary>The catalog jobs of PrinterServices, as a caller asks them.</summary>
    public class CatalogTests
    {
        [Fact]
        public void SupportedPrintersAreThisOsModelsSortedByName()
        {
            var names = PrinterServices.SupportedPrinters.Select(p => p.Name).ToList();

            Assert.Contains("Datecs DP-25", names);
            // Together with the next assertion, this expects the list to hold only models flagged
            // for Linux, with no AlgoBox model among them.
            Assert.DoesNotContain(PrinterServices.SupportedPrinters, p => p.МanufacturerInfo.Manufacturer == SupportedPrinterManufacturers.AlgoBox);
            Assert.All(PrinterServices.SupportedPrinters, p => Assert.True(p.OSPlatform.Linux));
            // Comparing indexes checks the sort by name: "Datecs" precedes "Tremol"
            // alphabetically, so the DP-25 must come first.
            Assert.True(names.IndexOf("Datecs DP-25") < names.IndexOf("Tremol M20"));
        }

        [Fact]
        public void ModelNamesResolveToTheirEnum()
        {
            Assert.Equal(SupportedPrintersEnum.DatecsDP25, PrinterServices.GetSupportedPrinterEnumByName("Datecs DP-25"));
            // An empty name matches no model and gives Undefined rather than an exception.
            Assert.Equal(SupportedPrintersEnum.Undefined, PrinterServices.GetSupportedPrinterEnumByName(""));
        }

        [Fact]
        public void ManufacturersAreFilteredByOs()
        {
            var manufacturers = PrinterServices.SupportedPrinterManufacturers.Select(m => m.Manufacturer).ToList();

            Assert.Contains(SupportedPrinterManufacturers.Datecs, manufacturers);
            Assert.DoesNotContain(SupportedPrinterManufacturers.AlgoBox, manufacturers);
            // Any change to the size of SupportedCountryCodeManufacturers must also update this
            // expected count of 11.
            Assert.Equal(11, PrinterServices.SupportedCountryCodeManufacturers.Count);
        }

        [Fact]
        public void ConfigurationsAreChosenByLinkType()
        {
            // With no arguments the call is expected to return serial-link configurations, as the
            // IsSerial assertion below requires of every entry.
            var serial = PrinterServices.GetPrinterConfigurationsByCountryAndCommunication();
            var bluetooth = PrinterServices.GetPrinterConfigurationsByCountryAndCommunication(SupportedCountriesEnum.BG, SupportedCommunicationEnum.Bluetooth);
            var lan = PrinterServices.GetPrinterConfigurationsByCountryAndCommunication(SupportedCountriesEnum.BG, SupportedCommunicationEnum.LAN);

            Assert.Contains(serial, p => p.Name == "Datecs DP-25");
            Assert.All(serial, p => Assert.True(p.IsSerial));
            Assert.Contains(bluetooth, p => p.Name == "Datecs DP-25");
            Assert.All(bluetooth, p => Assert.True(p.IsBluetooth));
            Assert.Contains(lan, p => p.Name == "Datecs FP-800");
            // The DP-25 appears for serial and Bluetooth but not for LAN, so the lookup must drop
            // models that lack the requested link rather than return every model for the country.
            Assert.DoesNotContain(lan, p => p.Name == "Datecs DP-25");
        }

        [Fact]
        public void LanguagesVatGroupsAndSystemPrinterNames()
        {
            Assert.Equal("bg", PrinterServices.SupportedLanguages[SupportedLanguagesEnum.Bulgarian].Name);
            Assert.Equal(4, PrinterServices.SupportedLanguages.Count);
            // Assert.Equal compares sequences in order, so the BG groups must come back as Б, А,
            // В, Г, not sorted alphabetically.
            Assert.Equal(new[] { "Б", "А", "В", "Г" }, PrinterServices.SupportedVATGroups[SupportedCountriesEnum.BG].Select(v => v.Name));
            // Built from a country rather than a percent, the VAT model looks its rate up; for
            // Bulgaria, group Б gives 20.
            Assert.Equal(20m, new VATModel("1", "Б", SupportedCountriesEnum.Bulgaria).Percent);
            Assert.Contains(nameof(SupportedPrintersEnum.DatecsDP25), PrinterServices.SuportedSystemPrinterList());
        }
    }
}
