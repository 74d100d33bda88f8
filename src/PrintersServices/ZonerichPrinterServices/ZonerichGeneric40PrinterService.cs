/*
 * Provides a non-fiscal service for the Zonerich generic 40 device. It supplies its command
 * generator plus the cutter settings read by the non-fiscal base class.
 */
using System;
using PrinterService.Enums;
using Common.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.PrinterCommandsGenerators.ZonerichCommandsGenerators;
using PrinterService.Models;
using PrinterService.Interfaces;

namespace PrinterService.PrintersServices.ZonerichPrinterServices
{
    class ZonerichGeneric40PrinterService : BaseNonFiscalPrinterService
    {
        /// <summary>
        /// The device is declared to have a cutter, and this service gives 4 as the fixed number of
        /// lines before a cut.
        /// </summary>
        protected override Boolean HasCutter { get => true; }
        protected override Int32 NumberOfLinesBeforeCut { get => 4; }
        /// <summary>
        /// Reading DateTimeFormats always throws NotSupportedException, so callers must not query
        /// it on this service.
        /// </summary>
        public override String[] DateTimeFormats { get => throw new NotSupportedException(); }

        /// <summary>
        /// A null mandatoryProperty fails here, before the base constructor runs.
        /// </summary>
        public ZonerichGeneric40PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<String, String[], Boolean> userInterventionRequired,
            Action<String, String[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new ZonerichGeneric40PrinterCommandsGenerators(new BasePropertyCommandGenerator(encoding,
                                                                                                   mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                   communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        { }
    }
}
