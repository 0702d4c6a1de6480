using System;
using Xunit;

namespace WorldClock.Tests
{
	public class TimeZoneTests
	{
		[Fact]
		public void ClocksTakeTheirZonesOffsetWithDaylightSavingTime()
		{
			Bar.ClearSettings();
			using (MainForm form = Bar.Start())
			{
				// one of Sydney and Berlin is always in daylight saving time; Kolkata is half an hour off
				String[] ids = { "Australia/Sydney", "Europe/Berlin", "Asia/Kolkata" };
				for (int i = 0; i < ids.Length; i++)
				{
					form.ClockTimeZones[i] = Bar.Zone(ids[i]);
				}
				form.ApplyConfigToClocks();

				AnalogClock.AnalogClock[] clocks = Bar.Clocks(form);
				for (int i = 0; i < ids.Length; i++)
				{
					// the zone's offset at the wall time that the bar reads as the zone's (this machine's)
					TimeZoneInfo zone = TimeZoneInfo.FindSystemTimeZoneById(ids[i]);
					// the offsets are compared exactly as doubles, so half hours must match
					Assert.Equal(zone.GetUtcOffset(DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified)).TotalHours, clocks[i].GMTOffset);
				}
				// with no daylight saving time in Kolkata this value is fixed
				Assert.Equal(5.5, clocks[2].GMTOffset);
			}
		}

		[Fact]
		public void ZonesSortByStandardOffsetThenName()
		{
			TimeZoneInformation[] zones = TimeZoneInformation.EnumZones();
			Array.Sort(zones, new TimeZoneComparer());

			// every system zone appears in the list
			Assert.Equal(TimeZoneInfo.GetSystemTimeZones().Count, zones.Length);
			for (int i = 1; i < zones.Length; i++)
			{
				// strictly ordered, so no two zones share both standard bias and display name
				Assert.True(zones[i - 1].StandardBias < zones[i].StandardBias
					|| (zones[i - 1].StandardBias == zones[i].StandardBias && String.CompareOrdinal(zones[i - 1].DisplayName, zones[i].DisplayName) < 0),
					zones[i - 1] + " before " + zones[i]);
			}
		}
	}
}
