/*
 * Creates a Tremol fiscal service that always uses the TZ Tremol command generator, whatever
 * country is configured. All print behaviour is inherited from TremolFiscalPrinterService.
 */
using System;
using Common.Enums;
using Common.Interfaces;
using PrinterService.BaseCommandsGenerators.TZ;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;

namespace PrinterService.PrintersServices.TremolPrinterServices
{
    class TremolSPrinterService : TremolFiscalPrinterService
    {
        public TremolSPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(InitCommandGenerator(mandatoryProperty.selectedSettings.SupportedCountriesEnum,encoding),
                  communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }

        /// <summary>
        /// Static so it can be called inside the base constructor argument. The switch has only a
        /// default branch, so every country gets the same generator, built from the given encoding
        /// and country.
        /// </summary>
        private static IPrinterCommandsGenerator InitCommandGenerator(SupportedCountriesEnum supportedCountriesEnum,EncodingEnum encoding)
        {
            switch (supportedCountriesEnum)
            {
                default:
                    return new TZTremolFiscalPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, supportedCountriesEnum));
            }
        }
    }
}
