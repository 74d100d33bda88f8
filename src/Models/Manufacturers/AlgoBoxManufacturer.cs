/*
 * Describes one printer manufacturer: its enum value, its display name, and an OS support set from
 * OSSupported.OnlyWindows() rather than from InitProp flags.
 */
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models.Manufacturers
{
    class AlgoBoxManufacturer : IPrinterManufacturer
    {
        public SupportedPrinterManufacturers Manufacturer => SupportedPrinterManufacturers.AlgoBox;

        public string Name => "AlgoBox";

        public ISupportedOS OSPlatform => OSSupported.OnlyWindows();
    }
}
