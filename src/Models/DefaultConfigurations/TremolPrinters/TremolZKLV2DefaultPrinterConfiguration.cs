/*
 * Describes the Tremol Z-KL-V2 by its printer-type key and display name. All other defaults come
 * from the static Tremol base.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Enums;
    using Interfaces;
    using Manufacturers;

    internal class TremolZKLV2DefaultPrinterConfiguration : TremolStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolZKLV2;

        public override string Name => "Tremol Z-KL-V2";


    }
}
