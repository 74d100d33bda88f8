/*
 * Incotex-133KLQ model entry. Apart from type and name, all values come from the Incotex static
 * defaults: code "1", password "0", Bulgaria, and serial at 115200 baud.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.IncotexPrinters
{
    class Incotex133KLQDefaultPrinterConfiguration : IncotexStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.Incotex133KLQ;
        public override string Name => "Incotex-133KLQ";
    }

}
