/*
 * Electronica 12 model entry. It takes the operator code, password, Bulgaria-only country list and
 * 9600-baud serial link from the Electronica static defaults, and adds only its type and display
 * name.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterService.Enums;
using PrinterService.Interfaces;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.ElectronicaPrinters
{
    class Electronica12DefaultPrinterConfiguration : ElectronicaStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.Electronica12;
        public override string Name => "Electronica 12";
    }
}
