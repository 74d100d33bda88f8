/*
 * Shared defaults for the Daisy mobile models: manufacturer, user code and password "1", a country
 * list and a serial-plus-Bluetooth connection map. Subclasses add only the name and enum value, or
 * override single members. Both collections are built lazily into fields of the base
 * DefaultPrinterConfiguration, and each is created once per object. A subclass that overrides one
 * getter (for example eXpert SX for countries) still shares the other cached field with this
 * class.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal abstract class DaisyMobileDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// Expression body, so each read creates a new DaisyManufacturer rather than returning a
        /// stored one.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new DaisyManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // Built only when the field is still null; after that the same list is returned.
                // For example, two reads give the identical instance, so adding a country through
                // the first read shows up in the second.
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
                    // Serial at BaudRate "9600" (stored as a string) and Bluetooth with its own
                    // defaults. There is no LAN entry, unlike the Daisy Static base.
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { Common.Enums.SupportedCommunicationEnum.COM,new SerialDefaultConfiguration{BaudRate="9600" } },
                       { Common.Enums.SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() }
                   };
                }

                return supportedCommunication;
            }
        }
    }

}
