/*
 * Describes the Tremol FP01-KL-V2 by its printer-type key and display name. All other defaults
 * come from the mobile Tremol base.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Enums;
    using Interfaces;
    using Manufacturers;

    internal class TremolFP01KLV2DefaultPrinterConfiguration : TremolMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolFP01KLV2;

        public override string Name => "Tremol FP01-KL-V2";


    }
}
