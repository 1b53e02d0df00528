using System;

namespace CYREVIA.Mercury.Utility
{
	/// <summary>
	/// Date and time in the compact "Julian" forms the devices, the VTrans messages and the
	/// POS receipt schedules store in 16 bits: a date as YYDDD (two-digit year times 1000 plus
	/// the day of the year, years 2000-2065), a time as the minutes since midnight.
	/// </summary>
	public static class Julian
	{
		/// <summary>
		/// Date as YYDDD, e.g. 14/12/2026 gives 26348.
		/// </summary>
		public static int ToJulianV2(DateTime pDate)
		{
			return (pDate.Year % 100) * 1000 + pDate.DayOfYear;
		}

		/// <summary>
		/// Date of a YYDDD value.
		/// </summary>
		public static DateTime ToDate(int pJulian)
		{
			return new DateTime(2000 + pJulian / 1000, 1, 1).AddDays(pJulian % 1000 - 1);
		}

		/// <summary>
		/// Time of day as minutes since midnight, e.g. 14:30 gives 870.
		/// </summary>
		public static int TimeToJulian(DateTime pTime)
		{
			return pTime.Hour * 60 + pTime.Minute;
		}

		/// <summary>
		/// Time of a minutes-since-midnight value, on the date 01/01/1900.
		/// </summary>
		public static DateTime JulianToTime(int pJulian)
		{
			return new DateTime(1900, 1, 1).AddMinutes(pJulian);
		}
	}
}
