/*
 * Abstract status base that hands the raw response bytes to BaseStatusObject, using the same enum
 * for both type arguments.
 */
using PrinterService.Enums;

namespace PrinterService.Models.StatusObject
{
    abstract class DatecsJSONStatusObject : BaseStatusObject<Datecs700MXJSONStatusEnum, Datecs700MXJSONStatusEnum>
    {

        public DatecsJSONStatusObject(byte[] response) : base(response)
        {
        }
    }
}
