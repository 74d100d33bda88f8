/*
 * Describes one printer manufacturer by enum value and display name, with an OS support set that
 * has all four InitProp flags true.
 */
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models.Manufacturers
{
    class StarManufacturer : IPrinterManufacturer
    {
        public SupportedPrinterManufacturers Manufacturer => SupportedPrinterManufacturers.Star;
        public string Name => "Star";
        public ISupportedOS OSPlatform => OSSupported.InitProp(true,true,true,true);
    }
}
