/*
 * Describes the Datecs FMP-55X by its printer-type key and display name. All other defaults come
 * from the mobile Datecs base.
 */
namespace PrinterService.Models.DefaultConfigurations.DatecsXPrinters
{
    using Enums;

    internal class DatecsFMP55XDefaultPrinterConfiguration : DatecsXMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFMP55X;

        public override string Name => "Datecs FMP-55X";
    }
}
