using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.Templates;
using System;
using System.Globalization;
using System.Linq;

namespace PrinterService.Tests
{
    /// <summary>Creates a model's service the way a caller does: its settings, then PrinterServices.</summary>
    static class Caller
    {
        /// <summary>With no country, the model's first configured one.</summary>
        public static IPrinterService Service(string model, ICommunicator device, SupportedCountriesEnum? country,
            Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer = null)
        {
            // First throws InvalidOperationException when no catalog entry has exactly this name,
            // so a misspelt model fails here before any service is built.
            var configuration = PrinterServices.SupportedPrinters.First(p => p.Name == model);
            var settings = new SelectedSettingsDevice
            {
                FiscalDevise = model, PrinterName = model, SupportedCountriesEnum = country ?? configuration.SupportedCountryEnums.First(),
                UserNumber = configuration.UserCode, UserPassword = configuration.UserPassword, UserName = "Operator 1", Language = new CultureInfo("bg"),
            };
            // A null warning visualizer is replaced by one that ignores its messages, so tests
            // that pass none still give the service a delegate it can call.
            return PrinterServices.GetFiscalDeviceServices(new BaseFiscalPrintSettings(settings), EncodingEnum.Windows1251, device,
                userInterventionRequired, warningVisualizer ?? ((title, messages) => { }));
        }
    }
}
