/*
 * Describes the Epson Generic 40 profile with Epson manufacturer info, its printer-type key and
 * display name. Login, connection and country defaults come from the static Epson base.
 */
namespace PrinterService.Models.DefaultConfigurations.Epson
{
    using Enums;
    using Interfaces;
    using Manufacturers;

    internal class EpsonGeneric40DefaultPrinterConfiguration : EpsonStaticDefaultPrinterConfiguration
    {
        /// <summary>
        /// A fresh EpsonManufacturer is created on every read, so two reads give different objects.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new EpsonManufacturer();
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.GenericE40;

        public override bool IsFiscal => false;

        public override string Name => "Epson Generic 40";
    }
}
