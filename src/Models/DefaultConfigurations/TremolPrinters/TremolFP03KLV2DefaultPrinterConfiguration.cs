/*
 * Describes the Tremol FP03-KL-V2 by its printer-type key and display name. All other defaults
 * come from the mobile Tremol base.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Enums;
    using Interfaces;
    using Manufacturers;

    internal class TremolFP03KLV2DefaultPrinterConfiguration : TremolMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolFP03KLV2;

        public override string Name => "Tremol FP03-KL-V2";


    }
}
