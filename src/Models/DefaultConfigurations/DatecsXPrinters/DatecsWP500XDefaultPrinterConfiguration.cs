/*
 * Describes the Datecs WP-500X by its printer-type key and display name. All other defaults come
 * from the static Datecs base.
 */
namespace PrinterService.Models.DefaultConfigurations.DatecsXPrinters
{
    using Enums;

    internal class DatecsWP500XDefaultPrinterConfiguration : DatecsXStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsWP500X;

        public override string Name => "Datecs WP-500X";
    }
}
