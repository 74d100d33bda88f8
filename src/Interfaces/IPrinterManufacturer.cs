/*
 * Pairs a manufacturer enum value and a name with an ISupportedOS platform object.
 */
using Common.Interfaces;
using PrinterService.Enums;

namespace PrinterService.Interfaces
{
    public interface IPrinterManufacturer
    {
        ISupportedOS OSPlatform { get; }
        SupportedPrinterManufacturers Manufacturer { get; }
        string Name { get; }
    }
}
