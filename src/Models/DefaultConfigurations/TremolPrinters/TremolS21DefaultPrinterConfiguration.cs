/*
 * Describes the Tremol S21 by its printer-type key and display name. All other defaults come from
 * the mobile Tremol base.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Enums;
    using Interfaces;
    using Manufacturers;

    internal class TremolS21DefaultPrinterConfiguration : TremolMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolS21;

        public override string Name => "Tremol S21";
    }
}
