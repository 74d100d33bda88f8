/*
 * Describes the PortPay80 model by its printer-type key and display name. Manufacturer, login,
 * country and connection defaults all come from the Port base.
 */
namespace PrinterService.Models.DefaultConfigurations.Port
{
    using Enums;
    using Interfaces;
    using Manufacturers;
    using PrinterServiceFramework.Models.DefaultConfigurations;

    internal class PortPay80DefaultPrinterConfiguration : PortDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.PortPay80;

        public override string Name => "Порт Pay-150";

       
    }
}
