/*
 * XML Content element with one child, picked by element name: Property gives a PropertyModel in
 * Item and Text gives a TextModel.
 */
using System.Xml.Serialization;

namespace PrinterService.Models.Templates
{
    [XmlType(TypeName = "Content", Namespace = "")]
    public class ContentModel
    {
        [XmlElement(typeof(PropertyModel), ElementName = "Property", Order = 0)]
        [XmlElement(typeof(TextModel), ElementName = "Text", Order = 0)]
        public object Item { get; set; }
    }
}
