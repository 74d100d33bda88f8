/*
 * Incotex 777 model entry with type and name only. Code, password "0", Bulgaria and the
 * 115200-baud serial link are inherited from the Incotex static defaults.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.IncotexPrinters
{
    class Incotex777DefaultPrinterConfiguration : IncotexStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.Incotex777;
        public override string Name => "Incotex 777";
    }

}
