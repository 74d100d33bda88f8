/*
 * Adapts the shared Tremol fiscal service to the FP01KLV2 model by supplying its commands
 * generator; every query, receipt and report path is inherited unchanged.
 */
using PrinterService.BasePrinterServices;
using PrinterService.PrinterCommandsGenerators.TremolCommandsGenerators;
using System;
using PrinterService.Models;
using Common.Exceptions;
using Common.Enums;
using PrinterService.Interfaces;
using PrinterService.Enums;
using Common.Interfaces;

namespace PrinterService.PrintersServices.TremolPrinteServices
{
    internal class TremolFP01KLV2PrinterService : TremolFiscalPrinterService
    {

        /// <summary>
        /// The country from mandatoryProperty.selectedSettings is read while the base arguments are
        /// built, so mandatoryProperty must be non-null before anything else runs.
        /// </summary>
        public TremolFP01KLV2PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new TremolFP01KLV2PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
}
