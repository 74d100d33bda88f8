/*
 * Document kinds serialized to XML as DocType by member name; numbers follow declaration order
 * from Default as 0, so inserting a member shifts every later value.
 */
namespace PrinterService.Enums
{
	using System.Xml.Serialization;

	[XmlType(TypeName = "DocType", Namespace = "")]
	public enum SupportedDocumentsEnum
	{
		Default,
		FiscalReceipt,
		CopyFiscalReceipt,
		NonFiscalReceipt,
		NonFiscalPayReceipt,
		FiscalInvoicePayRecipt,
		FiscalInvoiceTemplate,
		NonFiscalInvoiceTemplate,
		CopyFiscalInvoiceTemplate,
		FiscalInvoiceDeviceCounter,
		FiscalInvoiceExternalCounter,
		ProformaInvoice,
		Refund,
		NonFiscalRefund,
		Credit,
		StockReceipt,
		NonFiscalStockReceipt,
		Report,
		NonFiscaReport,
		BoricaTransaction,
		BoricaReport,
		Generic,
		Mandatory
	}
}
