/*
 * Sealed BasePrinterException subclass taking a message and an optional QueryPrinterResult; its
 * internal constructors mean only code in this assembly can create it.
 */
namespace PrinterService.Models.Exceptions
{
    public sealed class UserInterventionRequiredException : BasePrinterException
    {
        internal UserInterventionRequiredException(QueryPrinterResult result, string message) : base(result, message) { }
        internal UserInterventionRequiredException(string message) : base(message) { }
    }
}
