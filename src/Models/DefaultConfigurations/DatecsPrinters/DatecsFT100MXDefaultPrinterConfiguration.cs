/*
 * Datecs FT-100 MX defaults on the Datecs Static base, for a device recorded as having no printer.
 * Two separate members carry that fact: the isHasPrinter override and the IsHasPrinter flag inside
 * DeviceDescription. Both are false, and changing one without the other leaves them disagreeing.
 * The password is "0". The countries are BG and BY, and the only connection is HTTP on port 8086,
 * both built lazily.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DatecsPrinters
{
    internal class DatecsFT100MXDefaultPrinterConfiguration : DatecsStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DatecsFT100MX;

        public override string Name => "Datecs FT-100 MX";

        /// <summary>
        /// One of two no-printer flags; the other is IsHasPrinter in DeviceDescription, which is
        /// also set to false.
        /// </summary>
        public override bool isHasPrinter => false;

        /// <summary>
        /// Auto-property with an initializer, so each instance starts with its own
        /// DeviceDescriptionModel with IsHasPrinter false. Because there is a setter, callers can
        /// later replace the model.
        /// </summary>
        public override IDeviceDescriptionModel DeviceDescription { get; set; }=new DeviceDescriptionModel()
        {
            IsHasPrinter=false
        };

        public override string UserPassword => "0";

        /// <summary>
        /// Cached on the first read as BG then BY, in place of the base's BG-only list.
        /// </summary>
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                                                                          {
                                                                              SupportedCountriesEnum.BG,
                                                                                  SupportedCountriesEnum.BY,
                                                                          };

                }
                return supportedcountryEnums;
            }
        }

        /// <summary>
        /// Same single-entry HTTP map on port 8086 as the FP-700 MX; the base's serial and LAN
        /// entries are not built for this model.
        /// </summary>
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication == null)
                {
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { Common.Enums.SupportedCommunicationEnum.HTTP,new HttpDefaultConfiguration{ Port=8086}}
                   };
                }

                return supportedCommunication;
            }
        }
    }
}
