/*
 * Calendar helpers on DateTime: a day-of-week number relative to the culture, and a two-digit
 * year.
 */
using System;
using System.Globalization;
using System.Threading;

namespace PrinterService.Helpers
{
    static class DateTimeExtention
    {
        /// <summary>
        /// Returns 1 to 7, counting from the culture's first day, and adding 7 before the modulo
        /// keeps it non-negative. For example, Sunday (0) with Monday first (1) gives -1+7=6,
        /// 6%7=6, and 6+1=7.
        /// </summary>
        public static int CurrentWeekDay(this DateTime date, CultureInfo culture = null)
        {
            if (culture == null)
            {
                culture = Thread.CurrentThread.CurrentCulture;
            }
            int x = (int)date.DayOfWeek - (int)culture.DateTimeFormat.FirstDayOfWeek;
            x += 7;
            x %= 7;
            x++;
            return x;
        }

        /// <summary>
        /// For example, 2024 gives 24 and 2000 gives 0.
        /// </summary>
        public static int CurrentCenturyYear(this DateTime date)
        {
            return date.Year % 100;
        }

    }

}
