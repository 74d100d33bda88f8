    /*
     * Ties the shared Datecs fiscal printer base class to the SK131F command generator; this type
     * adds nothing beyond its constructor, so all querying behaviour comes from the base class.
     */
    using System;
    using Common.Interfaces;
    using PrinterService.BasePrinterServices;
    using PrinterService.Enums;
    using PrinterService.Interfaces;
    using PrinterService.Models;
    using PrinterService.PrinterCommandsGenerators.DatecsCommandsGenerators;
    
    namespace PrinterService.PrintersServices.DatecsPrinterServices
    {
        internal class DatecsSK131FPrinterService : DatecsFiscalPrinterServices
        {
            /// <summary>
            /// The country is read from mandatoryProperty.selectedSettings before the base
            /// constructor runs, so both must be non-null.
            /// </summary>
            public DatecsSK131FPrinterService(EncodingEnum encoding, 
                ICommunicator communicator,
                Func<string, string[], bool> userInterventionRequired,
                Action<string, string[]> warningVisualizer,
                IMandatoryPropertyPrinterService mandatoryProperty)
                : base(new DatecsSK131FPrinterCommandsGenerator(
                        new BasePropertyCommandGenerator(
                            encoding, 
                            mandatoryProperty.selectedSettings.SupportedCountriesEnum)
                    ), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty) { }
        }
    }
