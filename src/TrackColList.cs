/*
 * Holds an ordered list of TrackCol entries and converts it to and from a string of Type&Checked
 * pairs joined by '|'. Example: Index checked and Waypoint unchecked serialize as
 * Index&True|Waypoint&False, and the string constructor parses that back in the same order. A null
 * or empty string yields all 24 default types checked, just as Default does.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace FENVERIA
{
	public class TrackColList
	{
		private static TrackColType[] tcDefault;

		static TrackColList()
		{
			tcDefault = new TrackColType[]
			{
				TrackColType.Index,
				TrackColType.Waypoint,
				TrackColType.Pause,
				TrackColType.DateTime,
				TrackColType.Latitude,
				TrackColType.Longitude,
				TrackColType.Altitude,
				TrackColType.RelTime,
				TrackColType.RelDist,
				TrackColType.AbsDist,
				TrackColType.RelSpeed,
				TrackColType.Velocity,
				TrackColType.VertDist,
				TrackColType.VertSpeed,
				TrackColType.VertVelocity,
				TrackColType.Bearing,
				TrackColType.Temperature,
				TrackColType.Pressure,
				TrackColType.HeartRate,
				TrackColType.FixMode,
				TrackColType.SatsInView,
				TrackColType.PDOP,
				TrackColType.HDOP,
				TrackColType.VDOP
			};
		}

		private List<TrackCol> tcList;

		/// <summary>
		/// Returns the first entry with the given type, or null when there is none. Add does not
		/// prevent duplicates, so a later entry with the same type is never returned here.
		/// </summary>
		public TrackCol this[TrackColType tcType]
		{
			get
			{
				TrackCol ret = tcList.Find(
					delegate(TrackCol tc)
					{
						return tc.Type == tcType;
					});

				return ret;
			}
		}

		/// <summary>
		/// A public GetEnumerator is enough for foreach to walk the list, even though the class
		/// declares no enumerable interface.
		/// </summary>
		public System.Collections.Generic.IEnumerator<TrackCol> GetEnumerator()
		{
			return tcList.GetEnumerator();
		}

		public TrackColList()
		{
			tcList = new List<TrackCol>();
		}

		public TrackColList(string str)
			: this()
		{
			if (str == null || str.Equals(String.Empty))
			{
				foreach (TrackColType tct in tcDefault)
				{
					tcList.Add(new TrackCol(tct, true));
				}
				return;
			}

			string[] entries = str.Split(new char[] { '|' });
			foreach (string entry in entries)
			{
				// Enum.Parse throws on an unknown type name, an entry without '&' throws on
				// items[1], and bool.Parse accepts only True or False in any letter case.
				string[] items = entry.Split(new char[] { '&' });
				TrackColType tcType = (TrackColType)Enum.Parse(typeof(TrackColType), items[0]);
				bool tcChecked = bool.Parse(items[1]);
				tcList.Add(new TrackCol(tcType, tcChecked));
			}

			return;
		}

		public override string ToString()
		{
			string ret = "";
			foreach (TrackCol tc in tcList)
			{
				// Puts the '|' separator before every entry except the first.
				ret = String.Format("{0}{1}{2}&{3}",
					ret,
					ret == "" ? "" : "|",
					tc.Type.ToString(),
					tc.IsChecked.ToString()
					);
			}

			return ret;
		}

		public bool Contains(TrackColType tcType)
		{
			foreach (TrackCol tc in tcList)
			{
				if (tc.Type == tcType)
					return true;
			}

			return false;
		}

		public void Add(TrackCol tc)
		{
			tcList.Add(tc);
		}

		public void Add(TrackColType tcType, bool tcChecked)
		{
			tcList.Add(new TrackCol(tcType, tcChecked));
		}

		public static TrackColList Default()
		{
			TrackColList ret = new TrackColList();
			foreach (TrackColType tct in tcDefault)
			{
				ret.Add(tct, true);
			}

			return ret;
		}
	}
}
