/*
 * Starts the bar on cleared settings and checks the first-run layout of five GMT clocks and the
 * defaults it writes to the registry.
 */
using System;
using Xunit;

namespace WorldClock.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartLaysOutFiveGmtClocksAndWritesTheDefaults()
		{
			Bar.ClearSettings();
			using (MainForm form = Bar.Start())
			{
				AnalogClock.AnalogClock[] clocks = Bar.Clocks(form);
				Assert.Equal(5, clocks.Length);
				// The expected width works out to 620 + 24 + 24 = 668 pixels.
				Assert.Equal(124 * 5 + 4 * 6 + 24, form.Width);
				Assert.Equal("5", Bar.Setting("NumClocks"));
				Assert.Equal("GMT", Bar.Setting("ClockName4"));

				// the default zone is a GMT+00:00 one, and the clocks show GMT
				TimeZoneInformation[] zones = TimeZoneInformation.EnumZones();
				Array.Sort(zones, new TimeZoneComparer());
				// TimeZone0 holds an index into the zone list sorted by TimeZoneComparer, the same
				// order the forms use.
				Assert.StartsWith("(GMT+00:00)", zones[Convert.ToInt32(Bar.Setting("TimeZone0"))].DisplayName);
				foreach (AnalogClock.AnalogClock clock in clocks)
				{
					Assert.Equal("GMT", clock.Caption);
					Assert.Equal(0, clock.GMTOffset);
				}
			}
		}
	}
}
