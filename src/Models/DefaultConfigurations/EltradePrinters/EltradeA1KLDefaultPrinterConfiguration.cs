using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;

namespace PrinterService.Models.DefaultConfigurations.EltradePrinters
{
    /// <summary>
    /// Eltrade A1 KL model, which uses the mobile Eltrade defaults. Its printer type is the same
    /// EltradeB1KL value used by the B1 KL class.
    /// </summary>
    class EltradeA1KLDefaultPrinterConfiguration : EltradeMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.EltradeB1KL;
        public override string Name => "Eltrade A1 KL";

    }
}
