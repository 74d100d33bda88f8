/*
 * Declares an empty generator class whose only member is a parameterless constructor.
 */
using PrinterService.Enums;
using PrinterService.Models;

namespace PrinterService.BaseCommandsGenerators.KZ
{
    class ShtrihFRFWebKassaKZCommandsGenerator
    {
        public ShtrihFRFWebKassaKZCommandsGenerator()
        {

        }
    }
}
