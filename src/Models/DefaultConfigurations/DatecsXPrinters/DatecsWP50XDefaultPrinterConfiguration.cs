/*
 * Describes the Datecs WP-50X by its printer-type key and display name. All other defaults come
 * from the mobile Datecs base.
 */
namespace PrinterService.Models.DefaultConfigurations.DatecsXPrinters
{
    using Enums;

    internal class DatecsWP50XDefaultPrinterConfiguration : DatecsXMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsWP50X;

        public override string Name => "Datecs WP-50X";
    }
}
