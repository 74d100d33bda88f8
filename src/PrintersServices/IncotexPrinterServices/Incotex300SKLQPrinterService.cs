/*
 * Connects the Incotex 300SKLQ model to the shared Incotex fiscal service by handing it a
 * model-specific command generator. Sending commands, reading replies and checking status are all
 * done by the base class with that generator.
 */
using System;
using PrinterService.Enums;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.PrinterCommandsGenerators.IncotexCommandsGenerators;
using PrinterService.Models;
using PrinterService.Interfaces;

namespace PrinterService.PrintersServices.IncotexPrinterServices
{
    /// <summary>
    /// PrinterService for device Incotex 300SKLQ
    /// Interface specification - V 1.2
    /// </summary>
    class Incotex300SKLQPrinterService : IncotexFiscalPrinterService
    {
        /// <summary>
        /// The property generator is built from the encoding and the country in
        /// mandatoryProperty.selectedSettings and then wrapped by the model generator. A null
        /// mandatoryProperty fails before the base constructor runs.
        /// </summary>
        public Incotex300SKLQPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new Incotex300SKLQPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, 
                                                                                               mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }
    }
}
