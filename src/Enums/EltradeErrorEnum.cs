using Common.Helpers;

namespace PrinterService.Enums
{
    /// <summary>
    /// Error codes of status byte 3; no code has a message of its own, so any code shows the generic text with the code.
    /// </summary>
    [MixedFlag(error: 1)]
    public enum EltradeErrorEnum : long { }
}
