/*
 * Tremol M model entry on TremolStaticDefaultPrinterConfiguration. It sets its own type and name
 * and narrows the country list to Romania.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;

namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    class TremolMDefaultPrinterConfiguration : TremolStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolM;

        public override string Name => "Tremol M";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // The list is created lazily once; later reads return the same single-item Romania
                // list held in the inherited field.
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
