/*
 * Holds the user's chosen fiscal device, country and login details for printing.
 */
using Common.Enums;
using PrinterService.Enums;
using PrinterService.Interfaces;
using System.Globalization;

namespace PrinterService.Models
{
    public class SelectedSettingsDevice : ISelectedSettingsPrintDevice
    {
        public SupportedCountriesEnum SupportedCountriesEnum { get; set; }

        public string FiscalDevise { get; set; }

        public string UserNumber { get; set; }

        public string UserPassword { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Language defaults to the "bg" culture, and PrinterName defaults to empty rather than
        /// null.
        /// </summary>
        public CultureInfo Language { get; set; } = new CultureInfo("bg");
        public string PrinterName { get; set; } = string.Empty;
    }
}
