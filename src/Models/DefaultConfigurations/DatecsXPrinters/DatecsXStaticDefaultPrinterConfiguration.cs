/*
 * Shared defaults for the Datecs X static group: the Datecs manufacturer, login "1"/"1", countries
 * BG, IR and RO, and a serial-only connection map. It differs from the plain Datecs Static base,
 * which lists only BG and also offers LAN on port 4999. Both collections are created on the first
 * read into inherited fields and reused after that, so a subclass overriding one getter still
 * shares the other cached field.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Interfaces;
using PrinterService.Models.DefaultConfigurations;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DatecsXPrinters
{
    internal abstract class DatecsXStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// Uses an explicit get accessor, but like the arrow forms elsewhere it returns a new
        /// DatecsManufacturer on every read.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo { get => new DatecsManufacturer(); }

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // Creates the list once, in the order BG, IR, RO, and returns that same instance
                // on later reads. Edits made through the returned collection therefore stay for
                // the object's lifetime.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                                                                          {
                                                                              SupportedCountriesEnum.BG,
                                                                              SupportedCountriesEnum.IR,
                                                                              SupportedCountriesEnum.RO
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
                    // Serial at "115200" is the only entry; this static group has no LAN entry,
                    // while the Datecs X mobile group adds LAN on port 4999.
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { Common.Enums.SupportedCommunicationEnum.COM,new SerialDefaultConfiguration{BaudRate="115200" } }
                   };
                }

                return supportedCommunication;
            }
        }
    }
}
