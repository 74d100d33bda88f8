/*
 * An empty class: it declares no members and derives only from object, so it holds no state and
 * adds no printing behaviour.
 */
using Common.Enums;
using Common.Exceptions;
using Common.Helpers;
using Common.Interfaces;
using Common.Resources;
using PrinterService.BasePrinterServices;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Models;
using PrinterService.Models.Exceptions;
using PrinterService.Models.TZDaisy;
using PrinterService.PrinterCommandsGenerators.DaisyCommandsGenerators;

namespace PrinterService.PrintersServices.DaisyPrinterServices.GE
{
    class DaisyeXpert01GEPrinterService
    {
    }
}
