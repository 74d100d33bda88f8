/*
 * Describes the Datecs DP-25X by its printer-type key and display name. All other defaults come
 * from the mobile Datecs base.
 */
namespace PrinterService.Models.DefaultConfigurations.DatecsXPrinters
{
    using Enums;

    internal class DatecsDP25XDefaultPrinterConfiguration : DatecsXMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsDP25X;

        public override string Name => "Datecs DP-25X";
    }
}
