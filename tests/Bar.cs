using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WorldClock.Tests
{
	// Starts the bar as Main does, on settings of the tests' own
	static class Bar
	{
		public const String SettingsKey = @"SOFTWARE\Jane Doe\World Clock";
		public const String RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

		public static void ClearSettings()
		{
			// false: a missing key is no error
			Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Jane Doe", false);
			Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Microsoft", false);
		}

		public static String Setting(String name)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
			{
				// the settings key must exist, so call this only after the bar has saved
				return (String)key.GetValue(name);
			}
		}

		public static MainForm Start()
		{
			MainForm form = new MainForm();
			form.Show();
			// lets the form's load and first layout run before the test looks at it
			Application.DoEvents();
			return form;
		}

		public static AnalogClock.AnalogClock[] Clocks(Form form)
		{
			return form.Controls.OfType<AnalogClock.AnalogClock>().ToArray();
		}

		// The index of a zone in the sorted list that both forms use
		public static int Zone(String id)
		{
			TimeZoneInformation[] zones = TimeZoneInformation.EnumZones();
			Array.Sort(zones, new TimeZoneComparer());
			// -1 when no display name ends with ") " and the id
			return Array.FindIndex(zones, zone => zone.DisplayName.EndsWith(") " + id));
		}

		// Runs the bar until condition holds or the time is up, and tells which
		public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			// checked once more after the loop so the result reflects the last state, even on
			// timeout
			return condition();
		}
	}
}
