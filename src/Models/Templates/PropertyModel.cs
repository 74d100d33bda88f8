/*
 * XML Property element that names a value to print, with its alignment, format and precision.
 * XmlSerializer writes the children in the order Alignment, PropertyName, Format, Precision,
 * IgnoreRowOnDefaultValue. The Name property is written as PropertyName, and when Precision or the
 * flag element is absent they stay 0 and false.
 */
using PrinterService.Enums;
using System.Xml.Serialization;

namespace PrinterService.Models.Templates
{
    [XmlType(TypeName = "Property", Namespace = "")]
    public class PropertyModel
    {
        [XmlElement(typeof(AlignmentEnum), ElementName = "Alignment", Order = 0)]
        public AlignmentEnum Alignment { get; set; }

        [XmlElement(typeof(string), ElementName = "PropertyName", Order = 1)]
        public string Name { get; set; }

        [XmlElement(typeof(string), ElementName = "Format", Order = 2)]
        public string Format { get; set; }

        [XmlElement(typeof(int), ElementName = "Precision", Order = 3)]
        public int Precision { get; set; }

        [XmlElement(typeof(bool), ElementName = "IgnoreRowOnDefaultValue", Order = 4)]
        public bool IgnoreRowOnDefaultValue { get; set; }
    }
}
