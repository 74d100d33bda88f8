/*
 * Read-only settings: a CultureInfo language, a country enum, and plain strings for the device,
 * the printer name and a user's number, password and name.
 */
using System.Globalization;
using Common.Enums;

namespace PrinterService.Interfaces
{
    /// <summary>
    /// Необходимые настройки принтера
    /// </summary>
    public interface ISelectedSettingsPrintDevice
    {
        CultureInfo Language { get; }
        SupportedCountriesEnum SupportedCountriesEnum { get; }
        string FiscalDevise { get; }
        string PrinterName { get; }
        string UserNumber { get; }
        string UserPassword { get; }
        string UserName { get; }
    }
}
