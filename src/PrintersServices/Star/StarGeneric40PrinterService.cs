/*
 * Configures the StarGeneric40 non-fiscal printer. The base non-fiscal service does all the
 * printing with the StarGeneric40 command generator. This class only states that the printer has a
 * cutter and feeds four lines before cutting.
 */
using System;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Interfaces;
using PrinterService.PrinterCommandsGenerators.StarCommandsGenerators;

namespace PrinterService.PrintersServices.Star
{
    class StarGeneric40PrinterService : BaseNonFiscalPrinterService
    {
        protected override bool HasCutter => true;
        protected override int NumberOfLinesBeforeCut => 4;   
        /// <summary>
        /// Date-time formats are not supported for this model, so reading this property always
        /// throws NotSupportedException.
        /// </summary>
        public override string[] DateTimeFormats => throw new NotSupportedException();
        public StarGeneric40PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new StarGeneric40PrinterCommandsGenerators(new Models.BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                  communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }

    }
}
