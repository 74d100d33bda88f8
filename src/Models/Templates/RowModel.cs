/*
 * XML Row element: a Contents list of non-null Content items, plus an Order element read into
 * PrintOrderEnum.
 */
using PrinterService.Enums;
using System.Xml.Serialization;

namespace PrinterService.Models.Templates
{
    [XmlType(TypeName = "Row", Namespace = "")]
    public class RowModel
    {
        [XmlArrayItem("Content", IsNullable = false)]
        public ContentModel[] Contents { get; set; }

        [XmlElement(typeof(PrintOrderEnum), ElementName = "Order")]
        public PrintOrderEnum Order { get; set; }
    }
}
