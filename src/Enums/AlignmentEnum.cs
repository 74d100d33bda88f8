/*
 * Combinable alignment bit flags, serialized to XML as type Alignment with an empty namespace;
 * none is bit 0x80, so a zero value matches no member.
 */
using System;
using System.Xml.Serialization;

namespace PrinterService.Enums
{
    [XmlType(TypeName = "Alignment", Namespace = "")]
    [Flags]
    public enum AlignmentEnum
    {
        Left = 0x1,
        Center = 0x2,
        Right = 0x4,
        Iteration = 0x8,
        JoinRight = 0x10,
        Stretch = 0x20,
        SpaceBetween = 0x40,
        none = 0x80
    }
}
