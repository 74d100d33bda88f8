/*
 * Entry for the Undefined enum value, with an empty name and an OS support set whose third
 * InitProp flag is false, as for the system-printer entry.
 */
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models.Manufacturers
{
    class UndefinedManufacturer : IPrinterManufacturer
    {
        public SupportedPrinterManufacturers Manufacturer => SupportedPrinterManufacturers.Undefined;

        public string Name => string.Empty;

        public ISupportedOS OSPlatform => OSSupported.InitProp(true, true, false, true);
    }
}
