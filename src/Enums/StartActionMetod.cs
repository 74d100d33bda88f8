/*
 * Bit-flag action set serialized to XML as CallMethodsNameEnum; none is 0, the default with no
 * bits set.
 */
namespace PrinterService.Enums
{
	using System;
	using System.Xml.Serialization;

	[Flags]
	[XmlType(TypeName = "CallMethodsNameEnum", Namespace = "")]
	public enum StartActionMetod
	{
		none,
		PrintSaleItems = 0x01,
		PaymentsGroup = 0x02,
		PrintQR = 0x03
	}
}
