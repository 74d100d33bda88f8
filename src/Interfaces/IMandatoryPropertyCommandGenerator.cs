/*
 * Gives a command generator read-only encoding, country and communication details. The full name
 * pins EncodingEnum to PrinterService.Enums although Common.Enums is also imported.
 */
using Common.Enums;
using PrinterService.Enums;

namespace PrinterService.Interfaces
{
    public interface IMandatoryPropertyCommandGenerator
    {
        PrinterService.Enums.EncodingEnum encoding { get; }
        SupportedCountriesEnum supportedCountriesEnum { get; }
        IVariosPropertyCommModel CommInformation { get; }
    }
}
