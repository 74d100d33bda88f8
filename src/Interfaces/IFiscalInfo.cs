/*
 * Exposes a fiscal device's device number and fiscal memory number as read-only strings.
 */
namespace PrinterService.Interfaces
{
    public interface IFiscalInfo
    {
        string DeviceNumber { get; }
        string FiscalMemoryNumber { get; } 
    }
}
