using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.EltradePrinters
{
    /// <summary>
    /// Eltrade A1 KL model, which uses the mobile Eltrade defaults.
    /// </summary>
    class EltradeA1KLDefaultPrinterConfiguration : EltradeMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.EltradeA1KL;
        public override string Name => "Eltrade A1 KL";

    }
}
