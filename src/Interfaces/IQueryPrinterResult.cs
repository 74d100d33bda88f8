/*
 * Exposes three read-only byte arrays: a command, a response and response data.
 */
namespace PrinterService.Interfaces
{
    public interface IQueryPrinterResult
    {
        byte[] Command { get; }
        byte[] Response { get; }
        byte[] ResponseData { get; }
    }
}
