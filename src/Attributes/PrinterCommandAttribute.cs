/*
 * Marks a command-generator class with the printer model it serves and the way that model is
 * attached. Because AllowMultiple is set, one class can carry the attribute once for each model it
 * covers. The model enum lists generic Star and Zonerich layouts and several fiscal models, and
 * the attach method is USB, with or without MCR.
 */
using System;

namespace PrinterService.Attributes
{
    /// <summary>
    /// Names a printer model (and the way it is attached) that a command generator serves.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class PrinterCommandAttribute : Attribute
    {
        public PrinterModelEnum Model { get; }
        public PrintCommandMethodsEnum Method { get; }

        /// <summary>
        /// When no method is given, the attribute records Usb, which is the enum's first member
        /// (0).
        /// </summary>
        public PrinterCommandAttribute(PrinterModelEnum model, PrintCommandMethodsEnum method = default)
        {
            Model = model;
            Method = method;
        }
    }

    public enum PrinterModelEnum
    {
        Star_Generic_40, Star_Generic_40B, Star_Generic_40C, Star_Generic_40L, Star_Generic_40M,
        Star_Generic_48, Star_Generic_48B, Star_Generic_48C, Star_Generic_48L, Star_Generic_48M,
        Zonerich_Generic_40, Zonerich_Generic_40B, Zonerich_Generic_40C, Zonerich_Generic_40L, Zonerich_Generic_40M,
        Zonerich_Generic_48, Zonerich_Generic_48B, Zonerich_Generic_48C, Zonerich_Generic_48L, Zonerich_Generic_48M,
        Fp01KLv2, Fp03KLv2, Fp07KLv2, Fp15KLv2, MKLv2, ZMKLv2, ZSklv2, Zklv2
    }

    public enum PrintCommandMethodsEnum { Usb, UsbWithMCR }
}
