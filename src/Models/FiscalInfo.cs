/*
 * Holds a device's identifying numbers; only this assembly can create or fill it.
 */
using PrinterService.Interfaces;

namespace PrinterService.Models
{
	public class FiscalInfo : IFiscalInfo
	{
		internal FiscalInfo() { }
		public string FiscalMemoryNumber { get; internal set; }
		public string DeviceNumber { get; internal set; }
	}
}
