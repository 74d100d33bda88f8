/*
 * Describes one printer manufacturer: its enum value, its display name, and an OS support set
 * built with all four InitProp flags true.
 */
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models.Manufacturers
{
    class CitizenManufacturer : IPrinterManufacturer
    {
        public SupportedPrinterManufacturers Manufacturer => SupportedPrinterManufacturers.Citizen;

        public string Name => "Citizen";

        public ISupportedOS OSPlatform => OSSupported.InitProp(true, true, true, true);
    }
}
