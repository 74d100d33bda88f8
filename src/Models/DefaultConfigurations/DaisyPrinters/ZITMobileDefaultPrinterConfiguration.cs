/*
 * Base default settings for mobile ZIT devices: ZITManufacturer info, user code and password "1",
 * BG as the only country, and serial or Bluetooth transport.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using System.Collections.Generic;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    abstract class ZITMobileDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {        
        public override IPrinterManufacturer МanufacturerInfo => new ZITManufacturer();
        public override string UserCode => "1";
        public override string UserPassword => "1";
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums => supportedcountryEnums ?? (supportedcountryEnums = new List<SupportedCountriesEnum>() { SupportedCountriesEnum.BG });
        /// <summary>
        /// Created on the first read and stored in the inherited field, so every later read returns
        /// the same dictionary. Serial defaults to 9600 baud, held as a string, and there is no LAN
        /// entry.
        /// </summary>
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication => supportedCommunication ?? (supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>() { { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration() { BaudRate = "9600"} },
                                                                                                                                                                                                                    { SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() }, });
    }
}
