/*
 * Describes the Datecs FMP-350X by its printer-type key and display name. All other defaults come
 * from the mobile Datecs base.
 */
namespace PrinterService.Models.DefaultConfigurations.DatecsXPrinters
{
    using Enums;

    internal class DatecsFMP350XDefaultPrinterConfiguration : DatecsXMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFMP350X;

        public override string Name => "Datecs FMP-350X";
    }
}
