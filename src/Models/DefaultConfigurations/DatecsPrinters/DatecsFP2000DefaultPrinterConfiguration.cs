/*
 * Datecs FP-2000 defaults on the Datecs Static base, with several overrides. The LAN port is 9100
 * instead of 4999, the countries are BG and KZ, the password is "0", and AutoCutter is true.
 * UserCode and the manufacturer are still inherited, so the login pair is code "1" with password
 * "0". Both collections are built once, on first read, into inherited fields.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatecsFP2000DefaultPrinterConfiguration : DatecsStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFP2000;
        /// <summary>
        /// Replaces the Static base map. Serial stays at "115200", but LAN uses port 9100 rather
        /// than the base's 4999; the map is cached after the first read.
        /// </summary>
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { Common.Enums.SupportedCommunicationEnum.COM,new SerialDefaultConfiguration{BaudRate="115200" } },
                       { Common.Enums.SupportedCommunicationEnum.LAN, new LanDefaultConfiguration{Port=9100} }
                   };
                }

                return supportedCommunication;
            }
        }

        /// <summary>
        /// Cached on the first read as BG followed by KZ, replacing the base's BG-only list.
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
                                                                              SupportedCountriesEnum.KZ
                                                                          };

                }
                return supportedcountryEnums;
            }
        }

        public override string Name => "Datecs FP-2000";

        /// <summary>
        /// Only the password is overridden; UserCode stays at the base's "1".
        /// </summary>
        public override string UserPassword => "0";

        public override bool AutoCutter => true;
    }
}
