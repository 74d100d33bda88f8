/*
 * Configures the Tremol fiscal service for the FP07KLV2 model with its own commands generator and
 * a TimeOutSeconds of zero; everything else is inherited.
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
    internal class TremolFP07KLV2PrinterService : TremolFiscalPrinterService
    {
        /// <summary>
        /// Zero replaces the inherited value for this model alone; no other Tremol service in this
        /// set overrides TimeOutSeconds.
        /// </summary>
        protected override int TimeOutSeconds => 0;
        public TremolFP07KLV2PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new TremolFP07KLV2PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
}
