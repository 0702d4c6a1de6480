using System;
using System.Collections.ObjectModel;

namespace WorldClock
{
	public class TimeZoneInformation
	{
		private TimeZoneInfo timeZone;
		private int index;

		private TimeZoneInformation(TimeZoneInfo timeZone, int index)
		{
			this.timeZone = timeZone;
			this.index = index;
		}

		/* One entry for each zone the framework knows */
		public static TimeZoneInformation[] EnumZones()
		{
			ReadOnlyCollection<TimeZoneInfo> systemZones = TimeZoneInfo.GetSystemTimeZones();
			TimeZoneInformation[] zones = new TimeZoneInformation[systemZones.Count];

			for (int i = 0; i < zones.Length; i++)
			{
				zones[i] = new TimeZoneInformation(systemZones[i], i);
			}
			return zones;
		}

		public String DisplayName
		{
			get
			{
				TimeSpan offset = timeZone.BaseUtcOffset;
				return "(GMT" + (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString(@"hh\:mm") + ") " + timeZone.Id;
			}
		}

		public int Index
		{
			get { return index; }
		}

		/* Minutes east of GMT without daylight saving time */
		public int StandardBias
		{
			get { return (int)timeZone.BaseUtcOffset.TotalMinutes; }
		}

		/* Minutes east of GMT while daylight saving time is in force */
		public int DaylightBias
		{
			get
			{
				foreach (TimeZoneInfo.AdjustmentRule rule in timeZone.GetAdjustmentRules())
				{
					// the rule in force today, or the next one that moves the clocks
					if (rule.DateEnd >= DateTime.Today && rule.DaylightDelta != TimeSpan.Zero)
					{
						return StandardBias + (int)rule.DaylightDelta.TotalMinutes;
					}
				}
				return StandardBias;
			}
		}

		/* Reads time as this zone's local time; a skipped hour takes the standard offset */
		public DateTime ToUniversalTime(DateTime time)
		{
			time = DateTime.SpecifyKind(time, DateTimeKind.Unspecified);
			return DateTime.SpecifyKind(time - timeZone.GetUtcOffset(time), DateTimeKind.Utc);
		}

		public override String ToString()
		{
			return DisplayName;
		}
	}
}
