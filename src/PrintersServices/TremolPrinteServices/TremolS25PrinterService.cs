/*
 * Sets up the Tremol fiscal service for the S25 model and chooses the commands generator from the
 * configured country; all printing and querying is inherited unchanged.
 */
using PrinterService.BasePrinterServices;
using PrinterService.Interfaces;
using System;
using PrinterService.Models;
using Common.Exceptions;
using Common.Enums;
using PrinterService.Enums;
using Common.Interfaces;
using PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators;
using PrinterService.BaseCommandsGenerators.TZ;


namespace PrinterService.PrintersServices.TremolPrinteServices
{
    internal class TremolS25PrinterService : TremolFiscalPrinterService
    {

        /// <summary>
        /// InitCommandGenerator is static because it runs as a base-constructor argument, before
        /// this instance exists; the country comes from mandatoryProperty.selectedSettings.
        /// </summary>
        public TremolS25PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
               : base(InitCommandGenerator(mandatoryProperty.selectedSettings.SupportedCountriesEnum, encoding), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
        /// <summary>
        /// Three countries get their own generators; every other country falls back to the S25
        /// generator.
        /// </summary>
        private static IPrinterCommandsGenerator InitCommandGenerator(SupportedCountriesEnum supportedCountriesEnum, EncodingEnum encoding)
        {
            switch (supportedCountriesEnum)
            {
                case SupportedCountriesEnum.ՀԱՅԱՍՏԱՆ:
                    return new TZTremolFiscalPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, supportedCountriesEnum));
                // Kazakhstan and National_Option_8 share the M23KE generator, the same choice
                // TremolM23PrinterService makes, and the ՀԱՅԱՍՏԱՆ value maps to the TZ generator
                // as it does there.
                case SupportedCountriesEnum.Kazakhstan:
                case SupportedCountriesEnum.National_Option_8:
                    return new TremolM23KEPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, supportedCountriesEnum));
                default:
                    return new TremolS25PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, supportedCountriesEnum));
            }
        }
    }
}
