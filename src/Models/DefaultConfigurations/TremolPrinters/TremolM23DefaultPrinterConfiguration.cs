/*
 * Describes the Tremol M23 on the mobile Tremol base. It widens the supported countries to
 * Ukraine, Kazakhstan and Uzbekistan and keeps the base connections.
 */
namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    using Common.Enums;
    using Common.Interfaces;
    using Common.Models;
    using Enums;
    using Interfaces;
    using Manufacturers;
    using System.Collections.Generic;

    internal class TremolM23DefaultPrinterConfiguration : TremolMobileDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolM23;
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // This override fills the inherited field that the base getter would otherwise
                // fill. Because it replaces that getter, the three-country list is what this model
                // returns, built once and cached.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                    {
                        SupportedCountriesEnum.Ukraine,
                        SupportedCountriesEnum.Kazakhstan,
                        SupportedCountriesEnum.Uzbekistan
                    };

                }
                return supportedcountryEnums;
            }
        }

        public override string Name => "Tremol M23";
    }
}
