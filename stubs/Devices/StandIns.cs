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
            if (!configuration.IsFiscal && configuration.PrinterType != SupportedPrintersEnum.SystemPrinter)
                return new EscPosPrinter(configuration.PrinterType == SupportedPrintersEnum.DatecsDPP350C || configuration.PrinterType == SupportedPrintersEnum.DatecsDPP250);
            switch (configuration.PrinterType)
            {
                case SupportedPrintersEnum.DatecsDP05L: case SupportedPrintersEnum.DatecsDP25X: case SupportedPrintersEnum.DatecsFMP55X:
                case SupportedPrintersEnum.DatecsFMP350X: case SupportedPrintersEnum.DatecsFP700X: case SupportedPrintersEnum.DatecsWP50X:
                case SupportedPrintersEnum.DatecsWP55X: case SupportedPrintersEnum.DatecsWP500X:
                    return new DatecsXDevice();
                case SupportedPrintersEnum.DatecsFP700MX:
                case SupportedPrintersEnum.DatecsFT100MX:
                    return new DatecsMXDevice { Pin = configuration.UserPassword.PadLeft(4, '0') };
                case SupportedPrintersEnum.DaisyFX1300WIFI:
                    return new DaisyWiFiDevice();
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
                case SupportedPrintersEnum.DaisyCompactS: case SupportedPrintersEnum.DaisyCompactM: case SupportedPrintersEnum.DaisyFX1300:
                case SupportedPrintersEnum.DaisyFX2101: case SupportedPrintersEnum.DaisyeXpertSX: case SupportedPrintersEnum.DaisyeXpert01:
                case SupportedPrintersEnum.DaisyPerfectM01: case SupportedPrintersEnum.DaisyPerfectS01: case SupportedPrintersEnum.DaisyPerfectSA:
                case SupportedPrintersEnum.DaisyFX1200C:
                    return new DaisyDevice(configuration.Name.Replace("Daisy ", "").Replace(" ", ""));
                case SupportedPrintersEnum.ZITB20:
                case SupportedPrintersEnum.ZITB30:
                    return new ZITDevice(configuration.Name.Replace("ZIT ", ""));
                case SupportedPrintersEnum.Electronica12:
                    return new ElectronicaDevice();
            }
            switch (configuration.МanufacturerInfo.Manufacturer)
            {
                case SupportedPrinterManufacturers.Port:
                    return new PortDevice();
                case SupportedPrinterManufacturers.Tremol:
                    return new TremolDevice();
                case SupportedPrinterManufacturers.Eltrade:
                    return new EltradeDevice(configuration.Name.Replace("Eltrade ", ""));
                case SupportedPrinterManufacturers.Incotex:
                    return new IncotexDevice(configuration.Name.Replace("Incotex", "").Trim(' ', '-'));
                default:
                    return null;
            }
        }
    }
}
