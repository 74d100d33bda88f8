/*
 * Describes the Tremol S-KL-V2 by its printer-type key and display name. All other defaults come
 * from the mobile Tremol base.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Enums;
    using Interfaces;
    using Manufacturers;

    internal class TremolSKLV2DefaultPrinterConfiguration : TremolMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolSKLV2;

        public override string Name => "Tremol S-KL-V2";


    }
}
