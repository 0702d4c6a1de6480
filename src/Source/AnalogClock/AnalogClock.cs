/*
 * A Windows Forms control that paints an analog clock for the current UTC time shifted by
 * GMTOffset hours. A one-second timer invalidates the control so that OnPaint redraws it, and
 * OnEnabledChanged starts or stops that timer. OnPaint moves the origin to the centre of the
 * largest square that fits and draws, in order, the face, ticks, numbers, caption and hands.
 * FillFace, DrawHand and Polar all work in these centre-relative coordinates. The property setters
 * only store values and do not invalidate, so a change appears at the next repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AnalogClock
{
	/* An analog clock showing GMT plus GMTOffset hours, redrawn each second while enabled */
	public class AnalogClock : UserControl
	{
		public enum ClockStyles { Standard, Square }
		public enum HandStyles { Sharp, Rounded }
		public enum CalendarTypes { Gregorian }
		public enum DateStyles { None }
		public enum NumberStyles { All }
		public enum TickStyles { All }

		/// <summary>
		/// Owned by this control, started in the constructor and released in Dispose.
		/// </summary>
		private System.Windows.Forms.Timer timerRedraw = new System.Windows.Forms.Timer();

		private double gmtOffset;
		private String caption = "";
		private Color outerColor = Color.SteelBlue;
		private Color innerColor = Color.SkyBlue;
		private Color handColor = Color.Black;
		private Color secondHandColor = Color.Red;
		private Color textColor = Color.Black;
		private Color tickColor = Color.Black;
		private ClockStyles clockStyle;
		private HandStyles handStyle;
		private CalendarTypes calendarType;
		private DateStyles dateStyle;
		private NumberStyles numberStyle;
		private TickStyles tickStyle;

		public AnalogClock()
		{
			// Double buffering keeps the repaint each second from flickering, and ResizeRedraw
			// repaints everything on resize because every size is derived from the client size.
			DoubleBuffered = true;
			ResizeRedraw = true;
			timerRedraw.Interval = 1000;
			timerRedraw.Tick += new EventHandler(timerRedraw_Tick);
			timerRedraw.Enabled = true;
		}

		public double GMTOffset
		{
			get { return gmtOffset; }
			// Fractional hours are allowed, since OnPaint passes this value to AddHours, e.g. 5.5
			// shifts UTC by five and a half hours.
			set { gmtOffset = value; }
		}

		public String Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		public Color OuterColor
		{
			get { return outerColor; }
			set { outerColor = value; }
		}

		public Color InnerColor
		{
			get { return innerColor; }
			set { innerColor = value; }
		}

		public Color HandColor
		{
			get { return handColor; }
			set { handColor = value; }
		}

		public Color SecondHandColor
		{
			get { return secondHandColor; }
			set { secondHandColor = value; }
		}

		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; }
		}

		public Color TickColor
		{
			get { return tickColor; }
			set { tickColor = value; }
		}

		public ClockStyles ClockStyle
		{
			get { return clockStyle; }
			set { clockStyle = value; }
		}

		public HandStyles HandStyle
		{
			get { return handStyle; }
			set { handStyle = value; }
		}

		public CalendarTypes CalendarType
		{
			get { return calendarType; }
			set { calendarType = value; }
		}

		public DateStyles DateStyle
		{
			get { return dateStyle; }
			set { dateStyle = value; }
		}

		public NumberStyles NumberStyle
		{
			get { return numberStyle; }
			set { numberStyle = value; }
		}

		public TickStyles TickStyle
		{
			get { return tickStyle; }
			set { tickStyle = value; }
		}

		private void timerRedraw_Tick(object sender, EventArgs e)
		{
			Invalidate();
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Keeps the timer in step with Enabled, so a disabled clock stops updating; the
			// Invalidate call repaints it once with the current time.
			timerRedraw.Enabled = Enabled;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// For a 200 by 150 client area, size is 150, radius is 75 and face is 75 - 9.375 =
			// 65.625.
			float size = Math.Min(ClientSize.Width, ClientSize.Height);
			float radius = size / 2;
			float face = radius - size / 16;
			// The time is read once per paint, so all three hands show the same instant.
			DateTime time = DateTime.UtcNow.AddHours(gmtOffset);

			g.SmoothingMode = SmoothingMode.AntiAlias;
			// Moves the origin to the centre of the square at the top left, so every later
			// coordinate is relative to that centre.
			g.TranslateTransform(radius, radius);

			// outer ring and inner face
			FillFace(g, outerColor, radius);
			// The inner face is drawn over the outer one, which leaves a rim size/16 wide.
			FillFace(g, innerColor, face);

			// ticks, longer at each hour
			using (Pen tickPen = new Pen(tickColor, size / 124))
			{
				for (int i = 0; i < 60; i++)
				{
					// Each tick is 6 degrees apart, and every fifth tick starts nearer the centre,
					// at 0.88 of the face instead of 0.94, so the hour ticks are longer.
					g.DrawLine(tickPen, Polar(i * 6, face * (i % 5 == 0 ? 0.88f : 0.94f)), Polar(i * 6, face * 0.98f));
				}
			}

			// numbers and caption
			using (Font numberFont = new Font(Font.FontFamily, size / 13, GraphicsUnit.Pixel))
			using (Font captionFont = new Font(Font.FontFamily, size / 12, FontStyle.Bold, GraphicsUnit.Pixel))
			using (Brush textBrush = new SolidBrush(textColor))
			using (StringFormat centered = new StringFormat())
			{
				centered.Alignment = StringAlignment.Center;
				centered.LineAlignment = StringAlignment.Center;
				for (int i = 1; i <= 12; i++)
				{
					// Number i sits at i*30 degrees, so 3 is at 90 degrees and 12 is at 360
					// degrees, which Polar places at the top like 0 degrees.
					g.DrawString(i.ToString(), numberFont, textBrush, Polar(i * 30, face * 0.74f), centered);
				}
				// A positive y places the caption below the centre, because screen y grows
				// downward.
				g.DrawString(caption, captionFont, textBrush, new PointF(0, face * 0.36f), centered);
			}

			// hands
			DrawHand(g, handColor, (time.Hour % 12 + time.Minute / 60.0) * 30, face * 0.5f, size / 40);
			// Like the hour hand above it, the minute hand moves between marks, e.g. 10 minutes 30
			// seconds gives 10.5 * 6 = 63 degrees, and 14:30 gives the hour hand (2 + 0.5) * 30 =
			// 75 degrees.
			DrawHand(g, handColor, (time.Minute + time.Second / 60.0) * 6, face * 0.8f, size / 50);
			using (Pen secondPen = new Pen(secondHandColor, size / 124))
			{
				// The second hand jumps in whole seconds and has a short tail pointing the
				// opposite way, 180 degrees round.
				g.DrawLine(secondPen, Polar(time.Second * 6 + 180, face * 0.15f), Polar(time.Second * 6, face * 0.88f));
			}
		}

		private void FillFace(Graphics g, Color color, float radius)
		{
			using (Brush brush = new SolidBrush(color))
			{
				if (clockStyle == ClockStyles.Square)
				{
					g.FillRectangle(brush, -radius, -radius, 2 * radius, 2 * radius);
				}
				else
				{
					g.FillEllipse(brush, -radius, -radius, 2 * radius, 2 * radius);
				}
			}
		}

		private void DrawHand(Graphics g, Color color, double degrees, float length, float width)
		{
			if (handStyle == HandStyles.Rounded)
			{
				using (Pen pen = new Pen(color, 2 * width))
				{
					pen.StartCap = LineCap.Round;
					pen.EndCap = LineCap.Round;
					g.DrawLine(pen, PointF.Empty, Polar(degrees, length));
				}
			}
			else
			{
				using (Brush brush = new SolidBrush(color))
				{
					// The sharp hand is a kite: its tip is at length, its sides are width out at
					// right angles, and its tail is 2*width behind the centre.
					g.FillPolygon(brush, new PointF[] { Polar(degrees, length), Polar(degrees + 90, width), Polar(degrees + 180, 2 * width), Polar(degrees - 90, width) });
				}
			}
		}

		// a point at the given length from the centre, degrees clockwise from 12 o'clock
		private static PointF Polar(double degrees, float length)
		{
			double radians = degrees * Math.PI / 180;
			// Sine gives x and negative cosine gives y, so 0 degrees maps to (0, -length),
			// straight up, and 90 degrees maps to (length, 0).
			return new PointF((float)(length * Math.Sin(radians)), (float)(-length * Math.Cos(radians)));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				timerRedraw.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
