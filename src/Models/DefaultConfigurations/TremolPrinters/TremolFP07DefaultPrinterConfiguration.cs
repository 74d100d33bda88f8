/*
 * Tremol FP07 model entry built on TremolStaticDefaultPrinterConfiguration. Besides type and name,
 * it overrides the country list so the model is reported for Romania only.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;
using PrinterService.BasePrinterServices;

namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    class TremolFP07DefaultPrinterConfiguration : TremolStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType =>SupportedPrintersEnum.TremolFP07;

        public override string Name => "Tremol FP07";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // The list is built only while the inherited field is null; after that, the same
                // one-item list is returned on every read.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>
                    { SupportedCountriesEnum.Romania
                    };
                }
                return supportedcountryEnums;
            }
        }
    }
}
