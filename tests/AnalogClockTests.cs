/*
 * Draws an analog clock control into a 248-pixel bitmap and checks pixel colours to confirm two
 * things: the hands point at the time of the clock's GMT offset, and the clock and hand styles
 * change what is drawn. NewClock gives every part its own colour, so a sampled pixel tells which
 * part it belongs to. Draw renders the control off screen, and ColourAt and HandPixels read the
 * result.
 */
using System;
using System.Drawing;
using Xunit;

namespace WorldClock.Tests
{
	public class AnalogClockTests
	{
		private static AnalogClock.AnalogClock NewClock()
		{
			AnalogClock.AnalogClock clock = new AnalogClock.AnalogClock();
			clock.Size = new Size(248, 248);
			clock.BackColor = Color.White;
			clock.OuterColor = Color.Blue;
			clock.InnerColor = Color.Yellow;
			clock.HandColor = Color.Black;
			clock.SecondHandColor = Color.Transparent;	// no second hand over the others
			clock.TickColor = Color.Green;
			clock.TextColor = Color.Green;
			return clock;
		}

		private static Bitmap Draw(AnalogClock.AnalogClock clock)
		{
			Bitmap bitmap = new Bitmap(248, 248);
			clock.DrawToBitmap(bitmap, new Rectangle(0, 0, 248, 248));
			return bitmap;
		}

		// The colour at length (of the face radius) from the centre, degrees clockwise from 12
		private static int ColourAt(Bitmap bitmap, double degrees, double length)
		{
			// Angles run clockwise from 12, so x grows with the sine and y shrinks with the cosine
			// about the centre (124, 124), with 108 pixels as a full length; for example 90
			// degrees at length 0.5 gives pixel (178, 124).
			double radians = degrees * Math.PI / 180;
			return bitmap.GetPixel((int)Math.Round(124 + 108 * length * Math.Sin(radians)), (int)Math.Round(124 - 108 * length * Math.Cos(radians))).ToArgb();
		}

		[Fact]
		public void HandsShowTheTimeOfTheGmtOffset()
		{
			using (AnalogClock.AnalogClock clock = NewClock())
			{
				clock.GMTOffset = 5.5;
				clock.HandStyle = AnalogClock.AnalogClock.HandStyles.Rounded;
				// The expected time is taken just before drawing, with the same 5.5 hour offset
				// the clock is given.
				DateTime time = DateTime.UtcNow.AddHours(5.5);
				Bitmap bitmap = Draw(clock);

				// The hour hand moves 30 degrees an hour plus the minute's share, so 14:30 gives
				// (2 + 0.5) * 30 = 75 degrees; the minute hand moves 6 degrees a minute.
				double hour = (time.Hour % 12 + time.Minute / 60.0) * 30;
				double minute = (time.Minute + time.Second / 60.0) * 6;
				// 0.6 lies beyond the hour hand and inside the numbers
				Assert.Equal(Color.Black.ToArgb(), ColourAt(bitmap, hour, 0.3));
				Assert.Equal(Color.Black.ToArgb(), ColourAt(bitmap, minute, 0.6));
				// Opposite the minute hand, at the same distance, the face colour must show, so
				// the check fails if the hand also reaches behind the centre.
				Assert.Equal(Color.Yellow.ToArgb(), ColourAt(bitmap, minute + 180, 0.6));
			}
		}

		[Fact]
		public void ClockStyleAndHandStyleChangeTheDrawing()
		{
			using (AnalogClock.AnalogClock clock = NewClock())
			{
				// the corners are outside a round clock and inside a square one
				Assert.Equal(Color.White.ToArgb(), Draw(clock).GetPixel(3, 3).ToArgb());
				clock.ClockStyle = AnalogClock.AnalogClock.ClockStyles.Square;
				Assert.Equal(Color.Blue.ToArgb(), Draw(clock).GetPixel(3, 3).ToArgb());

				// rounded hands are thicker than sharp ones
				int sharp = HandPixels(Draw(clock));
				clock.HandStyle = AnalogClock.AnalogClock.HandStyles.Rounded;
				int rounded = HandPixels(Draw(clock));
				// The rounded hands must cover at least a fifth more pixels than the sharp ones;
				// the message gives both counts when it fails.
				Assert.True(rounded > sharp * 1.2, sharp + " sharp, " + rounded + " rounded");
			}
		}

		/// <summary>
		/// Counts black pixels over the whole bitmap; ticks and text are green and the second hand
		/// is transparent, so only the hands are black.
		/// </summary>
		private static int HandPixels(Bitmap bitmap)
		{
			int count = 0;
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					if (bitmap.GetPixel(x, y).ToArgb() == Color.Black.ToArgb())
					{
						count++;
					}
				}
			}
			return count;
		}
	}
}
