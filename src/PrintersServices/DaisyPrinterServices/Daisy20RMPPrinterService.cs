/*
 * Adapts a Daisy printer to the shared non-fiscal printer service. The constructor builds a
 * model-specific command generator over a property generator made from the chosen encoding and the
 * country in the selected settings. The class declares that the device has no cutter and feeds
 * four lines before a cut, and reading DateTimeFormats throws NotSupportedException.
 */
using Common;
using Common.Interfaces;
using PrinterService.Enums;
using PrinterService.PrinterCommandsGenerators;
using PrinterService.Models;
using PrinterService.Helpers.SystemPrinters;
using PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators;
using System;
using Common.Enums;
using PrinterService.Interfaces;
using PrinterService.BasePrinterServices;

namespace PrinterService.PrintersServices.DaisyPrinterServices
{
    class Daisy20RMPPrinterService : BaseNonFiscalPrinterService
    {
        public override string[] DateTimeFormats
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        protected override bool HasCutter => false;

        protected override int NumberOfLinesBeforeCut => 4;

        /// <summary>
        /// mandatoryProperty.selectedSettings is read before the base constructor runs, so it must
        /// already be set; the property generator gets null as its third argument, unlike the Wi-Fi
        /// FX1300 service, which passes connection properties there.
        /// </summary>
        public Daisy20RMPPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty) 
            : base(new Daisy20RMPPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum, null)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }

    }
}
