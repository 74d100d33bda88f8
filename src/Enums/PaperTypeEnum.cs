/*
 * Labels come from System.ComponentModel's Description, and counts rise with width, from 26 for 30
 * mm to 76 for 80 mm.
 */
using Common.Helpers;
using System.ComponentModel;

namespace PrinterService.Enums
{
    /// <summary>
    /// Сhars count for every type of paper
    /// </summary>
    public enum PaperTypeEnum
    {
        [Description("30 mm")]   _30_mm = 26,
		[Description("40 mm")]   _40_mm = 36,
        [Description("52 mm")]   _52_mm = 48,
        [Description("58 mm")]   _58_mm = 54,
        [Description("60 mm")]   _60_mm = 56,
        [Description("75 mm")]   _75_mm = 71,

		[Description("80 mm")]   _80_mm = 76,
		/// <summary>
		/// A4 shares 56 with _60_mm, so the number 56 alone cannot tell them apart when cast back
		/// or named.
		/// </summary>
		[Description("A4")]      A4 = 56,
	}
}
