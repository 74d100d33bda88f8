/*
 * Full configuration for the Tremol G03 model, written directly on DefaultPrinterConfiguration
 * rather than on a Tremol base class. It uses operator code "1" and password "1234", Czech as the
 * only country, and two links: serial at 115200 baud and network on port 8000. It declares that it
 * has no printer, both through isHasPrinter and through the IsHasPrinter flag of its device
 * description.
 */
using System.Collections.Generic;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models.Manufacturers;
using Common.Models;
using PrinterServiceFramework.Models.DefaultConfigurations;

namespace PrinterService.Models.DefaultConfigurations.TremolPrinters
{
    class TremolG03DefaultPrinterConfiguration : DefaultPrinterConfiguration
    {
        #region Свойства

        /// <summary>
        /// Информация о производителе
        /// </summary>
        public override IPrinterManufacturer МanufacturerInfo => new TremolManufacturer();

        /// <summary>
        /// Код оператора принтера
        /// </summary>
        public override string UserCode => "1";
        
        /// <summary>
        /// Пароль оператора принтера
        /// </summary>
        public override string UserPassword => "1234";
        /// <summary>
        /// Both this flag and DeviceDescription.IsHasPrinter are false, but a change to one is not
        /// mirrored in the other.
        /// </summary>
        public override bool isHasPrinter => false;

        #endregion



        #region Поддерживаемые данные о принтере

        /// <summary>
        /// Страны в которых поддерживается модель принтера
        /// </summary>
        public override ICollection<SupportedCountriesEnum> SupportedCountryEnums
        {
            get
            {
                // The list is filled once and then reused from the inherited field.
                if (supportedcountryEnums == null)
                {
                    supportedcountryEnums = new List<SupportedCountriesEnum>()
                    {
                        SupportedCountriesEnum.Czech
                    };
                }
                return supportedcountryEnums;
            }
        }

        /// <summary>
        /// Список способов связи с принтером
        /// </summary>
        public override IDictionary<SupportedCommunicationEnum, IConfiguration> SupportedCommunication
        {
            get
            {
                if (supportedCommunication == null)
                {
                    // Network uses port 8000, unlike the 9100 set by the Zonerich and 3Logic
                    // defaults.
                    supportedCommunication = new Dictionary<SupportedCommunicationEnum, IConfiguration>()
                    {
                    { SupportedCommunicationEnum.Serial, new SerialDefaultConfiguration {BaudRate = "115200" } },
                    {SupportedCommunicationEnum.Network, new LanDefaultConfiguration{Port = 8000 } }
                    };
                }
                return supportedCommunication;
            }
        }

        /// <summary>
        /// Модель принтера
        /// </summary>
        public override SupportedPrintersEnum PrinterType => SupportedPrintersEnum.TremolGO3;

        /// <summary>
        /// Имя модели принтера
        /// </summary>
        public override string Name => "Trenol G03 type B/C";


        /// <summary>
        /// Unlike the expression-bodied descriptions elsewhere, this is a settable auto-property
        /// created once per instance, so a replaced or edited description persists. Every
        /// capability flag other than IsHasPrinter keeps its DeviceDescriptionModel default.
        /// </summary>
        public override IDeviceDescriptionModel DeviceDescription { get; set; } = new DeviceDescriptionModel()
        {
            IsHasPrinter = false
        };

        #endregion
    }

}
