/*
 * Carries the values for opening a receipt: a user code and password, an operation number and a
 * receipt type.
 */
namespace PrinterService.Models.GenericCommand
{
    public class OpenReceiptModel
    {
        public string UserCode { get; set; }
        public string UserPassword { get; set; }
        public ulong OperationNumber { get; set; }
        public int ReceiptType { get; set; }
    }
}
