/*
 * Rounds decimals so that halves go away from zero.
 */
using System;

namespace PrinterService.Helpers
{
    public static class MathRoundExtention
    {
        /// <summary>
        /// Scales by 10^n, adds 0.5 with the value's sign, truncates through the int cast and
        /// scales back. For example, 2.345 to 2 digits gives 234.5+0.5=235, so 2.35, and -2.345
        /// gives -2.35.
        /// </summary>
        public static decimal RoundAwayFromZero(this decimal value, int numDigitsAfterDecimal)
        {
            int valueSign = Math.Sign(value);

            decimal tenthPower = (decimal)Math.Pow(10, numDigitsAfterDecimal);
            return (int)(value * tenthPower + 0.5M * valueSign) / tenthPower;
        }

    }
}
