/*
 * Shared defaults for the Datecs mobile models: manufacturer, user code and password "1",
 * countries BG and GR, and serial plus Bluetooth. Subclasses add the name and enum value and
 * sometimes override the login, IsFiscal or AutoCutter. Both collections are created on first read
 * into fields inherited from DefaultPrinterConfiguration and reused afterwards, so each object
 * builds them at most once while the field stays non-null.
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
    internal abstract class DatecsMobileDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// Expression body, so a new DatecsManufacturer is returned on every read.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new DatecsManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // Lazily built with BG and GR on first access; later reads return that same list,
                // so edits through one read are seen by the next.
                if (supportedcountryEnums==null)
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

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication==null)
                {
                    // Serial at "115200" baud (a string value) and Bluetooth with its own
                    // defaults, with no LAN entry. The Daisy Mobile base uses "9600" for the same
                    // pair.
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { SupportedCommunicationEnum.COM,new SerialDefaultConfiguration{BaudRate="115200" } },
                       { SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() }
                   };
                }

                return supportedCommunication;
            }
        }
    }
}
