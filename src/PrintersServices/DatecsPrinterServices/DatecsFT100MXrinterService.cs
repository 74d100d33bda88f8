/*
 * Binds DatecsFT100MXrinterService to DatecsJSONFiscalPrinterServices using the
 * DatecsFP700MXPrinterCommandsGenerator, so it builds commands with the same generator type as the
 * FP700MX service.
 */
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators;
using System;

namespace PrinterService.PrintersServices.DatecsPrinterServices
{
    internal class DatecsFT100MXrinterService : DatecsJSONFiscalPrinterServices
    {
        /// <summary>
        /// mandatoryProperty.selectedSettings is read while the base arguments are built, so a null
        /// mandatoryProperty throws before the base constructor runs.
        /// </summary>
        public DatecsFT100MXrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) 
            : base(new DatecsFP700MXPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
}
