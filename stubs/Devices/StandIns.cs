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
                case SupportedPrintersEnum.DatecsDP05:
                case SupportedPrintersEnum.DatecsDP150:
                case SupportedPrintersEnum.DatecsDP25:
                case SupportedPrintersEnum.DatecsDP35:
                case SupportedPrintersEnum.DatecsFMP10:
                case SupportedPrintersEnum.DatecsFP550:
                case SupportedPrintersEnum.DatecsFP650:
                case SupportedPrintersEnum.DatecsFP700:
                case SupportedPrintersEnum.DatecsFP800:
                case SupportedPrintersEnum.DatecsWP50:
                case SupportedPrintersEnum.DatecsFP2000:
                case SupportedPrintersEnum.DatecsSK121F:
                case SupportedPrintersEnum.DatecsSK131F:
                    return new DatecsDevice(configuration.Name.Replace("Datecs ", ""));
            }
            switch (configuration.МanufacturerInfo.Manufacturer)
            {
                default:
                    return null;
            }
        }
    }
}
