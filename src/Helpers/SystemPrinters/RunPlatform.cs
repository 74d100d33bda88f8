/*
 * Names four run platforms as ints: Windows 0, Linux 1, Android 2, OSX 3.
 */
using PrinterService.Enums.SytemPrinters;
using PrinterService.Interfaces;

namespace PrinterService.Helpers.SystemPrinters
{
    public enum RunPlatform : int
    {
        Windows,
        Linux,
        Android,
        OSX,
    }
}
