/*
 * Standalone default configuration for the Datecs BlueCash - 50. Unlike the other Datecs models it
 * derives directly from DefaultPrinterConfiguration, so it sets every member itself: countries BG
 * and GR, a restricted OS platform setting, the manufacturer, login "0"/"0" and a single SDC
 * connection. The two collections are created lazily on first read into inherited fields and
 * reused afterwards.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    /// <summary>
    /// Unlike its siblings, this class derives directly from DefaultPrinterConfiguration, so any
    /// member not overridden here keeps the framework base's value rather than a Datecs family
    /// default.
    /// </summary>
    internal  class DatecsBlueCash50PrinterConfiguration : DefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsBlueCash50;

        public override string Name => "Datecs BlueCash - 50";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // The list is built on first read with BG and GR, and the same cached list is
                // returned on later reads.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                                                                          {
                                                                              SupportedCountriesEnum.BG,
                                                                              SupportedCountriesEnum.GR
                                                                          };

                }
                return supportedcountryEnums;
            }
        }

        /// <summary>
        /// Four flags are passed positionally to OSSupported.InitProp, and only the third is true.
        /// Because the property is expression-bodied, a new object is produced on each read.
        /// </summary>
        public override ISupportedOS OSPlatform => Common.Models.OSSupported.InitProp(false, false, true, false);

        public override IPrinterManufacturer МanufacturerInfo => new DatecsManufacturer();

        /// <summary>
        /// Both password and code are "0", while most other Datecs defaults in this family use "1".
        /// </summary>
        public override string UserPassword => "0";

        public override string UserCode => "0";

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication==null)
                {
                    // The only transport offered is SDC, with SDCDefaultConfiguration's own
                    // defaults; no serial, LAN or Bluetooth entry is added.
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { Common.Enums.SupportedCommunicationEnum.SDC, new SDCDefaultConfiguration() }
                   };
                }

                return supportedCommunication;
            }
        }
    }
}
