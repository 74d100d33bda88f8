/*
 * Datecs FP-700 MX defaults on the Datecs Static base. It replaces both collections. The country
 * list is BY alone, without the BG that the base and most siblings carry. The connection map
 * offers only HTTP on port 8086 in place of the base's serial and LAN pair. Login "1"/"1" and the
 * manufacturer are inherited. Each collection is built lazily on first read and then reused.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatecsFP700MXDefaultPrinterConfiguration : DatecsStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFP700MX;

        public override string Name => "Datecs FP-700 MX";

        /// <summary>
        /// The list has a single entry, BY; BG is not included, unlike the base. It is built only
        /// while the field is null.
        /// </summary>
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                                                                          {
                                                                                  SupportedCountriesEnum.BY,
                                                                          };

                }
                return supportedcountryEnums;
            }
        }

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication == null)
                {
                    // HTTP on port 8086 is the only transport for this model, because overriding
                    // the getter keeps the base's COM and LAN entries from being built.
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { Common.Enums.SupportedCommunicationEnum.HTTP, new HttpDefaultConfiguration { Port = 8086 } }
                   };
                }

                return supportedCommunication;
            }
        }
    }
}
