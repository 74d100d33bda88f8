/*
 * Two-value order, serialized to XML by member name under the type name Order.
 */
namespace PrinterService.Enums
{
	using System.Xml.Serialization;

	[XmlType(TypeName = "Order", Namespace = "")]
	public enum PrintOrderEnum
	{
		PreFix,
		PostFix
	}
}
