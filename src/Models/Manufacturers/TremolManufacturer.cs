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
    internal class TremolManufacturer : IPrinterManufacturer
    {
        public SupportedPrinterManufacturers Manufacturer => SupportedPrinterManufacturers.Tremol;

        public string Name => "Tremol";

        public ISupportedOS OSPlatform => OSSupported.InitProp(true, true, true, true);
    }
}
