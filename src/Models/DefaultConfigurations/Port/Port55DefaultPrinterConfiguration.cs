/*
 * Describes the Порт DPG-55 by its printer-type key and display name. Manufacturer, login, country
 * and connection defaults all come from the Port base.
 */
namespace PrinterService.Models.DefaultConfigurations.Port
{
    using Enums;
    using Interfaces;
    using Manufacturers;
    using PrinterServiceFramework.Models.DefaultConfigurations;

    internal class Port55DefaultPrinterConfiguration : PortDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.Port55;

        public override string Name => "Порт DPG-55";
       

    }
}
