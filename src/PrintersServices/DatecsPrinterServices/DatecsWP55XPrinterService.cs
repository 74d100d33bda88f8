    /*
     * Ties the DatecsXFiscalPrinterServices base class, not the one the other models here use, to
     * the WP55X generator from the DatecsX generator namespace; only a constructor is added.
     */
    using System;
    using Common.Interfaces;
    using PrinterService.BasePrinterServices;
    using PrinterService.Enums;
    using PrinterService.Interfaces;
    using PrinterService.Models;
    using PrinterService.PrinterCommandsGenerators.DatecsXCommandsGenerators;
    
    namespace PrinterService.PrintersServices.DatecsPrinterServices
    {
        internal class DatecsWP55XPrinterService : DatecsXFiscalPrinterServices
        {
            /// <summary>
            /// The country is read from mandatoryProperty.selectedSettings before the base
            /// constructor runs, so both must be non-null.
            /// </summary>
            public DatecsWP55XPrinterService(EncodingEnum encoding, 
                ICommunicator communicator,
                Func<string, string[], bool> userInterventionRequired,
                Action<string, string[]> warningVisualizer,
                IMandatoryPropertyPrinterService mandatoryProperty)
                : base(
                    new DatecsWP55XPrinterCommandsGenerator(
                        new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)),
                    communicator, userInterventionRequired, warningVisualizer, mandatoryProperty) { }
        }
    }
