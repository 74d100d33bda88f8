/*
 * 3Logic A80 model entry. On top of the 3Logic static defaults (serial at 115200 baud, network
 * port 9100, Bulgaria and China, non-fiscal), it adds the 3Logic manufacturer, its type and name,
 * and AutoCutter set to true.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations._3Logic
{
    class _3LogicA80DefaultPrinterConfiguration : _3LogicStaticDefaultPrinterConfiguration
    {
        public override IPrinterManufacturer МanufacturerInfo => new _3LogicManufacturer();
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum._3LogicA80;
        public override string Name => "3Logic A80";
        public override bool AutoCutter => true;

    }
}
