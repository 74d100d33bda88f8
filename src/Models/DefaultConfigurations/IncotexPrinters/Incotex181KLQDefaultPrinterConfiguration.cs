/*
 * Incotex-181KLQ model entry on the Incotex mobile defaults, so it offers serial at 115200 baud
 * and Bluetooth, with code "1" and password "0". Only type and name are set here.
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
    class Incotex181KLQDefaultPrinterConfiguration : IncotexMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.Incotex181KLQ;
        public override string Name => "Incotex-181KLQ";
    }


}
