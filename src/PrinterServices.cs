/*
 * Maps a printer model to the service object that drives it, and serves the catalogues that
 * configuration screens read: printer configurations, manufacturers, country manufacturers,
 * languages and VAT groups. Each catalogue is built once into a static field, on the first read of
 * its property, and then reused. The printer and manufacturer lists are filtered on every read by
 * the operating system that SystemPrinterOperating reports. The two factory methods differ in how
 * they pick a model: GetPrinterServices resolves a configured name through SupportedPrinters,
 * while GetFiscalDeviceServices switches on the PrinterType already stored in the selected device
 * configuration. GetPrinterConfigurationsByCountryAndCommunication caches the result of its last
 * call in static fields and returns it while the arguments stay the same.
 */
using Common.Enums;
using Common.CountryManufacturer;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Helpers.SystemPrinters;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.Models.DefaultConfigurations;
using PrinterService.Models.DefaultConfigurations._3Logic;
using PrinterService.Models.DefaultConfigurations.AlgoBoxPrinters;
using PrinterService.Models.DefaultConfigurations.Citizen;
using PrinterService.Models.DefaultConfigurations.DaisyPrinters;
using PrinterService.Models.DefaultConfigurations.DatecsPrinters;
using PrinterService.Models.DefaultConfigurations.DatecsXPrinters;
using PrinterService.Models.DefaultConfigurations.ElectronicaPrinters;
using PrinterService.Models.DefaultConfigurations.Epson;
using PrinterService.Models.DefaultConfigurations.EltradePrinters;
using PrinterService.Models.DefaultConfigurations.IncotexPrinters;
using PrinterService.Models.DefaultConfigurations.Port;
using PrinterService.Models.DefaultConfigurations.Star;
using PrinterService.Models.DefaultConfigurations.TremolPrinters;
using PrinterService.Models.DefaultConfigurations.ZonerichPrinters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PrinterService.Models.Manufacturers;
using PrinterService.PrintersServices;
using PrinterService.PrintersServices.DaisyPrinterServices;
using PrinterService.PrintersServices.DaisyPrinterServices.TZ;
using PrinterService.PrintersServices.DatecsPrinterServices;
using PrinterService.PrintersServices.DatecsXPrinterServices;
using PrinterService.PrintersServices.ElectronicaPrinterServices;
using PrinterService.PrintersServices.EltradePrinterServices;
using PrinterService.PrintersServices.IncotexPrinterServices;
using PrinterService.PrintersServices.StandartPrintPrinterServices;
using PrinterService.PrintersServices.Star;
using PrinterService.PrintersServices.TremolPrinteServices;
using PrinterService.PrintersServices.TremolPrinterServices;
using PrinterService.PrintersServices.ZITPrinterServices;
using PrinterService.PrintersServices.ZonerichPrinterServices;
using PrinterService.PrintersServices._3LogicPrinterServices;
using PrinterServiceFramework.Helpers;
using Common.Interfaces;

namespace PrinterService
{
    /// <summary>
    /// Collection of printer services
    /// </summary>
    public static class PrinterServices
    {
        /// <summary>
        /// Supported VAT groups - collection
        /// </summary>
        private static IDictionary<SupportedCountriesEnum, VATModel[]> supportedVATGroups;

        /// <summary>
        /// Supported printers - collection
        /// </summary>
        private static List<IDefaultPrinterConfiguration> supportedPrinters;

        /// <summary>
        /// Supported printer manufacturers - collection
        /// </summary>
        private static List<IPrinterManufacturer> supportedPrinterManufacturers;

        /// <summary>
        /// Supported Countries code manufactures - collection
        /// </summary>
        private static List<Comon.Interfaces.ICountryManufacturer> supportedCountryManufacturers;

        /// <summary>
        /// Supported languages - collection
        /// </summary>
        private static IDictionary<SupportedLanguagesEnum, CultureInfo> supportedLanguages;

        /// <summary>
        /// Current configurationlist - by country and communication
        /// </summary>
        private static List<IDefaultPrinterConfiguration> currentConfigurations;

        /// <summary>
        /// Current country
        /// </summary>
        private static SupportedCountriesEnum currentCountry;

        /// <summary>
        /// Current communication
        /// </summary>
        private static SupportedCommunicationEnum currentCommunication;

