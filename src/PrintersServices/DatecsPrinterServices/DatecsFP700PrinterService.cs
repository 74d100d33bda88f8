    /*
     * Builds a service on the shared Datecs fiscal printer base class whose command generator is
     * chosen by the configured country. The country is read from the mandatory-property settings
     * while the base constructor's arguments are evaluated. No other behaviour is added here.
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
        internal class DatecsFP700PrinterService : DatecsFiscalPrinterServices
        {
            public DatecsFP700PrinterService(
                EncodingEnum encoding, 
                ICommunicator communicator,
                Func<string, string[], bool> userInterventionRequired,
                Action<string, string[]> warningVisualizer,
                IMandatoryPropertyPrinterService mandatoryProperty)
                : base(InitCommandGenerator(mandatoryProperty.selectedSettings.SupportedCountriesEnum, encoding),
                      communicator, userInterventionRequired, warningVisualizer, mandatoryProperty) { }
    
            /// <summary>
            /// Only MLW gets its own generator; any other country value uses the default FP700
            /// generator. Both receive a BasePropertyCommandGenerator built from the same encoding
            /// and country, so changing one branch's wrapper does not affect the other.
            /// </summary>
            private static IPrinterCommandsGenerator InitCommandGenerator(SupportedCountriesEnum supportedCountriesEnum, EncodingEnum encoding)
            {
                switch (supportedCountriesEnum)
                {
                    case SupportedCountriesEnum.MLW:
                        return new DatecsFP700MLWPrinterCommandsGenerator(
                            new BasePropertyCommandGenerator(encoding, supportedCountriesEnum)
                        );
                    default:
                        return new DatecsFP700PrinterCommandsGenerator(
                            new BasePropertyCommandGenerator(encoding, supportedCountriesEnum)
                        );
                }
            }
        }
    }
