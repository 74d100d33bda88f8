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
            switch (configuration.PrinterType)
            {
                case SupportedPrintersEnum.DatecsFP700MX:
                case SupportedPrintersEnum.DatecsFT100MX:
                    return new DatecsMXDevice { Pin = configuration.UserPassword.PadLeft(4, '0') };
                case SupportedPrintersEnum.DaisyFX1300WIFI:
                    return new DaisyWiFiDevice();
            }
            switch (configuration.МanufacturerInfo.Manufacturer)
            {
                default:
                    return null;
            }
        }
    }
}
