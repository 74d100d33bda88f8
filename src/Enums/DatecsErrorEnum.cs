using Common.Helpers;

namespace PrinterService.Enums
{
    /// <summary>
    /// The Datecs status objects carry no separate error code, so no member is needed.
    /// </summary>
    [MixedFlag(1)]
    public enum DatecsErrorEnum : long { }
}
