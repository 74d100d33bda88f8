/*
 * Four Daisy fiscal printer services, each a thin subclass of DaisyFiscalPrinterServices whose
 * constructor picks the matching model command generator. The constructor wraps the encoding and
 * the selected country setting in a BasePropertyCommandGenerator and builds the model generator
 * over it. It passes that generator to the base along with the communicator, the user-intervention
 * and warning callbacks and the mandatory properties. All printing behaviour comes from the base
 * class.
 */
using System;
using Common.Enums;
using Common.Interfaces;
using PrinterService.Models.TZDaisy;
using Common.Exceptions;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Models;
using PrinterService.Interfaces;
using PrinterService.BasePrinterServices;
using PrinterService.Models.Exceptions;
using PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators;

namespace PrinterService.PrintersServices.DaisyPrinterServices
{
    class DaisyFX2101PrinterService : DaisyFiscalPrinterServices
    {
        /// <summary>
        /// selectedSettings is read from mandatoryProperty before the base constructor runs, so a
        /// null argument throws NullReferenceException at construction.
        /// </summary>
        public DaisyFX2101PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new DaisyFX2101PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
    /// <summary>
    /// Differs from DaisyFX2101PrinterService only in creating a
    /// DaisyPerfectM01PrinterCommandsGenerator.
    /// </summary>
    class DaisyPerfectM01PrinterService : DaisyFiscalPrinterServices
    {
        public DaisyPerfectM01PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new DaisyPerfectM01PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
    /// <summary>
    /// Differs from the other Daisy services here only in creating a
    /// DaisyPerfectS01PrinterCommandsGenerator.
    /// </summary>
    class DaisyPerfectS01PrinterService : DaisyFiscalPrinterServices
    {
        public DaisyPerfectS01PrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new DaisyPerfectS01PrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
    /// <summary>
    /// Differs from the other Daisy services here only in creating a
    /// DaisyPerfectSAPrinterCommandsGenerator.
    /// </summary>
    class DaisyPerfectSAPrinterService : DaisyFiscalPrinterServices
    {
        public DaisyPerfectSAPrinterService(EncodingEnum encoding, ICommunicator communicator, Func<string, string[], bool> userInterventionRequired, Action<string, string[]> warningVisualizer, IMandatoryPropertyPrinterService mandatoryProperty)
            : base(new DaisyPerfectSAPrinterCommandsGenerator(new BasePropertyCommandGenerator(encoding, mandatoryProperty.selectedSettings.SupportedCountriesEnum)), communicator, userInterventionRequired, warningVisualizer, mandatoryProperty)
        {
        }
    }
}
