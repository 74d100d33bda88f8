/*
 * Shared defaults for the Datecs desktop models: manufacturer, user code and password "1", a
 * BG-only country list, and serial plus LAN. Many subclasses override single members such as the
 * password, AutoCutter, the countries or the connection map. Each collection is cached in an
 * inherited field on first read, so an override of one getter changes only that collection for the
 * subclass.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal  abstract class DatecsStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// A new DatecsManufacturer is created on each read because the property is
        /// expression-bodied.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new DatecsManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // Builds the one-element BG list only while the field is null and then returns the
                // cached list on every later read.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                                                                          {
                                                                              SupportedCountriesEnum.BG,
                                                                          };

                }
                return supportedcountryEnums;
            }
        }

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if(supportedCommunication == null)
                {
                    // Serial at "115200" and LAN on port 4999. Subclasses such as FP-2000 replace
                    // this with port 9100, and FP-700 MX and FT-100 MX replace it with HTTP only.
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { Common.Enums.SupportedCommunicationEnum.COM,new SerialDefaultConfiguration{BaudRate="115200"} },
                       { Common.Enums.SupportedCommunicationEnum.LAN, new LanDefaultConfiguration{  Port=4999}}
                   };
                }

                return supportedCommunication;
            }
        }
    }
}
