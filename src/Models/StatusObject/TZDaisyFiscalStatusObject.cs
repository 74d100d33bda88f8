/*
 * Abstract status base that binds BaseStatusObject to the state and error enums and hands the raw
 * response bytes through.
 */
using PrinterService.Enums;
using PrinterService.Interfaces;

namespace PrinterService.Models.StatusObject
{
    public abstract class TZDaisyFiscalStatusObject : BaseStatusObject<DaisyStateEnum, DaisyErrorEnum>
    {
        public TZDaisyFiscalStatusObject(byte[] response) : base(response)
        {
        }
    }
}
