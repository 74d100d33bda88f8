/*
 * Base default settings for fixed ZIT devices: ZITManufacturer info, user code and password "1",
 * and serial at 9600 baud as the only transport.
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
    abstract class ZITStaticDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {        
        public override IPrinterManufacturer МanufacturerInfo => new ZITManufacturer();
        public override string UserCode => "1";
        public override string UserPassword => "1";
        /// <summary>
        /// Cached after the first read. Countries are not overridden here and come from
        /// DefaultPrinterConfiguration.
        /// </summary>
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication => supportedCommunication ?? (supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>() { { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration() { BaudRate = "9600"} }, });
    }
}
