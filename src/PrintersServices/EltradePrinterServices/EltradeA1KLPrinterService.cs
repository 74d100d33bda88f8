/*
 * Binds the Eltrade A1 KL model to the shared Eltrade fiscal printer behaviour, supplying its own
 * command generator and a longer reply timeout.
 */
using System;
using PrinterService.Enums;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.PrinterCommandsGenerators.EltradeCommandsGenerators;
using PrinterService.Models;
using PrinterService.Interfaces;

namespace PrinterService.PrintersServices.EltradePrinterServices
{
    class EltradeA1KLPrinterService : EltradeFiscalPrinterService
    {
        /// <summary>
        /// The inner generator takes the encoding and the country from the mandatory property
        /// settings, and the model generator wraps it.
        /// </summary>
        public EltradeA1KLPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new EltradeA1KLPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding,
                                                                                            mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }

        /// <summary>
        /// Overrides the base timeout with a fixed 300 seconds for this model only.
        /// </summary>
        protected override int TimeOutSeconds { get => 300; }
    }
}
