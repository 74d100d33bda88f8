// Picks the stand-in device of a model's family (what the example and the tests plug in as the link).
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace Stubs.Devices
{
    public static class StandIns
    {
        /// <summary>The stand-in for a model's family, or null where there is none.</summary>
        public static StandInDevice For(IDefaultPrinterConfiguration configuration)
        {
            switch (configuration.МanufacturerInfo.Manufacturer)
            {
                case SupportedPrinterManufacturers.Tremol:
                    return new TremolDevice();
                default:
                    return null;
            }
        }
    }
}
