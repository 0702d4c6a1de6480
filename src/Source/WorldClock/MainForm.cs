/*
 * Shows a row of analog clocks, one per configured time zone, in a borderless topmost window that
 * waits just off the top or bottom edge of a chosen screen and slides into view. On load it makes
 * a screen menu item visible for each attached screen, then reads settings from the current user's
 * registry. Any setting that is missing or unreadable is replaced by its default, and that default
 * is written back. ApplyConfigToClocks then sizes the window, creates or disposes clock controls
 * to match the clock count, and parks the window off-screen. With auto-hide on, a timer polls the
 * mouse: reaching the edge slides the form in, and leaving the band slides it out. The public
 * properties, SaveConfigToRegistry and ApplyConfigToClocks let other code change, persist and
 * apply the settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

using Microsoft.Win32;

using AnalogClock;

namespace WorldClock
{
	public class MainForm : Form
	{
		private IContainer components;

		private System.Windows.Forms.Timer timerMousePosition;
		private ContextMenuStrip menuConfig;

        /// <summary>
        /// Clock controls owned by the form; entry i shows the settings stored at index i of the
        /// parallel arrays below, and ApplyConfigToClocks brings the count to numClocks.
        /// </summary>
        private List<AnalogClock.AnalogClock> analogClocks = new List<AnalogClock.AnalogClock>();

		/// <summary>
		/// Enumerated once and sorted in the constructor; clockTimeZones stores indices into this
		/// sorted array, so the saved indices depend on that sort order.
		/// </summary>
		private TimeZoneInformation[] timeZones = TimeZoneInformation.EnumZones();

		/// <summary>
		/// Parallel per-clock arrays that must each hold numClocks entries; they are reallocated
		/// together in the NumClocks setter and in LoadConfigFromRegistry.
		/// </summary>
		private String[] clockNames;
		private int[] clockTimeZones;
		private double[] clockGMTOffsets;
		private Color[] clockHandsColours;
		private Color[] clockInnerColours;
		private Color[] clockOuterColours;

		private AnalogClock.AnalogClock.ClockStyles clocksStyle;
        private AnalogClock.AnalogClock.HandStyles handsStyle = AnalogClock.AnalogClock.HandStyles.Sharp;
		/// <summary>
		/// Size step: each clock is 124 * (clocksSize + 1) pixels square, so 0 gives 124 and 1
		/// gives 248.
		/// </summary>
		private int clocksSize;

		/* default Clocks and Application config values */
		private int mouseOffset = 5;

		private int numClocks = 5;

		private bool autoHide = true;
		private bool autoStart = true;

		/// <summary>
		/// 0 parks the window above the screen's top edge; any other value parks it below the
		/// bottom edge.
		/// </summary>
		private int position;
		/// <summary>
		/// 0 is left, 1 is centred and 2 is right-aligned on the screen; any other value leaves
		/// Left unchanged.
		/// </summary>
		private int align = 1;
		/// <summary>
		/// Zero-based index into Screen.AllScreens; the screen menu items carry Tags "1" to "4",
		/// which map to 0 to 3.
		/// </summary>
		private int screenIndex;

		private ToolStripMenuItem optionsToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem exitToolStripMenuItem;
		private ToolStripMenuItem showOnScreenToolStripMenuItem;
		private ToolStripMenuItem screenOneToolStripMenuItem;
		private ToolStripMenuItem screenTwoToolStripMenuItem;
		private ToolStripMenuItem screenThreeToolStripMenuItem;
		private ToolStripMenuItem screenFourToolStripMenuItem;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem donationToolStripMenuItem;

		/// <summary>
		/// The sort runs here, before the Load event calls LoadConfigFromRegistry, so stored
		/// time-zone indices always resolve against the sorted order.
		/// </summary>
		public MainForm()
		{
			/* Force the new culture to use .NET formatting */
			Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;

			/* Required for Windows Form Designer support */
			InitializeComponent();

			/* Sort timezones list */
			Array.Sort(timeZones, new TimeZoneComparer());
		}

		public String[] ClockNames
		{
			get { return clockNames; }
			set { clockNames = value; }  
		}

		public int[] ClockTimeZones
		{
			get { return clockTimeZones; }
			set { clockTimeZones = value; }  
		}

		public Color[] ClockHandsColours
		{
			get { return clockHandsColours; }
			set { clockHandsColours = value; }  
		}

		public Color[] ClockInnerColours
		{
			get { return clockInnerColours; }
			set { clockInnerColours = value; }  
		}

		public Color[] ClockOuterColours
		{
			get { return clockOuterColours; }
			set { clockOuterColours = value; }  
		}

		public AnalogClock.AnalogClock.ClockStyles ClocksStyle
		{
			get { return clocksStyle; }
			set { clocksStyle = value; }
		}

        public AnalogClock.AnalogClock.HandStyles HandsStyle
		{
			get { return handsStyle; }
			set { handsStyle = value; }
		}

		public int ClocksSize
		{
			get { return clocksSize; }
			set { clocksSize = value; }
		}

		public int NumClocks
		{
			get { return numClocks; }
			set
			{
				numClocks = value;
                // Reallocating discards every existing name, zone and colour, so the caller must
                // fill all entries before saving or applying. An unfilled zone index of 0 picks
                // the first sorted zone.
                clockNames = new String[numClocks];
				clockTimeZones = new int[numClocks];
				clockGMTOffsets = new double[numClocks];
				clockHandsColours = new Color[numClocks];
				clockInnerColours = new Color[numClocks];
				clockOuterColours = new Color[numClocks];
            }
		}

		public bool AutoHide
		{
			get { return autoHide; }
			set { autoHide = value; }
		}

		public bool AutoStart
		{
			get { return autoStart; }
			set { autoStart = value; }
		}

		public int Position
		{
			get { return position; }
			set { position = value;}
		}

		public int Align
		{
			get { return align; }
			set { align = value; }
		}

		public int ScreenIndex
		{
			get { return screenIndex; }
			set { screenIndex = value; }
		}

		/// <summary>
		/// Each setting is read in its own try block. A missing value makes GetValue return null,
		/// so ToString throws, and a non-numeric value makes Convert throw; either way the catch
		/// uses the default and stores it.
		/// </summary>
		private void LoadConfigFromRegistry()
		{
			RegistryKey baseRegistryKey = Registry.CurrentUser;
			RegistryKey subKey = baseRegistryKey.OpenSubKey(@"SOFTWARE\Jane Doe\World Clock", true);

			if (subKey != null)
			{
				//Get screen to show on
				try
				{
                    screenIndex = Convert.ToInt32(subKey.GetValue("ScreenIndex").ToString());
				}
				catch
				{
					screenIndex = 0;
					subKey.SetValue("ScreenIndex", this.screenIndex.ToString());
				}
				//A saved screen that is no longer there gives way to the first
				if (screenIndex >= Screen.AllScreens.Length)
				{
					screenIndex = 0;
				}

				//Get NumClocks
				try
				{
					numClocks = Convert.ToInt32(subKey.GetValue("NumClocks").ToString());
				}
				catch
				{
					numClocks = 5;
					subKey.SetValue("NumClocks", this.numClocks.ToString());
				}

				// The arrays are sized from the count just loaded, before the per-clock loop fills
				// them.
				clockNames = new String[numClocks];
				clockTimeZones = new int[numClocks];
				clockGMTOffsets = new double[numClocks];
				clockHandsColours = new Color[numClocks];
				clockInnerColours = new Color[numClocks];
				clockOuterColours = new Color[numClocks];

				//Get AutoHide 
				try
				{
                    // Only the exact string "1" turns auto-hide on; any other stored string turns
                    // it off.
                    if (subKey.GetValue("AutoHide").ToString() == "1")
                    {
						autoHide = true;
					}
					else
					{
						autoHide = false;
					}
				}
				catch
				{
					autoHide = true;
                    subKey.SetValue("AutoHide", "1");
				}

				//Get AutoStart 
                RegistryKey subKeyRun;
				try
				{
					// Auto-start is read from the Windows Run key rather than from the
					// application's own key. A missing WorldClock value throws on ToString and
					// lands in the catch as false.
					subKeyRun = baseRegistryKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);	

					if (subKeyRun != null)
					{
						if (subKeyRun.GetValue("WorldClock").ToString() != "")
						{
							autoStart = true;
						}
						subKeyRun.Close();
					}
					else
					{
						autoStart = false;
                    }
				}
				catch
				{
					autoStart = false;
				}


                //Get WindowPosition position
				try
				{
					position = Convert.ToInt32(subKey.GetValue("Position").ToString());
				}
				catch
				{
					position = 0;
                    subKey.SetValue("Position", this.position.ToString());
				}

                //Get WindowPosition align
				try
				{
					align = Convert.ToInt32(subKey.GetValue("Align").ToString());
				}
				catch
				{
					align = 1;
                    subKey.SetValue("Align", this.align.ToString());
				}

				//Get ClocksStyle
				try
				{
					// Enums are stored as their integer value and cast back here.
					clocksStyle = (AnalogClock.AnalogClock.ClockStyles)(Convert.ToInt32(subKey.GetValue("ClocksStyle").ToString()));
				}
				catch
				{
					clocksStyle = AnalogClock.AnalogClock.ClockStyles.Standard;
					subKey.SetValue("ClocksStyle", Convert.ToInt32(clocksStyle).ToString());
				}

				//Get HandsStyle
				try
				{
					handsStyle = (AnalogClock.AnalogClock.HandStyles)(Convert.ToInt32(subKey.GetValue("HandsStyle").ToString()));
				}
				catch
				{
					handsStyle = AnalogClock.AnalogClock.HandStyles.Sharp;
					subKey.SetValue("HandsStyle", Convert.ToInt32(handsStyle).ToString());
				}

				//Get ClocksSize
				try
				{
					clocksSize = Convert.ToInt32(subKey.GetValue("ClocksSize").ToString());
				}
				catch
				{
					clocksSize = 0;
					subKey.SetValue("ClocksSize", clocksSize.ToString());
				}

				//Get Clocks configurations
				for (int i = 0; i < numClocks; i++)
				{
					try
					{
						// A missing clock name is treated as a missing clock. The catch writes
						// name "GMT", the index of the first sorted zone with a StandardBias of 0,
						// and default colours, so the reads after it find values.
						clockNames[i] = subKey.GetValue("ClockName"+i.ToString()).ToString();
					}
					catch
					{
						clockNames[i] =  "GMT";
						subKey.SetValue("ClockName"+i.ToString(), clockNames[i]);

						subKey.SetValue("TimeZone"+i.ToString(), Array.FindIndex(timeZones, zone => zone.StandardBias == 0).ToString());
						subKey.SetValue("OuterColour"+i.ToString(), Color.SteelBlue.ToArgb().ToString());
						subKey.SetValue("InnerColour"+i.ToString(), Color.SkyBlue.ToArgb().ToString());
						subKey.SetValue("HandsColour"+i.ToString(), Color.Black.ToArgb().ToString());
					}

					clockTimeZones[i] = Convert.ToInt32(subKey.GetValue("TimeZone"+i.ToString()).ToString());
					// Colours are stored as the signed integer from ToArgb and rebuilt with
					// FromArgb, so alpha survives the round trip.
					clockOuterColours[i] = Color.FromArgb(Convert.ToInt32(subKey.GetValue("OuterColour"+i.ToString()).ToString()));
					clockInnerColours[i] = Color.FromArgb(Convert.ToInt32(subKey.GetValue("InnerColour"+i.ToString()).ToString()));
					clockHandsColours[i] = Color.FromArgb(Convert.ToInt32(subKey.GetValue("HandsColour"+i.ToString()).ToString()));
				}
			}
            else
			{
				// Creates the empty key and runs again; on the second pass every read fails, so
				// every default gets written.
				baseRegistryKey.CreateSubKey(@"SOFTWARE\Jane Doe\World Clock");
				LoadConfigFromRegistry();
			}

			// Errors from closing the keys are ignored.
			try
            {
                subKey.Close();
                baseRegistryKey.Close();
            } catch {}
        }
       
		/// <summary>
		/// Writes with the same value names and string formats that LoadConfigFromRegistry reads.
		/// Each write has its own try, so one failure does not stop the rest, and nothing is
		/// written if the key does not exist.
		/// </summary>
		public void SaveConfigToRegistry()
		{
   			RegistryKey baseRegistryKey = Registry.CurrentUser;
			RegistryKey subKey = baseRegistryKey.OpenSubKey(@"SOFTWARE\Jane Doe\World Clock", true);

			if (subKey != null)
			{
				//Save NumClocks
				try
				{
					subKey.SetValue("NumClocks", numClocks.ToString());
				}
				catch {}

				//Get AutoHide 
				try
				{
					if (autoHide)
					{
						subKey.SetValue("AutoHide", "1");
					}
					else
					{
						subKey.SetValue("AutoHide", "0");
					}
				}
				catch {}

				//Get AutoStart 
				RegistryKey subKeyRun;
				try
				{
					subKeyRun = baseRegistryKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);	

					if (subKeyRun != null)
					{
						if (autoStart)
						{
							// The executable path is wrapped in quotes so that a path containing
							// spaces runs as one command. DeleteValue with false does not throw
							// when the value is absent.
							subKeyRun.SetValue("WorldClock", "\"" + Application.ExecutablePath + "\"");				
						}
						else
						{
							subKeyRun.DeleteValue("WorldClock", false);
						}
						subKeyRun.Close();
					}						
				}
				catch{}
									
				//Save WindowPosition position
				try
				{
					subKey.SetValue("Position", position.ToString());
				}
				catch{}

				//Save WindowPosition align
				try
				{
					subKey.SetValue("Align", align.ToString());
				}
				catch{}

				//Save WindowPosition screen
				try
				{
					subKey.SetValue("ScreenIndex", screenIndex.ToString());
				}
				catch{}

				//Save ClocksStyle
				try
				{
					subKey.SetValue("ClocksStyle", Convert.ToInt32(clocksStyle).ToString());
				}
				catch{}

				//Save HandsStyle
				try
				{
					subKey.SetValue("HandsStyle", Convert.ToInt32(handsStyle).ToString());
				}
				catch{}

				//Save ClocksSize
				try
				{
					subKey.SetValue("ClocksSize", clocksSize.ToString());
				}
				catch{}

				//Save Clocks configurations
				for (int i = 0; i < numClocks; i++)
				{
					// Only the first numClocks entries are written; entries stored for higher
					// indices by an earlier, larger count stay in the key.
					try
					{
						subKey.SetValue("ClockName"+i.ToString(), clockNames[i]);

						subKey.SetValue("TimeZone"+i.ToString(), clockTimeZones[i].ToString());
						subKey.SetValue("OuterColour"+i.ToString(), clockOuterColours[i].ToArgb().ToString());
						subKey.SetValue("InnerColour"+i.ToString(), clockInnerColours[i].ToArgb().ToString());
						subKey.SetValue("HandsColour"+i.ToString(), clockHandsColours[i].ToArgb().ToString());
					}
					catch{}
				}			
			}
			try
            {
                subKey.Close();
                baseRegistryKey.Close();
            } catch {}
        }

		public void ApplyConfigToClocks()
		{
			int actualClocks = analogClocks.Count;
			
			// There is a 12-pixel margin on each side and a 6-pixel gap between clocks. With 5
			// clocks at size 0, the width is 124*5 + 4*6 + 24 = 668 and the height is 124 + 26 =
			// 150.
			this.Width = 124 * (clocksSize + 1) * numClocks + (numClocks - 1) * 6 + 24;
			this.Height = 124 * (clocksSize + 1) + 20 + 6;

			// Only one of these two loops runs, because the other loop's bound is zero or
			// negative. Clocks are added, or removed from the end, until the list holds numClocks
			// entries.
			for (int i = 0; i < (numClocks - actualClocks); i++) 
			{
				AnalogClock.AnalogClock analogClockTemp = new AnalogClock.AnalogClock();
				SetBasicStyleToClock(ref analogClockTemp);
				analogClocks.Add(analogClockTemp);
			}

			for (int i = 0; i < (actualClocks - numClocks); i++) 
			{
				// The control is disposed before being removed from the list, which also takes it
				// off the form.
				analogClocks[(analogClocks.Count-1)].Dispose();
				analogClocks.Remove(analogClocks[(analogClocks.Count-1)]);
            }

			for (int i = 0; i < numClocks; i++)
			{	
				// The left position is the margin plus i steps of clock width plus gap. For
				// example, i = 2 at size 0 gives 12 + 248 + 12 = 272.
				analogClocks[i].Left = 12 + 124 * (clocksSize + 1) * i + 6 * i;
				// The bias is in minutes and is divided by 60 to give the hour offset, so 330
				// becomes 5.5. The daylight or standard bias is chosen by IsDaylightSaveTime.
				if (IsDaylightSaveTime(timeZones[clockTimeZones[i]]))
				{
					analogClocks[i].GMTOffset = (double)timeZones[clockTimeZones[i]].DaylightBias / 60;
				}
				else
				{
					analogClocks[i].GMTOffset = (double)timeZones[clockTimeZones[i]].StandardBias / 60;
				}
				analogClocks[i].Caption = clockNames[i];
				analogClocks[i].OuterColor = clockOuterColours[i];
				analogClocks[i].InnerColor = clockInnerColours[i];
				analogClocks[i].HandColor = clockHandsColours[i];
				// The hands colour also drives the caption text and the tick marks.
				analogClocks[i].TextColor = clockHandsColours[i];
				analogClocks[i].TickColor = clockHandsColours[i];
				analogClocks[i].ClockStyle = clocksStyle;
				analogClocks[i].HandStyle = handsStyle;
				analogClocks[i].Size = new Size(124 * (clocksSize + 1), 124 * (clocksSize + 1));
			}

			// The switch checks the menu item for the current screen and clears the others; an
			// index above 3 leaves every check unchanged.
			switch (screenIndex)
			{
				case 0: screenOneToolStripMenuItem.Checked = true; screenTwoToolStripMenuItem.Checked = false; screenThreeToolStripMenuItem.Checked = false; screenFourToolStripMenuItem.Checked = false; break;
				case 1: screenOneToolStripMenuItem.Checked = false; screenTwoToolStripMenuItem.Checked = true; screenThreeToolStripMenuItem.Checked = false; screenFourToolStripMenuItem.Checked = false; break;
				case 2: screenOneToolStripMenuItem.Checked = false; screenTwoToolStripMenuItem.Checked = false; screenThreeToolStripMenuItem.Checked = true; screenFourToolStripMenuItem.Checked = false; break;
				case 3: screenOneToolStripMenuItem.Checked = false; screenTwoToolStripMenuItem.Checked = false; screenThreeToolStripMenuItem.Checked = false; screenFourToolStripMenuItem.Checked = true; break;
			}

			// The window is parked just outside the chosen edge, at Top minus Height or at Bottom,
			// so it stays out of sight until a slide brings it in.
			int left = Screen.AllScreens[screenIndex].Bounds.Left;

			switch (align)
			{
				case 0: this.Left = left; break;
				case 1: this.Left = left + (Screen.AllScreens[screenIndex].Bounds.Width - this.Width) / 2; break;
				case 2: this.Left = left + Screen.AllScreens[screenIndex].Bounds.Width - this.Width; break;
			}
			
			if (position == 0)
			{
				this.Top = Screen.AllScreens[screenIndex].Bounds.Top - this.Height;
			}
			else
			{
                this.Top = Screen.AllScreens[screenIndex].Bounds.Bottom;
            }

			// Auto-hide hands control to the polling timer; otherwise the form slides in at once
			// and stays.
			if (autoHide)
			{
				timerMousePosition.Enabled = true;
			}
			else
			{
				timerMousePosition.Enabled = false;
				SlideShowForm();
			}
		}

		/// <summary>
		/// The control is added to Controls first so it has a parent. These defaults are later
		/// overwritten by ApplyConfigToClocks, except Top (12) and the fixed styles. Clocks stay
		/// disabled until a slide shows them.
		/// </summary>
		private void SetBasicStyleToClock(ref AnalogClock.AnalogClock analogClock)
		{
			Controls.Add(analogClock);

			analogClock.BackColor = Color.White;
			analogClock.CalendarType = AnalogClock.AnalogClock.CalendarTypes.Gregorian;
			analogClock.Caption = "GMT";
			analogClock.ClockStyle = AnalogClock.AnalogClock.ClockStyles.Standard;
			analogClock.DateStyle = AnalogClock.AnalogClock.DateStyles.None;
			analogClock.Enabled = false;
			analogClock.GMTOffset = 0D;
			analogClock.HandColor = Color.Black;
			analogClock.HandStyle = AnalogClock.AnalogClock.HandStyles.Sharp;
			analogClock.InnerColor = Color.SkyBlue;
			analogClock.Location = new Point(12, 12);
			analogClock.MinimumSize = new Size(50, 50);
			analogClock.NumberStyle = AnalogClock.AnalogClock.NumberStyles.All;
			analogClock.OuterColor = Color.SteelBlue;
			analogClock.SecondHandColor = Color.Red;
			analogClock.Size = new Size(124, 124);
			analogClock.TabIndex = 0;
			analogClock.TextColor = Color.Black;
			analogClock.TickColor = Color.Black;
			analogClock.TickStyle = AnalogClock.AnalogClock.TickStyles.All;
		}

		/// <summary>
		/// The edge band is mouseOffset pixels deep. It is 5 while the form is hidden and the form
		/// height while shown, so the band then covers the form itself. With a height of 150 and a
		/// bottom edge at 1080, a Y above 930 counts.
		/// </summary>
		private bool IsMouseOnEdgeScreen()
		{
            bool mouseOnEdge;
 
			if (position == 0)
			{
				mouseOnEdge = (Control.MousePosition.Y < Screen.AllScreens[screenIndex].Bounds.Top + mouseOffset);
			}
			else
			{
                mouseOnEdge = (Control.MousePosition.Y > (Screen.AllScreens[screenIndex].Bounds.Bottom - mouseOffset));
            }

			return mouseOnEdge;
		}

		/// <summary>
		/// The form moves 2 pixels per step until it is flush with the edge, and DoEvents repaints
		/// between steps. The tick handler disables the timer before calling this, so ticks
		/// processed by DoEvents do not start another slide.
		/// </summary>
		private void SlideShowForm()
		{
			for (int i = 0; i < numClocks; i++)
			{
				analogClocks[i].Enabled = true;
			}

			this.Show();

			if (position == 0)
			{
				for (int i = this.Top; i <= Screen.AllScreens[this.ScreenIndex].Bounds.Top; i = i + 2)
				{
					this.Top = i;
					Application.DoEvents();
				}
			}
			else
			{
                for (int i = this.Top; i >= Screen.AllScreens[this.ScreenIndex].Bounds.Bottom - this.Height; i = i - 2)
                {
                    this.Top = i;
                    Application.DoEvents();
                }
            }

			// The band is widened to the form height so that moving the mouse over the visible
			// clocks keeps them shown.
			mouseOffset = this.Height;

			if (autoHide)
			{
				timerMousePosition.Enabled = true;
			}
		}

		private void SlideHideForm()
		{
            // The half-second pause blocks the UI thread before the slide starts.
            Thread.Sleep(500);
			
			if (position == 0)
			{
				for (int i = this.Top; i >= Screen.AllScreens[this.screenIndex].Bounds.Top - this.Height; i = i - 2)
				{
					this.Top = i;
					Application.DoEvents();
				}
			}
			else
			{
                for (int i = this.Top; i <= Screen.AllScreens[this.screenIndex].Bounds.Bottom; i = i + 2)
				{
					this.Top = i;
					Application.DoEvents();
				}
			}

			// After hiding, the clocks are disabled and the band shrinks back to 5 pixels. The
			// timer is re-enabled only after the slide ends.
			this.Hide();
			for (int i = 0; i < numClocks; i++)
			{
				analogClocks[i].Enabled = false;
			}

			mouseOffset = 5;

			if (autoHide)
			{
				timerMousePosition.Enabled = true;
			}
		}

		/// <summary>
		/// The current local reading is converted once with the zone's own ToUniversalTime and once
		/// by subtracting StandardBias minutes. If the two differ in hour or minute, the zone is
		/// taken to be on daylight time.
		/// </summary>
		private bool IsDaylightSaveTime(TimeZoneInformation timeZone)
		{
			DateTime timeNow = DateTime.Now;
			DateTime timeGMT = timeZone.ToUniversalTime(timeNow);
			DateTime timeGMTStandard = timeNow.AddMinutes(-timeZone.StandardBias);

			if ((timeGMT.Hour == timeGMTStandard.Hour) && (timeGMT.Minute == timeGMTStandard.Minute))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Menu items for screens beyond four stay hidden. Loading must come before applying,
		/// because ApplyConfigToClocks reads the arrays that LoadConfigFromRegistry fills.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{	
			this.Hide();

			/* Add the screens to the menu */
			for (int i = 1; i <= Screen.AllScreens.Length; i++)
			{
                switch (i)
                {
                    case 1: {screenOneToolStripMenuItem.Visible = true; break;}
                    case 2: {screenTwoToolStripMenuItem.Visible = true; break;}
					case 3: {screenThreeToolStripMenuItem.Visible = true; break;}
					case 4: {screenFourToolStripMenuItem.Visible = true; break;}
                }
			}
            LoadConfigFromRegistry();
            ApplyConfigToClocks();
		}

		/// <summary>
		/// Both checks run on every tick. After a show, the band equals the form height, so a mouse
		/// resting over the clocks fails the second check and the form stays visible.
		/// </summary>
		private void timerMousePosition_Tick(object sender, EventArgs e)
		{
			if (IsMouseOnEdgeScreen() && !this.Visible)
			{
				timerMousePosition.Enabled = false;
				SlideShowForm();
			}
			
			if (!IsMouseOnEdgeScreen() && this.Visible)
			{
				timerMousePosition.Enabled = false;
				SlideHideForm();
			}
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
			Application.Exit();
		}

		private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ConfigForm configForm = new ConfigForm();
			configForm.Show(this);
		}

		private void screenNumberToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The Tag strings "1" to "4" become zero-based screen indices. The choice is saved and
			// then applied, which moves the window to the new screen.
			screenIndex = Convert.ToInt32(((ToolStripMenuItem)sender).Tag) - 1;
			SaveConfigToRegistry();
			ApplyConfigToClocks();
		}

		private void helpToolStripMenuItem_Click(object sender, EventArgs e)
		{	
			// Opens the compiled help file named here through the WinForms Help class.
			Help.ShowHelp(this, "WorldClock.chm");
		}

		private void donationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Process.Start hands the web address to the shell's default handler.
			System.Diagnostics.Process.Start("http://donate.example/index.php?project=worldclock");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the timer and the context menu; the clock controls are children in
			// Controls and are disposed by the base Form.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			this.timerMousePosition = new System.Windows.Forms.Timer(this.components);
			this.menuConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showOnScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.screenOneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.screenTwoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.screenThreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.screenFourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.donationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuConfig.SuspendLayout();
			this.SuspendLayout();
			// 
			// timerMousePosition
			// 
			this.timerMousePosition.Tick += new System.EventHandler(this.timerMousePosition_Tick);
			this.menuConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.showOnScreenToolStripMenuItem,
            this.toolStripSeparator1,
            this.donationToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
			this.menuConfig.Name = "menuConfig";
			resources.ApplyResources(this.menuConfig, "menuConfig");
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
			this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
			// 
			// showOnScreenToolStripMenuItem
			// 
			this.showOnScreenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.screenOneToolStripMenuItem,
            this.screenTwoToolStripMenuItem,
            this.screenThreeToolStripMenuItem,
            this.screenFourToolStripMenuItem});
			this.showOnScreenToolStripMenuItem.Name = "showOnScreenToolStripMenuItem";
			resources.ApplyResources(this.showOnScreenToolStripMenuItem, "showOnScreenToolStripMenuItem");
			// 
			// screenOneToolStripMenuItem
			// 
			this.screenOneToolStripMenuItem.Name = "screenOneToolStripMenuItem";
			resources.ApplyResources(this.screenOneToolStripMenuItem, "screenOneToolStripMenuItem");
			this.screenOneToolStripMenuItem.Tag = "1";
			this.screenOneToolStripMenuItem.Click += new System.EventHandler(this.screenNumberToolStripMenuItem_Click);
			// 
			// screenTwoToolStripMenuItem
			// 
			this.screenTwoToolStripMenuItem.Name = "screenTwoToolStripMenuItem";
			resources.ApplyResources(this.screenTwoToolStripMenuItem, "screenTwoToolStripMenuItem");
			this.screenTwoToolStripMenuItem.Tag = "2";
			this.screenTwoToolStripMenuItem.Click += new System.EventHandler(this.screenNumberToolStripMenuItem_Click);
			// 
			// screenThreeToolStripMenuItem
			// 
			this.screenThreeToolStripMenuItem.Name = "screenThreeToolStripMenuItem";
			resources.ApplyResources(this.screenThreeToolStripMenuItem, "screenThreeToolStripMenuItem");
			this.screenThreeToolStripMenuItem.Tag = "3";
			this.screenThreeToolStripMenuItem.Click += new System.EventHandler(this.screenNumberToolStripMenuItem_Click);
			// 
			// screenFourToolStripMenuItem
			// 
			this.screenFourToolStripMenuItem.Name = "screenFourToolStripMenuItem";
			resources.ApplyResources(this.screenFourToolStripMenuItem, "screenFourToolStripMenuItem");
			this.screenFourToolStripMenuItem.Tag = "4";
			this.screenFourToolStripMenuItem.Click += new System.EventHandler(this.screenNumberToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// donationToolStripMenuItem
			// 
			this.donationToolStripMenuItem.Name = "donationToolStripMenuItem";
			resources.ApplyResources(this.donationToolStripMenuItem, "donationToolStripMenuItem");
			this.donationToolStripMenuItem.Click += new System.EventHandler(this.donationToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ContextMenuStrip = this.menuConfig;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.White;
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.menuConfig.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
