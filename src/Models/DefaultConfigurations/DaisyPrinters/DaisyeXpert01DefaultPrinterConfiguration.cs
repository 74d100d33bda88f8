/*
 * Daisy eXpert 01 defaults on the Daisy Static base. The name and enum value are set, and the
 * country list is widened from BG alone to BG and IR. The connection, login and manufacturer
 * defaults are inherited unchanged.
 */
using Common.Enums;
using PrinterService.Enums;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal  class DaisyeXpert01DefaultPrinterConfiguration:DaisyStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyeXpert01;

        public override string Name => "Daisy eXpert 01";

        /// <summary>
        /// Replaces the base getter, so for this model the cached supportedcountryEnums field holds
        /// two entries, BG then IR, and the base's BG-only list is never built.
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
                                                                                  SupportedCountriesEnum.IR
                                                                          };

                }
                return supportedcountryEnums;
            }
        }

    }
}