        /// <summary>
        /// Get the default printer services for selected printer
        /// </summary>
        /// <param name="mandatoryProperty">Current selected settings from the configurator ( user selected settings - printer port etc.)</param>
        public static IPrinterService GetPrinterServices(
                                                            IMandatoryPropertyPrinterService mandatoryProperty,
                                                            EncodingEnum encoding,
                                                            ICommunicator communicator,
                                                            Func<string, string[], bool> userInterventionRequired,
                                                            Action<string, string[]> warningVisualizer)
        {

            // The name is resolved through SupportedPrinters, so only printers allowed on the
            // current platform can match. A name that matches nothing also yields SystemPrinter,
            // because that is the fallback of GetSupportedPrinterEnumByName.
            switch (GetSupportedPrinterEnumByName(mandatoryProperty.selectedSettings.PrinterName)) // switch name of the printer
            {
                // SystemPrinter is the only case handled here. Every other resolved type skips the
                // switch and ends in the null return below, so fiscal models must be created
                // through GetFiscalDeviceServices instead.
                case SupportedPrintersEnum.SystemPrinter:
                    // Any exception thrown while building the system printer service is caught,
                    // and the caller gets null. The caller gets no exception and no message.
                    try
                    {
                        // The configured printer name is passed as the last argument.
                        // GetFiscalDeviceServices passes selectedSettings.FiscalDevise in the same
                        // position, so the two factories can target different devices from the
                        // same settings.
                        return new SystemPrintPrinterServices(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty, mandatoryProperty.selectedSettings.PrinterName);
                    }
                    catch (Exception)
                    {
                        // The exception is dropped. Callers have to treat null as a failure to
                        // create the service.
                        return null;
                    }

            }

            // Reached for every printer type other than SystemPrinter.
            return null; // no printer found
        }



