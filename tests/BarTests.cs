/*
 * Drives the running bar through the shared Bar helpers to check auto-hide, the settings kept
 * under the current user's registry key, auto-start through the Run key, and the choice of screen.
 * Each test first clears the registry so that it starts as a first run. Settings reach a new form
 * only through SaveConfigToRegistry, or a menu action that saves, followed by a fresh Bar.Start.
 * Properties set directly on the form take effect on the clocks and on the bar's position only
 * after ApplyConfigToClocks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace WorldClock.Tests
{
	public class BarTests
	{
		[Fact]
		public void AutoHideSlidesTheBarInAtTheEdgeAndAwayOtherwise()
		{
			Bar.ClearSettings();
			using (MainForm form = Bar.Start())
			{
				Rectangle screen = Screen.AllScreens[0].Bounds;
				// With the cursor away from every edge the auto-hiding bar disappears; touching
				// the top edge brings it back at Top 0 with its clocks enabled.
				Cursor.Position = new Point(screen.Width / 2, screen.Height / 2);
				Assert.True(Bar.WaitFor(() => !form.Visible));
				Cursor.Position = new Point(screen.Width / 2, 0);
				Assert.True(Bar.WaitFor(() => form.Visible && form.Top == 0));
				Assert.True(Bar.Clocks(form).All(clock => clock.Enabled));
				Cursor.Position = new Point(screen.Width / 2, screen.Height / 2);
				Assert.True(Bar.WaitFor(() => !form.Visible));
				// The clocks are disabled whenever the bar is hidden.
				Assert.True(Bar.Clocks(form).All(clock => !clock.Enabled));

				// at the bottom
				form.Position = 1;
				// Position 1 places the bar at the bottom, so the cursor must reach the last row
				// of the screen to call it.
				form.ApplyConfigToClocks();
				Cursor.Position = new Point(screen.Width / 2, screen.Height - 1);
				Assert.True(Bar.WaitFor(() => form.Visible && form.Bottom == screen.Height));

				// with auto-hide off the bar stays
				form.AutoHide = false;
				form.ApplyConfigToClocks();
				Cursor.Position = new Point(screen.Width / 2, screen.Height / 2);
				// WaitFor returning false means the bar stayed visible for the whole 1.5 seconds.
				Assert.False(Bar.WaitFor(() => !form.Visible, 1500));
				Assert.Equal(screen.Height, form.Bottom);
			}
		}

		[Fact]
		public void SettingsAreReadBackAfterARestart()
		{
			Bar.ClearSettings();
			// The first form only writes settings; a second form started after it is disposed must
			// read each value back from the registry.
			using (MainForm form = Bar.Start())
			{
				form.NumClocks = 2;
				form.ClockNames[0] = "Tokyo";
				form.ClockNames[1] = "Kolkata";
				form.ClockTimeZones[0] = Bar.Zone("Asia/Tokyo");
				form.ClockTimeZones[1] = Bar.Zone("Asia/Kolkata");
				form.ClockInnerColours[1] = Color.Red;
				form.ClockOuterColours[1] = Color.Green;
				form.ClockHandsColours[1] = Color.Blue;
				form.ClocksStyle = AnalogClock.AnalogClock.ClockStyles.Square;
				form.HandsStyle = AnalogClock.AnalogClock.HandStyles.Rounded;
				form.ClocksSize = 1;
				form.Position = 1;
				form.Align = 2;
				form.AutoHide = false;
				form.SaveConfigToRegistry();
			}

			using (MainForm form = Bar.Start())
			{
				Assert.Equal(new[] { "Tokyo", "Kolkata" }, form.ClockNames);
				Assert.Equal(new[] { Bar.Zone("Asia/Tokyo"), Bar.Zone("Asia/Kolkata") }, form.ClockTimeZones);
				Assert.Equal(Color.Red.ToArgb(), form.ClockInnerColours[1].ToArgb());
				Assert.Equal(Color.Green.ToArgb(), form.ClockOuterColours[1].ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), form.ClockHandsColours[1].ToArgb());
				Assert.Equal(AnalogClock.AnalogClock.ClockStyles.Square, form.ClocksStyle);
				Assert.Equal(AnalogClock.AnalogClock.HandStyles.Rounded, form.HandsStyle);
				Assert.Equal(1, form.ClocksSize);
				Assert.Equal(1, form.Position);
				Assert.Equal(2, form.Align);
				Assert.False(form.AutoHide);

				// the bar is laid out so: two large clocks at the bottom right, shown
				AnalogClock.AnalogClock[] clocks = Bar.Clocks(form);
				Assert.Equal(2, clocks.Length);
				Assert.Equal("Kolkata", clocks[1].Caption);
				Assert.Equal(5.5, clocks[1].GMTOffset);
				// ClocksSize 1 gives clocks 248 pixels wide, and Kolkata's 5.5 hour offset has no
				// daylight saving part.
				Assert.Equal(248, clocks[1].Width);
				Rectangle screen = Screen.AllScreens[0].Bounds;
				Assert.True(form.Visible);
				// Align 2 with Position 1 puts the bar's right and bottom edges on those of the
				// first screen.
				Assert.Equal(screen.Width, form.Right);
				Assert.Equal(screen.Height, form.Bottom);
			}
		}

		[Fact]
		public void AutoStartWritesAndDeletesTheRunValueWhereTheRunKeyExists()
		{
			Bar.ClearSettings();
			using (MainForm form = Bar.Start())
			{
				// no Run key: nothing is written, and auto-start reads as off
				form.AutoStart = true;
				form.SaveConfigToRegistry();
				Assert.Null(Registry.CurrentUser.OpenSubKey(Bar.RunKey));
			}
			using (MainForm form = Bar.Start())
			{
				Assert.False(form.AutoStart);
				// Once the Run key exists, saving with auto-start on writes the value that the
				// next form reads as on.
				Registry.CurrentUser.CreateSubKey(Bar.RunKey).Close();
				form.AutoStart = true;
				form.SaveConfigToRegistry();
			}
			using (MainForm form = Bar.Start())
			{
				Assert.True(form.AutoStart);
				// The value is named WorldClock and holds the program's path in double quotes;
				// turning auto-start off deletes the value but keeps the key.
				Assert.Equal("\"" + Application.ExecutablePath + "\"", Registry.CurrentUser.OpenSubKey(Bar.RunKey).GetValue("WorldClock"));
				form.AutoStart = false;
				form.SaveConfigToRegistry();
				Assert.Null(Registry.CurrentUser.OpenSubKey(Bar.RunKey).GetValue("WorldClock"));
			}
			using (MainForm form = Bar.Start())
			{
				Assert.False(form.AutoStart);
			}
		}

		[Fact]
		public void ShowOnScreenListsTheScreensAndMovesTheBarToTheChosenOne()
		{
			Bar.ClearSettings();
			using (MainForm form = Bar.Start())
			{
				ToolStripMenuItem showOnScreen = (ToolStripMenuItem)form.ContextMenuStrip.Items["showOnScreenToolStripMenuItem"];
				ToolStripItem[] items = showOnScreen.DropDownItems.Cast<ToolStripItem>().ToArray();
				// The menu may hold more items than there are screens; only the first one per
				// connected screen is available.
				int screens = Screen.AllScreens.Length;
				for (int i = 0; i < items.Length; i++)
				{
					Assert.Equal(i < screens, items[i].Available);
				}

				// Choosing the last screen saves ScreenIndex at once, with no call to
				// SaveConfigToRegistry, and checks only that item.
				items[screens - 1].PerformClick();
				Assert.Equal(screens - 1, form.ScreenIndex);
				Assert.Equal((screens - 1).ToString(), Bar.Setting("ScreenIndex"));
				for (int i = 0; i < items.Length; i++)
				{
					Assert.Equal(i == screens - 1, ((ToolStripMenuItem)items[i]).Checked);
				}
				// the bar stands within the bounds that the chosen screen reports
				Rectangle chosen = Screen.AllScreens[screens - 1].Bounds;
				Assert.True(chosen.Left <= form.Left && form.Right <= chosen.Right, form.Bounds + " not on screen " + chosen);
			}

			// a saved screen that is no longer there: the bar starts on the first
			Registry.CurrentUser.OpenSubKey(Bar.SettingsKey, true).SetValue("ScreenIndex", Screen.AllScreens.Length.ToString());
			// The saved index equals the screen count, one past the last valid index, so the bar
			// falls back to screen 0.
			using (MainForm form = Bar.Start())
			{
				Assert.Equal(0, form.ScreenIndex);
			}
		}
	}
}
