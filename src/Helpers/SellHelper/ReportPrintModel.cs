using PrinterService.Models.SystemPrinters;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrinterService.Helpers.SellHelper
{
    /// <summary>
    /// Report figures serialized as XML attributes on a root element named "attribute"; the
    /// attribute names are kept as written, because changing them changes the XML format.
    /// </summary>
    [XmlRoot(ElementName = "attribute")]
    public class ReportPrintModel
    {
        /// <summary>
        /// Count of sales
        /// </summary>
        [XmlAttribute(AttributeName = "SalesQuantity")]
        public int SalesQuantity { get; set; }

        /// <summary>
        /// This field Cont of period Money in cash register (DebitCount).
        /// </summary>
        [XmlAttribute(AttributeName = "PaidInCount")]
        public decimal PaidInCount { get; set; }

        /// <summary>
        /// This field Amouth of period Money in cash register (DebitCount).
        /// </summary>
        [XmlAttribute(AttributeName = "PaidInAmout")]
        public decimal PaidInAmout { get; set; }

        /// <summary>
        /// This field Count of period Money out of cash register (CreditCount).
        /// </summary>
        [XmlAttribute(AttributeName = "PaidOutCount")]
        public decimal PaidOutCount { get; set; }
        /// <summary>
        /// This field Amount  of period Money out of cash register (CreditCount).
        /// </summary>
        [XmlAttribute(AttributeName = "PaidOutAmount")]
        public decimal PaidOutAmount { get; set; }

        /// <summary>
        /// /// This field Count of Discounts.
        /// </summary>
        [XmlAttribute(AttributeName = "DicountCount")]
        public decimal DicountCount { get; set; }

        /// <summary>
        /// /// This field value of discounts.
        /// </summary>
        [XmlAttribute(AttributeName = "DiscountValue")]
        public decimal DiscountValue { get; set; }

        /// <summary>
        /// This field value of sales with cash.
        /// </summary>
        [XmlAttribute(AttributeName = "Cash")]
        public decimal Cash { get; set; }

        /// <summary>
        /// This field value of sales with card.
        /// </summary>
        [XmlAttribute(AttributeName = "Card")]
        public decimal Card { get; set; }

        /// <summary>
        /// The VAT entries are written as repeated child elements, since a list can't be an
        /// attribute.
        /// </summary>
        [XmlElement(ElementName = "VATModels")]
        public List<VATHelperModel> VATModels { get; set; }

        /// <summary>
        /// DateTime attributes are written by XmlSerializer in its own fixed round-trip format, not
        /// the culture format.
        /// </summary>
        [XmlAttribute(AttributeName = "SaleStartTime")]
        public DateTime SaleStartTime { get; set; }
        [XmlAttribute(AttributeName = "VerificationUrl")]
        public string VerificationUrl { get; set; }
        [XmlAttribute(AttributeName = "TotalAmount")]
        public decimal TotalAmount { get; set; }
        [XmlAttribute(AttributeName = "ReportName")]
        public string ReportName { get; set; }
    }
}
