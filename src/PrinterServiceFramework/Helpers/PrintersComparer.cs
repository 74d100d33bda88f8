/*
 * Orders default printer configurations by their Name using string CompareTo, and treats a null on
 * either side as equal.
 */
using System.Collections.Generic;
using PrinterService.Interfaces;

namespace PrinterServiceFramework.Helpers
{
	internal class PrintersComparer : IComparer<IDefaultPrinterConfiguration>
	{
		public int Compare(IDefaultPrinterConfiguration printerX, IDefaultPrinterConfiguration printerY)
		{
			if (printerX == null || printerY == null)
			{
				return 0;
			}

			return printerX.Name.CompareTo(printerY.Name);
		}
	}
}
