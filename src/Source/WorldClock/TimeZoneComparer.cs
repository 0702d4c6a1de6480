using System;
using System.Collections.Generic;

namespace WorldClock
{
	/* Sorts zones by their standard offset, then by name */
	public class TimeZoneComparer : IComparer<TimeZoneInformation>
	{
		public int Compare(TimeZoneInformation x, TimeZoneInformation y)
		{
			if (x.StandardBias != y.StandardBias)
			{
				return x.StandardBias.CompareTo(y.StandardBias);
			}
			return String.CompareOrdinal(x.DisplayName, y.DisplayName);
		}
	}
}
