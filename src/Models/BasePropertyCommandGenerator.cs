/*
 * Bundles the settings a command generator is built from: the text encoding, the target country
 * and optional communication details such as the port and user credentials.
 */
using Common.Enums;
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models
{
    public class BasePropertyCommandGenerator : IMandatoryPropertyCommandGenerator
    {
        /// <summary>
        /// CommInformation may be omitted, and then it stays null.
        /// </summary>
        public BasePropertyCommandGenerator(EncodingEnum encoding, SupportedCountriesEnum supportedCountriesEnum, IVariosPropertyCommModel CommInformation = null)
        {
            this.encoding = encoding;
            this.supportedCountriesEnum = supportedCountriesEnum;
            this.CommInformation = CommInformation;
        }

        public EncodingEnum encoding { get; set; }
        public SupportedCountriesEnum supportedCountriesEnum { get; set; }
        public IVariosPropertyCommModel CommInformation { get; set; }
    }
}
