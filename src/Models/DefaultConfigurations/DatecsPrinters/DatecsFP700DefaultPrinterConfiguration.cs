/*
 * Datecs FP-700 defaults on the Datecs Static base: the name, the enum value, a country list of BG
 * and UK, and a four-character password. Connections and UserCode are inherited.
 */
using Common.Enums;
using PrinterService.Enums;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal  class DatecsFP700DefaultPrinterConfiguration : DatecsStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFP700;

        public override string Name => "Datecs FP-700";

        /// <summary>
        /// Replaces the base getter, so the cached list for this model is BG, UK and is created
        /// once, on first read.
        /// </summary>
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                                                                          {
                                                                              SupportedCountriesEnum.BG,
                                                                                  SupportedCountriesEnum.UK
                                                                          };

                }
                return supportedcountryEnums;
            }
        }

        /// <summary>
        /// Four zeros rather than the base's "1"; UserCode remains the inherited "1".
        /// </summary>
        public override string UserPassword => "0000";
    }
}
