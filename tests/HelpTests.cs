/*
 * Checks that the compiled help file sits beside the program's assembly, starts with the ITSF
 * signature, and lists its page with a length over 1000 bytes.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace WorldClock.Tests
{
	public class HelpTests
	{
		[Fact]
		public void TheBuildLeavesTheHelpPageInWorldClockChmBesideTheProgram()
		{
			String folder = Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath);
			byte[] chm = File.ReadAllBytes(Path.Combine(folder, "WorldClock.chm"));
			Assert.Equal("ITSF", Encoding.ASCII.GetString(chm, 0, 4));

			// the directory entry of the page: its name, then section, offset and length as encoded integers
			byte[] name = Encoding.ASCII.GetBytes("/WorldClock.html");
			int at = IndexOf(chm, name);
			Assert.True(at > 0, "no page in WorldClock.chm");
			at += name.Length;
			// The first two encoded values, section and offset, are skipped; the third is the
			// page's length.
			ReadEncodedInt(chm, ref at);
			ReadEncodedInt(chm, ref at);
			Assert.True(ReadEncodedInt(chm, ref at) > 1000, "the page is empty");
		}

		private static int IndexOf(byte[] data, byte[] part)
		{
			// A plain byte-by-byte search that returns the first match, or -1.
			for (int i = 0; i + part.Length <= data.Length; i++)
			{
				int j = 0;
				while (j < part.Length && data[i + j] == part[j])
				{
					j++;
				}
				if (j == part.Length)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Reads a big-endian number of 7 bits per byte, where a set top bit means another byte
		/// follows: bytes 0x81 0x00 give 1, then 1 &lt;&lt; 7 = 128; at is left just past the last
		/// byte.
		/// </summary>
		private static long ReadEncodedInt(byte[] data, ref int at)
		{
			long value = 0;
			byte b;
			do
			{
				b = data[at++];
				value = (value << 7) | (long)(b & 0x7f);
			} while ((b & 0x80) != 0);
			return value;
		}
	}
}
