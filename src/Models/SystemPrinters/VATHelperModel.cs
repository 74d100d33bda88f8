/*
 * XML shape of one VAT entry: a name, a percent and three amounts, all written as attributes of a
 * VATHelperModel element, with the decimals in XmlSerializer's culture-invariant form.
 */
using System.Xml.Serialization;

namespace PrinterService.Models.SystemPrinters
{
    [XmlRoot(ElementName = "VATHelperModel")]
    public class VATHelperModel
    {
        [XmlAttribute(AttributeName = "VATname")]
        public string VATname { get; set; }

        [XmlAttribute(AttributeName = "Percent")]
        public decimal Percent { get; set; }

        [XmlAttribute(AttributeName = "VATBase")]
        public decimal VATBase { get; set; }

        [XmlAttribute(AttributeName = "PriceWithoutVAT")]
        public decimal PriceWithoutVAT { get; set; }

        [XmlAttribute(AttributeName = "OnlyVat")]
        public decimal OnlyVat { get; set; }

    }
}
