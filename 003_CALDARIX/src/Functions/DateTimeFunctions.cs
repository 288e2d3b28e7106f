using System;
using CALDARIX.Models;

namespace CALDARIX.Functions
{
	/// <summary>
	/// Funktionen für Datum und Zeitspannen
	/// </summary>
	public static class DateTimeFunctions
	{
		/// <summary>
		/// Anzahl der Tage des Monats (Schaltjahre eingeschlossen)
		/// </summary>
		public static int getDaysOfMonth(int month, int year)
		{
			return DateTime.DaysInMonth(year, month);
		}

		/// <summary>
		/// Die Zeitspanne in ganzen Jahren, Monaten und Tagen vom früheren bis zum späteren Datum
		/// (die Reihenfolge der Argumente ist gleich). Beispiel: 31.01. bis 01.03. gibt 1 Monat, 1 Tag.
		/// </summary>
		public static TimeDuration getDuration(DateTime from, DateTime to)
		{
			if (from > to)
			{
				DateTime swap = from;
				from = to;
				to = swap;
			}
			int months = (to.Year - from.Year) * 12 + to.Month - from.Month;
			// A month counts only once its day is reached; the day is clamped to shorter months.
			if (to.Day < Math.Min(from.Day, DateTime.DaysInMonth(to.Year, to.Month)))
			{
				months--;
			}
			DateTime monthsLater = from.AddMonths(months);
			TimeDuration duration = new TimeDuration();
			duration.years = (uint)(months / 12);
			duration.months = (byte)(months % 12);
			duration.days = (byte)(to.Date - monthsLater.Date).Days;
			return duration;
		}

		/// <summary>
		/// Das Alter in ganzen Jahren von dem Datum bis heute
		/// </summary>
		public static int computeDurationInYears(DateTime from)
		{
			return (int)getDuration(from, DateTime.Today).years;
		}
	}
}
