/*
 * Eltrade A3 model entry. Everything except type and display name comes from the Eltrade static
 * defaults, which means Bulgaria only and a 115200-baud serial link.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.EltradePrinters
{
    class EltradeA3DefaultPrinterConfiguration : EltradeStaticDefaultPrinterConfiguration
    {

        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.EltradeA3;

        public override string Name => "Eltrade A3";
    }
}
