/*
 * Daisy FX1300 Wi-Fi defaults built on the Daisy Static base, with the same login, country list
 * and AutoCutter true as the FX1300. The one real difference is the communication map. This getter
 * overrides the base getter, so the COM and LAN entries the base would add are not built here. The
 * dictionary it builds holds a single ECR entry.
 */
using Common.Enums;
using Common.Interfaces;
using Common.Models;
using PrinterService.Enums;
using System.Collections.Generic;

namespace PrinterService.Models.DefaultConfigurations.DaisyPrinters
{
    internal  class DaisyFX1300WiFiDefaultPrinterConfiguration:DaisyStaticDefaultPrinterConfiguration
    {
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.DaisyFX1300WIFI;

        public override string Name => "Daisy FX1300 Wi-Fi";

        /// <summary>
        /// Caches in the shared supportedCommunication field on the first get, so later gets return
        /// the same dictionary. Changes a caller makes to it last for the life of this object.
        /// </summary>
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication == null)
                {
                    // The ECR entry starts with IP set to the partial string "192.168."; no port
                    // is set here, so any port is whatever ECRDefaultConfiguration gives itself.
                    supportedCommunication = new Dictionary<Common.Enums.SupportedCommunicationEnum, IConfiguration>
                   {
                       { Common.Enums.SupportedCommunicationEnum.ECR,new ECRDefaultConfiguration(){IP="192.168."} }
                   };
                }

                return supportedCommunication;
            }
        }

        public override bool AutoCutter => true;
    }
}
