/*
 * Two non-fiscal printer services, for 40- and 48-column generic Citizen printers. Each is a thin
 * subclass of BaseNonFiscalPrinterService. Each constructor builds a BasePropertyCommandGenerator
 * from the encoding and the selected country, wraps it in the model's command generator, and
 * passes that on with the communicator and the intervention and warning callbacks. Both declare a
 * cutter with four lines before cutting, and both throw when asked for date-time formats.
 */
using System;
using Common.Enums;
using Common.Interfaces;
using Common.Resources;
using Common.Exceptions;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.PrinterCommandsGenerators;
using PrinterService.Helpers;
using PrinterService.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Models.Exceptions;
using Common.Helpers;
using PrinterService.PrinterCommandsGenerators.CitizenCommandsGenerators;

namespace PrinterService.PrintersServices.CitizenPrinterServices
{
    class CitizenGeneric40PrinterService : BaseNonFiscalPrinterService
    {
        protected override bool HasCutter { get { return true; } }

        protected override int NumberOfLinesBeforeCut { get { return 4; } }

        /// <summary>
        /// Any read of DateTimeFormats throws NotSupportedException, so no date format is offered
        /// for this printer.
        /// </summary>
        public override string[] DateTimeFormats { get { throw new NotSupportedException(); } }

        /// <summary>
        /// The country is read through mandatoryProperty.selectedSettings while the base arguments
        /// are evaluated, so a null mandatoryProperty throws NullReferenceException at
        /// construction.
        /// </summary>
        public CitizenGeneric40PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new CitizenGeneric40PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }

    /// <summary>
    /// Mirrors the 40-column Citizen service; only the CitizenGeneric48PrinterCommandsGenerator
    /// handed to the base differs.
    /// </summary>
    class CitizenGeneric48PrinterService : BaseNonFiscalPrinterService
    {
        protected override bool HasCutter { get { return true; } }

        protected override int NumberOfLinesBeforeCut { get { return 4; } }
        public override string[] DateTimeFormats { get { throw new NotSupportedException(); } }

        public CitizenGeneric48PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new CitizenGeneric48PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
}
