/*
 * Describes the Datecs WP-55X by its printer-type key and display name. All other defaults come
 * from the static Datecs base.
 */
namespace PrinterService.Models.DefaultConfigurations.DatecsXPrinters
{
    using Enums;

    internal class DatecsWP55XDefaultPrinterConfiguration : DatecsXStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsWP55X;

        public override string Name => "Datecs WP-55X";
    }
}
