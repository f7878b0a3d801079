/*
 * Enumerates seventeen date and time format choices, from Custom through YearMonth, numbered 0 to
 * 16 by default.
 */
namespace ZalveFen.MiscControls
{
	public enum DateTimeFormats
	{
		Custom,
		DayMonth,
		DefaultDateTime,
		DefaultDateTimeLong,
		FullDateTime,
		FullDateTimeLong,
		HourMinuteSecond,
		LongDate,
		LongTime,
		MonthDay,
		RFC1123Date,
		ShortDate,
		ShortTime,
		SortableDate,
		UniversalLocalTime,
		UniversalGMT,
		YearMonth
	}
}
