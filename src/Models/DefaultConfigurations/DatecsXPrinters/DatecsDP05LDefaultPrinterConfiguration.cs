/*
 * Describes the Datecs DP-05L by its printer-type key and display name. All other defaults come
 * from the mobile Datecs base.
 */
namespace PrinterService.Models.DefaultConfigurations.DatecsXPrinters
{
    using Enums;

    internal class DatecsDP05LDefaultPrinterConfiguration : DatecsXMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsDP05L;

        public override string Name => "Datecs DP-05L";
    }
}
