/*
 * Describes one printer manufacturer: its enum value, its display name, and an OS support set
 * built with all four InitProp flags true.
 */
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;

namespace PrinterService.Models.Manufacturers
{
    class EltradeManufacturer : PrinterService.Interfaces.IPrinterManufacturer
    {
        public SupportedPrinterManufacturers Manufacturer => SupportedPrinterManufacturers.Eltrade;

        public string Name => "Eltrade";

        public ISupportedOS OSPlatform => OSSupported.InitProp(true, true, true, true);
    }
}
