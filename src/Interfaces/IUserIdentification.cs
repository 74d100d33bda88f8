/*
 * Exposes a user number and a password as read-only strings.
 */
namespace PrinterService.Interfaces
{
    public interface IUserIdentification
    {
        string UserNumber { get; }
        string UserPassword { get; }
    }
}
