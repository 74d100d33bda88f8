/*
 * Sealed BasePrinterException subclass, built from a message alone or from a message plus the
 * QueryPrinterResult it belongs to.
 */
namespace PrinterService.Models.Exceptions
{
    public sealed class CommandCanNotBeExcutedException : BasePrinterException
    {
        public CommandCanNotBeExcutedException(QueryPrinterResult result, string message) : base(result, message) { }
        public CommandCanNotBeExcutedException(string message) : base(message) { }
    }
}
