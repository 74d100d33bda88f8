/*
 * Eltrade B1 KL model entry. It inherits the Eltrade mobile defaults (serial at 115200 baud plus
 * Bluetooth, Bulgaria only) and sets only its type and name.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.EltradePrinters
{
    class EltradeB1KLDefaultPrinterConfiguration : EltradeMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.EltradeB1KL;
        public override string Name => "Eltrade B1 KL";
    }
}
