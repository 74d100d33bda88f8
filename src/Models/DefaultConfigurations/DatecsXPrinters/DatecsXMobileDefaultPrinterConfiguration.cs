/*
 * Shared defaults for the Datecs X mobile group: the Datecs manufacturer, login "1"/"1", a BG-only
 * country list, and three transports. Its connection map adds LAN on port 4999 to the serial and
 * Bluetooth pair found in the plain Datecs Mobile base. Both collections are built lazily into
 * fields inherited from DefaultPrinterConfiguration, created on the first read and returned
 * unchanged after that.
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
    internal abstract class DatecsXMobileDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        /// <summary>
        /// Written with a get accessor rather than an arrow, but the behaviour is the same: each
        /// read creates a new DatecsManufacturer.
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo { get => new DatecsManufacturer(); }

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // Built only while the field is null; the single BG entry differs from the BG and
                // GR list of the plain Datecs Mobile base.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                    {
                        SupportedCountriesEnum.BG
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
                    // Three entries: serial at "115200", Bluetooth with its own defaults, and LAN
                    // on port 4999. Because the dictionary is cached, callers that edit an entry's
                    // settings change it for later reads on this object.
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { Common.Enums.SupportedCommunicationEnum.COM,new SerialDefaultConfiguration{BaudRate="115200" } },
                       { Common.Enums.SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() },
                       { Common.Enums.SupportedCommunicationEnum.LAN, new LanDefaultConfiguration{  Port=4999} }
                   };
                }

                return supportedCommunication;
            }
        }
    }
}
