/*
 * Binds the ZITB20 model to the shared ZIT fiscal service by passing the B20 commands generator;
 * no member is overridden, so all behavior comes from ZITFiscalPrinterService.
 */
using System;
using Common.Exceptions;
using PrinterService.Enums;
using PrinterService.Interfaces;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.PrinterCommandsGenerators.ZITCommandsGenerators;
using PrinterService.Models;
using Common.Helpers;
using Common.Enums;

namespace PrinterService.PrintersServices.ZITPrinterServices
{
    internal class ZITB20PrinterService : ZITFiscalPrinterService
    {

        /// <summary>
        /// Construction needs mandatoryProperty.selectedSettings to be non-null, because its
        /// country is read while the generator argument is built.
        /// </summary>
        public ZITB20PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
               : base(new ZITB20PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)

        {
        }
    }
}
