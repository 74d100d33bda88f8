/*
 * Root XML shape of a print template: the Doc element gives the document kind, and Headers, Bodies
 * and Footers each wrap Row items. Only Bodies marks its rows nullable, so a nil Row there becomes
 * a null entry in the list.
 */
using System.Xml.Serialization;
using PrinterService.Enums;
using System.Collections.Generic;

namespace PrinterService.Models.Templates
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Template
    {
        [XmlElement("Doc")]
        public SupportedDocumentsEnum DocType { get; set; }

        [System.Xml.Serialization.XmlArrayItemAttribute("Row", IsNullable = false)]
        public List<RowModel> Headers { get; set; }

        [System.Xml.Serialization.XmlArrayItemAttribute("Row", IsNullable = true)]
        public List<RowModel> Bodies { get; set; }

        [System.Xml.Serialization.XmlArrayItemAttribute("Row", IsNullable = false)]
        public List<RowModel> Footers { get; set; }
    }
}
