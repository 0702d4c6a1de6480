/*
 * Opens the Options dialog from the bar's context menu and works its controls by name. It checks
 * that Apply, OK and Cancel reach the bar, the registry and the clocks as they should. Every test
 * starts from cleared settings, so the dialog first shows the five default GMT clocks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WorldClock.Tests
{
	public class OptionsTests
	{
		private static T Find<T>(Control form, String name) where T : Control
		{
			// Searches all nested controls and takes the first match; a missing name throws
			// instead of returning null.
			return (T)form.Controls.Find(name, true)[0];
		}

		// Options, as the bar's menu opens it
		private static ConfigForm OpenOptions(MainForm form)
		{
			form.ContextMenuStrip.Items["optionsToolStripMenuItem"].PerformClick();
			Application.DoEvents();
			// DoEvents lets the menu click open the dialog, which the bar owns, so the newest
			// owned form is the dialog.
			return (ConfigForm)form.OwnedForms.Last();
		}

		[Fact]
		public void ApplySetsSavesAndLaysOutTheBar()
		{
			Bar.ClearSettings();
			using (MainForm form = Bar.Start())
			{
				ConfigForm options = OpenOptions(form);

				// the current settings are shown, one tab a clock
				TabControl tabs = Find<TabControl>(options, "tabConfig");
				Assert.Equal(5, tabs.TabPages.Count);
				Assert.Equal("GMT", Find<TextBox>(options, "txtName1").Text);
				Assert.Equal(form.ClockTimeZones[0], Find<ComboBox>(options, "cmbTimeZone1").SelectedIndex);

				// The count box is zero-based: index 5 means six clocks, and a sixth tab appears
				// at once.
				Find<ComboBox>(options, "cmbNumClocks").SelectedIndex = 5;
				Assert.Equal("Clock 6", tabs.TabPages[5].Text);
				Find<TextBox>(options, "txtName1").Text = "Tokyo";
				Find<ComboBox>(options, "cmbTimeZone1").SelectedIndex = Bar.Zone("Asia/Tokyo");
				Find<PictureBox>(options, "picInnerColour1").BackColor = Color.Red;
				Find<ComboBox>(options, "cmbClocksSize").SelectedIndex = 1;
				// Apply copies the dialog into the form, writes the registry and lays the clocks
				// out again, but leaves the dialog open.
				Find<Button>(options, "butApply").PerformClick();

				Assert.Equal(6, form.NumClocks);
				Assert.Equal("Tokyo", form.ClockNames[0]);
				Assert.Equal(Color.Red.ToArgb(), form.ClockInnerColours[0].ToArgb());
				// The registry holds every value as a string: counts and zone indexes as decimal
				// numbers, colours as their ARGB integer.
				Assert.Equal("6", Bar.Setting("NumClocks"));
				Assert.Equal("Tokyo", Bar.Setting("ClockName0"));
				Assert.Equal(Bar.Zone("Asia/Tokyo").ToString(), Bar.Setting("TimeZone0"));
				Assert.Equal(Color.Red.ToArgb().ToString(), Bar.Setting("InnerColour0"));

				AnalogClock.AnalogClock[] clocks = Bar.Clocks(form);
				Assert.Equal(6, clocks.Length);
				Assert.Equal("Tokyo", clocks[0].Caption);
				// Tokyo has no daylight saving time, so its offset is exactly 9; ClocksSize 1
				// makes each clock 248 wide.
				Assert.Equal(9, clocks[0].GMTOffset);
				Assert.Equal(248, clocks[0].Width);
				Assert.Equal(0, clocks[5].GMTOffset);	// a new clock shows GMT
				Assert.False(options.IsDisposed);

				// fewer clocks leave none of the others on the bar
				Find<ComboBox>(options, "cmbNumClocks").SelectedIndex = 1;
				Find<Button>(options, "butApply").PerformClick();
				// Index 1 means two clocks; the tabs and clocks beyond that are gone from their
				// controls, not just hidden.
				Assert.Equal(2, tabs.TabPages.Count);
				Assert.Equal(2, Bar.Clocks(form).Length);
				options.Close();
			}
		}

		[Fact]
		public void AddedTabsTakeZonesOnlyFromTheList()
		{
			Bar.ClearSettings();
			using (MainForm form = Bar.Start())
			{
				ConfigForm options = OpenOptions(form);
				Find<ComboBox>(options, "cmbNumClocks").SelectedIndex = 6;

				// an editable box loses its zone to typed keys, or to Return under Mono, and Apply then stores -1
				foreach (TabPage tab in Find<TabControl>(options, "tabConfig").TabPages)
				{
					// Each tab holds one group box with one combo box, and Single fails the test
					// on more or fewer; index 6 gives seven tabs, so added ones are checked too.
					ComboBox zones = tab.Controls.OfType<GroupBox>().Single().Controls.OfType<ComboBox>().Single();
					Assert.Equal(ComboBoxStyle.DropDownList, zones.DropDownStyle);
				}
				options.Close();
			}
		}

		[Fact]
		public void OkAppliesAndClosesCancelChangesNothing()
		{
			Bar.ClearSettings();
			using (MainForm form = Bar.Start())
			{
				ConfigForm options = OpenOptions(form);
				Find<TextBox>(options, "txtName1").Text = "Cancelled";
				// Cancel disposes the dialog and leaves the name at its default, both on the form
				// and in the registry.
				Find<Button>(options, "butCancel").PerformClick();
				Assert.True(options.IsDisposed);
				Assert.Equal("GMT", form.ClockNames[0]);
				Assert.Equal("GMT", Bar.Setting("ClockName0"));

				options = OpenOptions(form);
				Find<TextBox>(options, "txtName1").Text = "Berlin";
				// OK does what Apply does and then disposes the dialog.
				Find<Button>(options, "butOk").PerformClick();
				Assert.True(options.IsDisposed);
				Assert.Equal("Berlin", form.ClockNames[0]);
				Assert.Equal("Berlin", Bar.Setting("ClockName0"));
				Assert.Equal("Berlin", Bar.Clocks(form)[0].Caption);
			}
		}
	}
}
