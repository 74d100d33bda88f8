/*
 * Daisy eXpert SX defaults on the Daisy Mobile base. The name and enum value are set, and the
 * country list becomes BG and RU. Serial at "9600" plus Bluetooth, and the login "1"/"1", are
 * inherited.
 */
using Common.Enums;
using PrinterService.Enums;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal class DaisyeXpertSXDefaultPrinterConfiguration : DaisyMobileDefaultPrinterConfiguration
    {
        /// <summary>
        /// Overrides the base getter, so the lazily cached list for this model is BG, RU instead of
        /// BG alone. It is built once, on first read.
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
                                                                              SupportedCountriesEnum.RU
                                                                          };

                }
                return supportedcountryEnums;
            }
        }
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyeXpertSX;

        public override string Name => "Daisy eXpert SX";
    }
}
