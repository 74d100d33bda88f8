/*
 * Describes the Tremol M20 by its printer-type key and display name. All other defaults come from
 * the mobile Tremol base.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Enums;
    using Interfaces;
    using Manufacturers;

    internal class TremolM20DefaultPrinterConfiguration : TremolMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolM20;

        public override string Name => "Tremol M20";
    }
}
