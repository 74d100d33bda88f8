/*
 * Zonerich Generic 48 model entry. It sets the Zonerich manufacturer, which the Zonerich base does
 * not override, plus its type and name, and keeps IsFiscal false as in that base.
 */
using Common.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterService.Enums;


namespace PrinterService.Models.DefaultConfigurations.ZonerichPrinters
{
    class ZonerichGeneric48DefaultPrinterConfiguration : ZonerichStaticDefaultPrinterConfiguration
    {
        public override IPrinterManufacturer МanufacturerInfo => new ZonerichManufacturer();
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.GenericZ48;
        public override bool IsFiscal => false;


        public override string Name => "Zonerich Generic 48";
    }
}
