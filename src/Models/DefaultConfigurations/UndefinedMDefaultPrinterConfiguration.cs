/*
 * Fallback configuration for an unknown printer type: PrinterType is Undefined, the name is an
 * empty string, the manufacturer is an UndefinedManufacturer, and every country value is accepted.
 * The operator code is "1" with password "0", and the only link is serial at 115200 baud.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations
{
    internal class UndefinedMDefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>();
                    // Enum.GetValues covers every member, so new country values are included
                    // automatically; the list is cached after the first read.
                    supportedcountryEnums = Enum.GetValues(typeof(SupportedCountriesEnum)).Cast<SupportedCountriesEnum>().ToList();
                }
                return supportedcountryEnums;
            }
        }

        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.Undefined;

        /// <summary>
        /// The name is empty rather than null, so callers can use it without a null check.
        /// </summary>
        public override string Name => string.Empty;

        public override IPrinterManufacturer МanufacturerInfo => new UndefinedManufacturer();

        public override string UserPassword => "0";

        public override string UserCode => "1";

        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication == null)
                {
                    // Serial is the only connection key.
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>
            {
               { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration {BaudRate = "115200" } }
            };
                }
                return supportedCommunication;
            }
        }
    }
}
