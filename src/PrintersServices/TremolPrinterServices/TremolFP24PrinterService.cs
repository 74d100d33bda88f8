/*
 * Creates a Tremol fiscal service whose command generator is chosen by the configured country. All
 * print behaviour is inherited from TremolFiscalPrinterService.
 */
using System;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators;
using Common.Enums;

namespace PrinterService.PrintersServices.TremolPrinterServices
{
    class TremolFP24PrinterService : TremolFiscalPrinterService
    {
        /// <summary>
        /// The country is read from mandatoryProperty.selectedSettings before the base constructor
        /// runs, so that settings object must already be populated.
        /// </summary>
        public TremolFP24PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            :base(InitCommandGenerator(mandatoryProperty.selectedSettings.SupportedCountriesEnum,encoding),
                  communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }


        /// <summary>
        /// Static so it can run inside the base constructor call; Macedonia and Kazakhstan use the
        /// M23KE command set, all other countries the FP24 one.
        /// </summary>
        private static IPrinterCommandsGenerator InitCommandGenerator(SupportedCountriesEnum supportedCountriesEnum,EncodingEnum encoding)
        {
            // The two country cases are stacked and share one return. For example, Bulgaria is not
            // listed, so it falls to default and gets the FP24 generator.
            switch (supportedCountriesEnum)
            {
                case SupportedCountriesEnum.Kazakhstan:
                case SupportedCountriesEnum.Macedonia:
                    return new TremolM23KEPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding,supportedCountriesEnum));                   
                default:
                    return new TremolFP24PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding,supportedCountriesEnum));
            }           
        }
    }
}
