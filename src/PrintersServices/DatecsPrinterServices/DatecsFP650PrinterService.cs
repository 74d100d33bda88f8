    /*
     * Ties the shared Datecs fiscal printer base class to the FP650 command generator; this type
     * adds nothing beyond its constructor, so all querying behaviour comes from the base class.
     */
    using System;
    using Common.Enums;
    using Common.Exceptions;
    using Common.Interfaces;
    using PrinterService.BasePrinterServices;
    using PrinterService.Enums;
    using PrinterService.Interfaces;
    using PrinterService.Models;
    using PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators;
    
    namespace PrinterService.PrintersServices.DatecsPrinterServices
    {
        internal class DatecsFP650PrinterService : DatecsFiscalPrinterServices
        {
            /// <summary>
            /// The generator's country comes from mandatoryProperty.selectedSettings, read before
            /// the base constructor runs, so both must be non-null.
            /// </summary>
            public DatecsFP650PrinterService(
                EncodingEnum encoding, 
                ICommunicator communicator,
                Func<string, string[], bool> userInterventionRequired,
                Action<string, string[]> warningVisualizer,
                IMandatoryPropertyPrinterService mandatoryProperty)
                : base(new DatecsFP650PrinterCommandsGenerator(
                    new BasePropertyCommandGenerator(encoding, 
                    mandatoryProperty.selectedSettings.SupportedCountriesEnum)
                    ), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty) { }
        }
    }
