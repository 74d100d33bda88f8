/*
 * Describes the system-printer entry: its enum value, its display name, and an OS support set
 * whose third InitProp flag is false, as for the undefined entry.
 */
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models.Manufacturers
{
    class SystemPrinterManufacturer : IPrinterManufacturer
    {
        public SupportedPrinterManufacturers Manufacturer => SupportedPrinterManufacturers.SystemPrinter;

        public string Name => "SystemPrinter";

        public ISupportedOS OSPlatform => OSSupported.InitProp(true, true, false, true);
    }
}
