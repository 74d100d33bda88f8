/*
 * XML Text element: fixed content to print, with its alignment written before it.
 */
using PrinterService.Enums;
using System.Xml.Serialization;

namespace PrinterService.Models.Templates
{
    [XmlType(TypeName = "Text", Namespace = "")]
    public class TextModel
    {
        [XmlElement(typeof(AlignmentEnum), ElementName = "Alignment", Order = 0)]
        public AlignmentEnum Alignment { get; set; }

        [XmlElement(typeof(string), ElementName = "Content", Order = 1)]
        public string Content { get; set; }
    }
}
