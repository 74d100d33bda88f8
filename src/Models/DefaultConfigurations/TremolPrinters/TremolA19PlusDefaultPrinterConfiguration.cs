/*
 * Tremol A19 Plus model entry. All settings except type and name come from
 * TremolMobileDefaultPrinterConfiguration.
 */
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    class TremolA19PlusDefaultPrinterConfiguration : TremolMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolA19Plus;
        
        public override string Name =>"Tremol A19 Plus";

    }

}
