/*
 * Describes the Tremol SB by its printer-type key and display name. All other defaults come from
 * the mobile Tremol base.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Enums;
    using Interfaces;
    using Manufacturers;

    internal class TremolSBDefaultPrinterConfiguration : TremolMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolSB;

        public override string Name => "Tremol SB";
    }
}