        /// <summary>
        /// Get the printer service by printer configuration
        /// </summary>
        /// <param name="mandatoryProperty">Printer Configuration</param>
        public static IPrinterService GetFiscalDeviceServices(IMandatoryPropertyPrinterService mandatoryProperty,
             EncodingEnum encoding,
             ICommunicator communicator,
             Func<string, string[], bool> userInterventionRequired,
             Action<string, string[]> warningVisualizer)
        {
            // The switch is on the PrinterType already stored in the configuration, not on a name,
            // so no lookup in SupportedPrinters happens here. A type with no case, including
            // UndefinedM or any type added to the enum without a case, falls to the default and
            // returns null.
            switch (mandatoryProperty.SelectedDeviceConfiguration.PrinterType)
            {
                //3Logic
                case SupportedPrintersEnum._3LogicA80:
                    // Like almost every case below, this passes the caller's encoding,
                    // communicator, both callbacks and the configuration straight to the
                    // constructor. Exceptions thrown by these constructors are not caught here and
                    // reach the caller.
                    return new _3LogicA80PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #region Datecs

                // Each Datecs case maps one enum value to one service class. SupportedPrinters
                // also lists a DatecsBlueCash50 configuration, and no case in this switch handles
                // its type.
                case SupportedPrintersEnum.DatecsDP05:
                    return new DatecsDP05PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsDP150:
                    return new DatecsDP150PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsDP25:
                    return new DatecsDP25PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsDP35:
                    return new DatecsDP35PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFMP10:
                    return new DatecsFMP10PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFP2000:
                    return new DatecsFP2000PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFP550:
                    return new DatecsFP550PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFP650:
                    return new DatecsFP650PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFP700:
                    return new DatecsFP700PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFP800:
                    return new DatecsFP800PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsWP50:
                    return new DatecsWP50PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsSK121F:
                    return new DatecsSK121FPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsSK131F:
                    return new DatecsSK131FPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsDPP350C:
                    // The caller's encoding is ignored for this model and CP866 is always passed.
                    // Changing the encoding parameter has no effect on this device.
                    return new DatecsDPP350PrinterService(EncodingEnum.CP866, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsDPP250:
                    // CP866 is forced here too, as for the DPP350C case just above.
                    return new DatecsDPP250PrinterService(EncodingEnum.CP866, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFP700MX:
                    return new DatecsFP700MXPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFT100MX:
                    // The service class name is spelled DatecsFT100MXrinterService. It must stay
                    // that way to match the class it constructs.
                    return new DatecsFT100MXrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion Datecs

                #region Datecs X Protocol

                // The DP05L configuration sits in the Datecs group of SupportedPrinters, but it is
                // handled here with the X-protocol models.
                case SupportedPrintersEnum.DatecsDP05L:
                    return new DatecsDP05LPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsDP25X:
                    return new DatecsDP25XPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFMP350X:
                    return new DatecsFMP350XPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFMP55X:
                    return new DatecsFMP55XPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsFP700X:
                    return new DatecsFP700XPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsWP50X:
                    return new DatecsWP50XPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsWP55X:
                    return new DatecsWP55XPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DatecsWP500X:
                    return new DatecsWP500XPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion Datecs X Protocol

                #region TWINHEAD

                // Port
                case SupportedPrintersEnum.Port25:
                // The eight Port cases fall through to one shared constructor. All of these models
                // therefore get the same service class, and any model-specific behaviour must come
                // from mandatoryProperty.
                case SupportedPrintersEnum.Port25V2:
                case SupportedPrintersEnum.Port50V2:
                case SupportedPrintersEnum.Port55:
                case SupportedPrintersEnum.Port55V2:
                case SupportedPrintersEnum.Port150:
                case SupportedPrintersEnum.PortPay58:
                case SupportedPrintersEnum.PortPay80:
                    // One PortFKZFiscalPrinterService is used for Port25 through PortPay80. Adding
                    // a new Port model only needs another case label above this line.
                    return new PortFKZFiscalPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion TWINHEAD

                #region DAISY

                case SupportedPrintersEnum.DaisyCompactS:
                    return new DaisyCompactSPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyCompactM:
                    return new DaisyCompactMPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyFX1300:
                    return new DaisyFX1300PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyFX2101:
                    return new DaisyFX2101PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyeXpert01:
                    return new DaisyeXpert01PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyeXpertSX:
                    // This is the only case in the switch that also looks at the selected country.
                    // It lets the same hardware type get a country-specific service class.
                    switch (mandatoryProperty.selectedSettings.SupportedCountriesEnum)
                    {
                        // TZ selects the TZ-namespace service. The class comes from the
                        // PrinterService.PrintersServices.DaisyPrinterServices.TZ using.
                        case SupportedCountriesEnum.TZ:
                            return new TZ_DaisyeXpertSXPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                        // Every other country, including Undefined, gets the general eXpert SX
                        // service.
                        default:
                            return new DaisyeXpertSXPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);
                    }

                case SupportedPrintersEnum.DaisyPerfectM01:
                    return new DaisyPerfectM01PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyPerfectS01:
                    return new DaisyPerfectS01PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyPerfectSA:
                    return new DaisyPerfectSAPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyFX1200C:
                    return new DaisyFX1200CPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.Daisy20RMP:
                    return new Daisy20RMPPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyFX1300WIFI:
                    return new DaisyFX1300WiFiPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.DaisyRPP02N:
                    // As with the Datecs DPP models, CP866 is forced and the encoding argument is
                    // not used.
                    return new DaisyRPP02NPrinterService(EncodingEnum.CP866, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion DAISY

                #region ZIT

                // The ZIT types are created here, but SupportedPrinters adds ZITB20 and ZITB30
                // configurations under the ZIT region, and no ZIT manufacturer entry appears in a
                // way that affects this switch. The switch only depends on the stored PrinterType.
                case SupportedPrintersEnum.ZITB20:
                    return new ZITB20PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.ZITB30:
                    return new ZITB30PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion ZIT

                #region INCOTEX

                case SupportedPrintersEnum.Incotex777:
                    return new Incotex777PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.Incotex300SKLQ:
                    return new Incotex300SKLQPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.Incotex133KLQ:
                    return new Incotex133KLQPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.Incotex181KLQ:
                    return new Incotex181KLQPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.Incotex300SMKLQ:
                    return new Incotex300SMKLQPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion INCOTEX

                #region Eltrade

                case SupportedPrintersEnum.EltradePRP250FKL:
                    return new EltradePRP250FKLPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.EltradeA3:
                    return new EltradeA3PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.EltradeB1KL:
                    return new EltradeB1KLPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.EltradeEpsonTMT810FKL:
                    return new EltradeEpsonTMT810FKLPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.EltradeA1KL:
                    return new EltradeA1KLPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion Eltrade

                #region Tremol

                case SupportedPrintersEnum.TremolGO3:
                    // The enum value is TremolGO3, spelled with a letter O, while the class is
                    // TremolG03PrinterService, spelled with a zero. The mismatch is part of the
                    // existing names, so both must be kept as written.
                    return new TremolG03PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolA19Plus:
                    return new TremolA19PlusPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolFP01KLV2:
                    return new TremolFP01KLV2PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolFP03KLV2:
                    return new TremolFP03KLV2PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                // TremolFP07 and TremolFP07KLV2 share one service class. They still have separate
                // default configurations in SupportedPrinters.
                case SupportedPrintersEnum.TremolFP07:
                case SupportedPrintersEnum.TremolFP07KLV2:
                    return new TremolFP07KLV2PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolFP15KLV2:
                    return new TremolFP15KLV2PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolM20:
                    return new TremolM20PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolM23:
                    return new TremolM23PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolMKLV2:
                    return new TremolMKLV2PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolS21:
                    return new TremolS21PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolS25:
                    return new TremolS25PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolSB:
                    return new TremolSBPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolSKLV2:
                    return new TremolSKLV2PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolZKLV2:
                    return new TremolZKLV2PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolZMKLV2:
                    return new TremolZMKLV2PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolZSKLV2:
                    return new TremolZSKLV2PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion Tremol

                #region TREMOL PROTOCOLS

                // These three protocol-level Tremol types are listed in SupportedPrinters under
                // the Protocols comment. They each get their own service.
                case SupportedPrintersEnum.TremolFP24:
                    return new TremolFP24PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolM:
                    return new TremolMPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.TremolS:
                    return new TremolSPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion TREMOL PROTOCOLS

                #region ELECTRONICA

                case SupportedPrintersEnum.Electronica12:
                    return new Electronica12PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion ELECTRONICA

                #region EPSON

                // Generic40 and GenericE40 both create EpsonGeneric40PrinterService, and the 48
                // variants below do the same with the 48 class. Both classes live in the
                // CitizenPrinterServices namespace and are written with full names here.
                case SupportedPrintersEnum.Generic40:
                    return new PrinterService.PrintersServices.CitizenPrinterServices.EpsonGeneric40PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.Generic48:
                    return new PrinterService.PrintersServices.CitizenPrinterServices.EpsonGeneric48PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                // This is the same class as the Generic40 case. The two enum values differ only in
                // their label.
                case SupportedPrintersEnum.GenericE40:
                    return new PrinterService.PrintersServices.CitizenPrinterServices.EpsonGeneric40PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.GenericE48:
                    return new PrinterService.PrintersServices.CitizenPrinterServices.EpsonGeneric48PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion EPSON

                #region CITIZEN

                // The Citizen, Zonerich and Star generic printers are created through fully
                // qualified names, one class for each column width, 40 or 48.
                case SupportedPrintersEnum.GenericC40:
                    return new PrinterService.PrintersServices.CitizenPrinterServices.CitizenGeneric40PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.GenericC48:
                    return new PrinterService.PrintersServices.CitizenPrinterServices.CitizenGeneric48PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion CITIZEN

                #region ZONERICH

                case SupportedPrintersEnum.GenericZ40:
                    return new PrinterService.PrintersServices.ZonerichPrinterServices.ZonerichGeneric40PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.GenericZ48:
                    return new PrinterService.PrintersServices.ZonerichPrinterServices.ZonerichGeneric48PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion ZONERICH

                #region STAR

                case SupportedPrintersEnum.GenericStar40:
                    return new PrinterService.PrintersServices.Star.StarGeneric40PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                case SupportedPrintersEnum.GenericStar48:
                    return new PrinterService.PrintersServices.Star.StarGeneric48PrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion STAR

                #region ALGOBOX

                // AlgoBoxSFM has a single service class.
                case SupportedPrintersEnum.AlgoBoxSFM:
                    return new AlgoBoxSFMPrinterService(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty);

                #endregion ALGOBOX

                #region SYSTEM PRINTER

                // This is the same construction as in GetPrinterServices, except that the device
                // name comes from selectedSettings.FiscalDevise instead of PrinterName.
                case SupportedPrintersEnum.SystemPrinter:
                    try
                    {
                        // Only this case is wrapped in try/catch. A failing constructor for any
                        // fiscal model propagates, while a failing system printer returns null.
                        return new SystemPrintPrinterServices(encoding, communicator, userInterventionRequired, warningVisualizer, mandatoryProperty, mandatoryProperty.selectedSettings.FiscalDevise);
                    }
                    catch (Exception)
                    {
                        // The exception is dropped and the caller only sees null.
                        return null;
                    }
                #endregion SYSTEM PRINTER
                // The default covers enum values with no case above, such as the undefined
                // configuration type.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Get printer enum by name of the printer
        /// </summary>
        /// <param name="name">Printer name</param>
        public static SupportedPrintersEnum GetSupportedPrinterEnumByName(string name)
        {
            // This does an exact, case-sensitive comparison of the configuration Name with the
            // given name. If several configurations share a name, the first one in list order
            // wins, and that order can come from the PrintersComparer sort. A null name matches
            // only a configuration whose Name is null.
            var result = SupportedPrinters.Where(x => x.Name == name).FirstOrDefault();

            // No match maps to SystemPrinter rather than to an error. For example, an
            // operating-system printer name that is absent from the catalogue still resolves to
            // SystemPrinter, and GetPrinterServices then builds a system print service for it.
            return result != null ? result.PrinterType : SupportedPrintersEnum.SystemPrinter;
        }

        #region PROPERTIES

        /// <summary>
        /// Get the supported by  the framework printers as collection
        /// </summary>
        public static IList<IDefaultPrinterConfiguration> SupportedPrinters
        {
            // The full list is built only once and kept in supportedPrinters. Each read then
            // returns a platform-filtered copy of it.
            get
            {
                // The check and the assignment are not locked. The list is built on the first
                // read, so printers installed on the machine after that first read are not picked
                // up while the static field lives.
                if (supportedPrinters == null)
                {
                    // Add Supported printers here
                    supportedPrinters = new List<IDefaultPrinterConfiguration>
                {
                    new UndefinedMDefaultPrinterConfiguration(),

                    #region TWINHEAD

                    new Port25DefaultPrinterConfiguration(),
                    new Port55DefaultPrinterConfiguration(),
                    new Port150DefaultPrinterConfiguration(),
                    new Port25V2DefaultPrinterConfiguration(),
                    new Port50V2DefaultPrinterConfiguration(),
                    new Port55V2DefaultPrinterConfiguration(),
                    new PortPay58DefaultPrinterConfiguration(),
                    new PortPay80DefaultPrinterConfiguration(),

                    #endregion TWINHEAD

                    new _3LogicA80DefaultPrinterConfiguration(),

                    #region DAISY
                    new Daisy20RMPDefaultPrinterConfiguration(),
                    new DaisyRPP02NDefaultPrinterConfiguration(),
                    new DaisyCompactMDefaultPrinterConfiguration(),
                    new DaisyCompactSDefaultPrinterConfiguration(),
                    new DaisyeXpert01DefaultPrinterConfiguration(),
                    new DaisyeXpertSXDefaultPrinterConfiguration(),
                    new DaisyPerfectM01DefaultConfiguration(),
                    new DaisyPerfectS01DefaultConfiguration(),
                    new DaisyPerfectSADefaultConfiguration(),
                    new DaisyFX2101DefaultPrinterConfiguration(),
                    new DaisyFX1200CDefaultPrinterConfiguration(),
                    new DaisyFX1300DefaultPrinterConfiguration(),
                    new DaisyFX1300WiFiDefaultPrinterConfiguration(),
                    #endregion DAISY

                    #region DATECS
                    new DatescDPP350DefaultPrinterConfiguration(),
                    new DatescDPP250DefaultPrinterConfiguration(),
                    new DatecsDP05DefaultPrinterConfiguration(),
                    new DatecsDP05LDefaultPrinterConfiguration(), // DatecsX
                    new DatecsDP150DefaultPrinterConfiguration(),
                    new DatecsDP25DefaultPrinterConfiguration(),
                    new DatecsDP35DefaultPrinterConfiguration(),
                    new DatecsFMP10DefaultPrinterConfiguration(),
                    new DatecsFP2000DefaultPrinterConfiguration(),
                    new DatecsFP550DefaultPrinterConfiguration(),
                    new DatecsFP650DefaultPrinterConfiguration(),
                    new DatecsFP700DefaultPrinterConfiguration(),
                    new DatecsFP800DefaultPrinterConfiguration(),
                    new DatecsWP50DefaultPrinterConfiguration(),
                    new DatecsSK131FDefaultPrinterConfiguration(),
                    new DatecsSK121FDefaultPrinterConfiguration(),
                    new DatecsFP700MXDefaultPrinterConfiguration(),
                    new DatecsFT100MXDefaultPrinterConfiguration(),
                    new DatecsBlueCash50PrinterConfiguration(),

                    new DatecsDP25XDefaultPrinterConfiguration(),
                    new DatecsFP700XDefaultPrinterConfiguration(),
                    new DatecsFMP350XDefaultPrinterConfiguration(),
                    new DatecsFMP55XDefaultPrinterConfiguration(),
                    new DatecsWP500XDefaultPrinterConfiguration(),
                    new DatecsWP50XDefaultPrinterConfiguration(),
                    new DatecsWP55XDefaultPrinterConfiguration(),

                    #endregion DATECS


                    #region INCOTEX


                new Incotex133KLQDefaultPrinterConfiguration(),
                new Incotex181KLQDefaultPrinterConfiguration(),
                new Incotex300SKLQDefaulrPrinterConfiguration(),
                new Incotex300SMKLQDefaultPrinterConfiguration(),
                new Incotex777DefaultPrinterConfiguration(),

                    #endregion INCOTEX

                    #region ELTRADE

                new EltradeA3DefaultPrinterConfiguration(),
                new EltradeB1KLDefaultPrinterConfiguration(),
                new EltradeA1KLDefaultPrinterConfiguration(),
                new EltradeEpsonTMT810FKLDefaultPrinterConfiguration(),
                new EltradePRP250FKLDefaultPrinterConfiguration(),
                    #endregion ELTRADE
                    #region TREMOL
                new TremolA19PlusDefaultPrinterConfiguration(),
                new TremolFP01KLV2DefaultPrinterConfiguration(),
                new TremolFP03KLV2DefaultPrinterConfiguration(),
                new TremolFP07KLV2DefaultPrinterConfiguration(),
                new TremolFP15KLV2DefaultPrinterConfiguration(),

                new TremolM20DefaultPrinterConfiguration(),
                new TremolM23DefaultPrinterConfiguration(),
                new TremolMKLV2DefaultPrinterConfiguration()
                ,new TremolS21DefaultPrinterConfiguration()
                ,new TremolS25DefaultPrinterConfiguration()
                ,new TremolSBDefaultPrinterConfiguration()
                ,new TremolSKLV2DefaultPrinterConfiguration()
                ,new TremolZKLV2DefaultPrinterConfiguration()
                ,new TremolZMKLV2DefaultPrinterConfiguration()
                ,new TremolZSKLV2DefaultPrinterConfiguration(),

                // Protocols
                new TremolFP24DefaultPrinterConfiguration(),
                new TremolG03DefaultPrinterConfiguration(),
                new TremolMDefaultPrinterConfiguration(),
                new TremolSDefaultPrinterConfiguration(),

					#region TremolFP07
					new TremolFP07DefaultPrinterConfiguration(),
                    #endregion TremolFP07
                    #endregion TREMOL

                    #region ZIT
                    new ZITB20DefaultPrinterConfiguration(),
                new ZITB30DefaultPrinterConfiguration(),
                    #endregion ZIT

                    #region ELECTRONICA
                new Electronica12DefaultPrinterConfiguration(),
                    #endregion ELECTRONICA

                    #region STAR

                new StarGeneric40DefaultPrinterConfiguration(),
                new StarGeneric48DefaultPrinterConfiguration(),

                    #endregion STAR

                    #region EPSON

                new EpsonGeneric40DefaultPrinterConfiguration(),
                new EpsonGeneric48DefaultPrinterConfiguration(),

                    #endregion EPSON

                    #region CITIZEN

                new CitizenGeneric40DefaultPrinterConfiguration(),
                new CitizenGeneric48DefaultPrinterConfiguration(),

                    #endregion CITIZEN

                    #region ZONERICH

                new ZonerichGeneric40DefaultPrinterConfiguration(),
                new ZonerichGeneric48DefaultPrinterConfiguration(),

                    #endregion ZONERICH

                    #region ALGOBOX

                new AlgoBoxSFMDefaultPrinterConfiguration()
                    #endregion ALGOBOX

                };

                    //get all system printers
                    List<IDefaultPrinterConfiguration> temp = SystemPrinterOperating.InitializeSystemPrinter();
                    // InitializeSystemPrinter may return null, and then only the built-in
                    // configurations stay in the list. In that case the list is also left
                    // unsorted, in the order it was written above.
                    if (temp != null)
                    {
                        // The operating-system printers are appended after the built-in models.
                        // They then take part in the same name lookup in
                        // GetSupportedPrinterEnumByName.
                        supportedPrinters.AddRange(temp);
                        // Sorting happens only after system printers were added. List order
                        // therefore depends on whether InitializeSystemPrinter returned a list,
                        // and that order decides which entry FirstOrDefault finds first.
                        supportedPrinters.Sort(new PrintersComparer());
                    }

                }

                // The platform is read again on every get, not cached. Only the printer list
                // itself is cached.
                switch (SystemPrinterOperating.GetOperatingSystem())
                {
                    case RunPlatform.Windows:
                        // Where.ToList returns a new list on each read, so a caller that adds or
                        // removes items does not change the cached catalogue. Each configuration's
                        // OSPlatform flags decide if it is shown on Windows.
                        return supportedPrinters.Where(w => w.OSPlatform.Windows).ToList();

                    case RunPlatform.Linux:
                        return supportedPrinters.Where(w => w.OSPlatform.Linux).ToList();

                    case RunPlatform.Android:
                        return supportedPrinters.Where(w => w.OSPlatform.Android).ToList();

                    case RunPlatform.OSX:
                        return supportedPrinters.Where(w => w.OSPlatform.OSX).ToList();

                    default:
                        // For an unrecognised platform the cached list itself is returned
                        // unfiltered. A caller that changes it here changes the catalogue seen by
                        // every later read.
                        return supportedPrinters;
                }
            }
        }

        /// <summary>
        /// Get all system printers
        /// </summary>
        /// <returns></returns>
        public static List<string> SuportedSystemPrinterList()
        {
            // This builds a new list of plain strings on every call, with nothing cached.
            List<string> printerList = new List<string>();

            // First comes every value name of SupportedPrintersEnum, whether or not a
            // configuration or a service exists for it, and whatever the platform.
            foreach (var item in Enum.GetValues(typeof(SupportedPrintersEnum)))
            {
                printerList.Add(item.ToString());
            }

            // The printers reported by the operating system follow the enum names. A system
            // printer whose name equals an enum name therefore appears twice.
            var temp = SystemPrinterOperating.GetSystemPrinter();

            // Each reported printer is added through ToString, in the order GetSystemPrinter
            // returns them.
            foreach (var item in temp)
            {
                printerList.Add(item.ToString());
            }

            // The count equals the number of enum values plus the number of system printers
            // returned.
            return printerList;
        }

        /// <summary>
        /// Get the supported by the framework printer manufactures as collection
        /// </summary>
        public static IList<IPrinterManufacturer> SupportedPrinterManufacturers
        {
            // This is built once, like SupportedPrinters, and then filtered by platform on each
            // read.
            get
            {
                // The list has fifteen manufacturers, SystemPrinterManufacturer among them. Their
                // OSPlatform flags decide which ones each platform sees.
                if (supportedPrinterManufacturers == null)
                {
                    // Add supported printers here
                    supportedPrinterManufacturers = new List<IPrinterManufacturer>
                {
                    new DatecsManufacturer(),
                    new DaisyManufacturer(),
                    new TremolManufacturer(),
                    new EltradeManufacturer(),
                    new IncotexManufacturer(),
                    new ZITManufacturer(),
                    new _3LogicManufacturer(),
                    new ElectronicaManufacturer(),
                    new EpsonManufacturer(),
                    new CitizenManufacturer(),
                    new ZonerichManufacturer(),
                    new StarManufacturer(),
                    new PortManufacturer(),
                    new AlgoBoxManufacturer(),
                    new SystemPrinterManufacturer()
                };
                }

                // The platform switch matches the one in SupportedPrinters. Known platforms get a
                // new filtered list on every read.
                switch (SystemPrinterOperating.GetOperatingSystem())
                {
                    case RunPlatform.Windows:
                        return supportedPrinterManufacturers.Where(w => w.OSPlatform.Windows).ToList();

                    case RunPlatform.Linux:
                        return supportedPrinterManufacturers.Where(w => w.OSPlatform.Linux).ToList();

                    case RunPlatform.Android:
                        return supportedPrinterManufacturers.Where(w => w.OSPlatform.Android).ToList();

                    case RunPlatform.OSX:
                        return supportedPrinterManufacturers.Where(w => w.OSPlatform.OSX).ToList();

                    default:
                        // On an unrecognised platform the cached list is returned directly,
                        // without filtering or copying.
                        return supportedPrinterManufacturers;
                }
            }
        }

        /// <summary>
        /// Get the supported by the framework in Country level
        /// </summary>
        public static IList<Comon.Interfaces.ICountryManufacturer> SupportedCountryCodeManufacturers
        {
            // Unlike the printer and manufacturer lists, this list is not filtered by platform.
            get
            {
                // The list is built once with eleven country manufacturers, grouped by the
                // comments below.
                if (supportedCountryManufacturers == null)
                {
                    // Add supported countries here
                    supportedCountryManufacturers = new List<Comon.Interfaces.ICountryManufacturer>
                    {
                        //System countries
                        new BGManufacturer(),
                        new ROManufacturer(),
                        new GEManufacturer(),
                        new UKRManufacturer(),
                        new RUSManufacturer(),
                        // African
                        new KESManufacturer(),
                        new TZSManufacturer(),
                        new MLWManufacturer(),
                        new ZWEManufacturer(),
                        // Other Countries
                        new CYPManufacturer(),
                        new KZManufacturer(),
                };
                }
                // The cached list instance is returned, so changes a caller makes to it are seen
                // by all later readers.
                return supportedCountryManufacturers;
            }
        }

        /// <summary>
        /// Get printer configurations By Country and Communication
        /// </summary>
        /// <param name="country"></param>
        /// <param name="communication"></param>
        public static List<IDefaultPrinterConfiguration> GetPrinterConfigurationsByCountryAndCommunication(
            SupportedCountriesEnum country = Common.Enums.SupportedCountriesEnum.Undefined,
            SupportedCommunicationEnum communication = SupportedCommunicationEnum.Undefined)
        {
            // check if have changes in received arguments
            if ((currentConfigurations != null)
                && (country == currentCountry)
                && (communication == currentCommunication))
            {
                // The cache is reused only when the list already exists and both arguments equal
                // those of the last call. With the default arguments, a first call computes the
                // list, and a second identical call returns the very same list instance.
                return currentConfigurations; // return without do operations
            }
            else //set new parameters
            {
                // set country
                currentCountry = country;
                switch (country)
                {
                    case Common.Enums.SupportedCountriesEnum.Undefined:
                        break;

                    case Common.Enums.SupportedCountriesEnum.BG:
                        break;

                    case Common.Enums.SupportedCountriesEnum.RO:
                        break;

                    case Common.Enums.SupportedCountriesEnum.GE:
                        break;

                    case Common.Enums.SupportedCountriesEnum.RUS:
                        break;

                    case Common.Enums.SupportedCountriesEnum.KES:
                        break;

                    case Common.Enums.SupportedCountriesEnum.TZ:
                        break;
                }

                // set Communication and communication settings
                currentCommunication = communication;
                // The stored country is used only to detect changes between calls. The filter
                // itself depends only on the communication value and on the platform filtering
                // inside SupportedPrinters.
                switch (communication)
                {
                    // Undefined, the default argument, selects the configurations that report
                    // IsSerial.
                    case SupportedCommunicationEnum.Undefined:
                        {
                            // SupportedPrinters already holds only printers for the current
                            // platform, so the cached list is platform-specific as well.
                            currentConfigurations = SupportedPrinters.Where(p => p.IsSerial).ToList();
                            break;
                        }

                    // Blutooth, with the enum's own spelling, selects the configurations that
                    // report IsBluetooth.
                    case SupportedCommunicationEnum.Blutooth:
                        {
                            currentConfigurations = SupportedPrinters.Where(p => p.IsBluetooth).ToList();
                            break;
                        }

                    // Every other communication value selects LAN-capable configurations. So any
                    // value added to the enum later also lands here unless it gets its own case.
                    default:
                        {
                            currentConfigurations = SupportedPrinters.Where(p => p.IsLan).ToList();
                            break;
                        }
                }

                // The same instance is kept in currentConfigurations and handed back on later
                // calls with equal arguments. Changes a caller makes to it therefore persist in
                // the cache.
                return currentConfigurations; // return modified data
            }
        }

        /// <summary>
        /// Get the supported by the framework languages as collection
        /// </summary>
        public static IDictionary<SupportedLanguagesEnum, CultureInfo> SupportedLanguages
        {
            // The dictionary is built once and then reused as the same instance on every read.
            get
            {
                // The four entries map each language enum to a neutral culture, identified only by
                // a two-letter code and no region. Adding a language means adding an enum value
                // and an entry here.
                if (supportedLanguages == null)
                {
                    // Add supported languages here
                    supportedLanguages = new Dictionary<SupportedLanguagesEnum, CultureInfo>
                {
                    { SupportedLanguagesEnum.Bulgarian, new CultureInfo("bg") },
                    { SupportedLanguagesEnum.English, new CultureInfo("en") },
                    { SupportedLanguagesEnum.Ukrainian, new CultureInfo("uk") },
                    { SupportedLanguagesEnum.Russian, new CultureInfo("ru") }
                };
                }
                // The cached dictionary is returned directly, so caller changes to it persist.
                return supportedLanguages;
            }
        }

        /// <summary>
        /// Get the supported by the framework VAT groups as collection
        /// </summary>
        public static IDictionary<SupportedCountriesEnum, VATModel[]> SupportedVATGroups
        {
            // The VAT table is built once on the first read. It maps each country to an array of
            // VATModel entries whose first argument is a group number written as a string,
            // starting at "1".
            get
            {
                // The dictionary is created and filled inside this check. Filling it with Add
                // throws ArgumentException if any country key is added twice, so each country may
                // appear only once below.
                if (supportedVATGroups == null)
                {
                    // Add supported modes here
                    supportedVATGroups = new Dictionary<SupportedCountriesEnum, VATModel[]>();
                    // The BG entry uses Cyrillic letters as the second argument. Every other
                    // country uses Latin letters or longer texts.
                    supportedVATGroups.Add(SupportedCountriesEnum.BG, new VATModel[]
                    {
                       new VATModel("1", "Б", 20),
                       new VATModel("2", "А", 0m),
                       new VATModel("3", "В", 20),
                       new VATModel("4", "Г", 9)
                    });

                    // ES has three groups. It is not among the SupportedCountryCodeManufacturers
                    // entries, but this table does not depend on that list.
                    supportedVATGroups.Add(SupportedCountriesEnum.ES, new VATModel[]
                    {
                       new VATModel("1", "A", 19),
                       new VATModel("2", "B", 9),
                       new VATModel("3", "C", 5)
                    });
                    // Some groups pass 0m and others plain integers. Both forms are accepted where
                    // a decimal is expected, because int converts to decimal implicitly.
                    supportedVATGroups.Add(SupportedCountriesEnum.GE, new VATModel[]
                    {
                       new VATModel("1", "A", 18),
                       new VATModel("2", "B", 0m),
                       new VATModel("3", "C", 0m)
                    });
                    // IN has a single group.
                    supportedVATGroups.Add(SupportedCountriesEnum.IN, new VATModel[]
                    {
                       new VATModel("1", "A", 12)
                    });
                    // KES has four groups, the last two both with 0m.
                    supportedVATGroups.Add(SupportedCountriesEnum.KES, new VATModel[]
                    {
                       new VATModel("1", "A", 16),
                       new VATModel("2", "B", 8),
                       new VATModel("3", "C", 0m),
                       new VATModel("4", "D", 0m)
                    });
                    // RO has two groups.
                    supportedVATGroups.Add(SupportedCountriesEnum.RO, new VATModel[]
                    {
                       new VATModel("1", "A", 16),
                       new VATModel("2", "B", 0m)
                    });
                    // RUS has four groups, lettered A to D.
                    supportedVATGroups.Add(SupportedCountriesEnum.RUS, new VATModel[]
                    {
                       new VATModel("1", "A", 23),
                       new VATModel("2", "B", 8),
                       new VATModel("3", "C", 5),
                       new VATModel("4", "D", 0m)
                    });
                    // UKR also has four groups, lettered A to D.
                    supportedVATGroups.Add(SupportedCountriesEnum.UKR, new VATModel[]
                    {
                       new VATModel("1", "A", 20),
                       new VATModel("2", "B", 9),
                       new VATModel("3", "C", 5),
                       new VATModel("4", "D", 0m)
                    });
                    // UZ is the only country with six groups and with full text labels instead of
                    // letters. Entries 5 and 6 carry the same third argument as entries 1 and 2
                    // but use different labels.
                    supportedVATGroups.Add(SupportedCountriesEnum.UZ, new VATModel[]
                    {
                       new VATModel("1", "Основная группа НДС" , 20),
                       new VATModel("2", "Пониженная налоговая группа", 10),
                       new VATModel("3", "Налоговая группа для экспортируемых товаров", 0m),
                       new VATModel("4", "НДС не облагается", 0m),
                       new VATModel("5", "20/120", 20),
                       new VATModel("6", "10/110", 10)
                    });
                    // TZ has two groups. Countries can have arrays of different lengths, so
                    // callers must not assume a fixed number of groups.
                    supportedVATGroups.Add(SupportedCountriesEnum.TZ, new VATModel[]
                    {
                       new VATModel("1", "A", 18), //STANDART
                       new VATModel("2", "B", 0m) // 0
                    });
                    // MLW follows the same two-group pattern as TZ, with a different first rate.
                    supportedVATGroups.Add(SupportedCountriesEnum.MLW, new VATModel[]
                    {
                       new VATModel("1", "A", 15), //STANDART
                       new VATModel("2", "B", 0m) // 0
                    });

                    // ZWE has three groups, lettered A to C.
                    supportedVATGroups.Add(SupportedCountriesEnum.ZWE, new VATModel[]
                     {
                       new VATModel("1", "A", 20), //STANDART
                       new VATModel("2", "B", 5),
                       new VATModel("3", "C", 0m) // 0
                     });
                }
                // The same dictionary and arrays are returned on every read. Changing an array
                // element here changes the VAT table for all callers.
                return supportedVATGroups;
            }
        }
        #endregion PROPERTIES

    }
}
