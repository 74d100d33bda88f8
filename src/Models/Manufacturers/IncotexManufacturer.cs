/*
 * Describes one printer manufacturer by its enum value and display name, with an OS support set
 * whose four InitProp flags are all true.
 */
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models.Manufacturers
{
    internal class IncotexManufacturer : IPrinterManufacturer
    {
        public SupportedPrinterManufacturers Manufacturer => SupportedPrinterManufacturers.Incotex;

        public string Name => "Incotex";

        public ISupportedOS OSPlatform => OSSupported.InitProp(true, true, true, true);
    }
}
