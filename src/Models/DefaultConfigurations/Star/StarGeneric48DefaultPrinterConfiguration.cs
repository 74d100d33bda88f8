/*
 * Describes the Star Generic 48 profile with Star manufacturer info, its printer-type key and
 * display name. Login, connection and country defaults come from the static Star base.
 */
namespace PrinterService.Models.DefaultConfigurations.Star
{
    using Enums;
    using Interfaces;
    using Manufacturers;

    internal class StarGeneric48DefaultPrinterConfiguration : StarStaticDefaultPrinterConfiguration
    {
        /// <summary>
        /// A fresh StarManufacturer is created on every read, so two reads give different objects.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new StarManufacturer();

        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.GenericStar48;

        public override bool IsFiscal => false;

        public override string Name => "Star Generic 48";
    }
}
