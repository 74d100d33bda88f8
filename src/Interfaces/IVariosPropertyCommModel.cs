/*
 * Adds a settable port-name string to the user number and password.
 */
namespace PrinterService.Interfaces
{
    public interface IVariosPropertyCommModel : IUserIdentification
    {
        string CommPortName { get; set; }
    }
}
