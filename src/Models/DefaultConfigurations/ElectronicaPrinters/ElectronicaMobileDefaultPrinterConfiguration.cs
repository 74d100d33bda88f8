/*
 * Shared defaults for mobile Electronica models: operator code and password "1", an Electronica
 * manufacturer object, and a connection table offering serial at 9600 baud plus Bluetooth. The
 * country list is not overridden here, so it comes from DefaultPrinterConfiguration.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.ElectronicaPrinters
{
    abstract class ElectronicaMobileDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        public override IPrinterManufacturer МanufacturerInfo => new ElectronicaManufacturer();

        public override string UserCode => "1";

        public override string UserPassword => "1";

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                // The dictionary is built once on first read and kept in the inherited field, so
                // later reads and any caller edits share one dictionary per instance.
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>
            {
                { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration {BaudRate = "9600" } },
                { SupportedCommunicationEnum.Bluetooth, new BluetoothDefaultConfiguration() }
            };
                }
                return supportedCommunication;
            }
        }

    }
}
