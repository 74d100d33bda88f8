/*
 * Connects the Tremol ZKL-V2 model to the shared Tremol fiscal service by supplying its command
 * generator. Everything else, including how commands are sent and replies checked, is inherited
 * from the base class.
 */
using System;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators;

namespace PrinterService.PrintersServices.TremolPrinteServices
{
    /// <summary>
    /// PrinterService for device Tremol ZKL-V2
    /// Interface specification - V210211
    /// </summary>
    class TremolZKLV2PrinterService : TremolFiscalPrinterService
    {
        /// <summary>
        /// The encoding and the country in mandatoryProperty.selectedSettings feed the inner
        /// property generator, so mandatoryProperty must not be null.
        /// </summary>
        public TremolZKLV2PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new TremolZKLV2PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding,
                                                                                      mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }
    }
}
