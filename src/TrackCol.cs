/*
 * Describes one displayable track column as a type plus a checked flag. A static table maps every
 * TrackColType added in the static constructor to its header label. Name, TcName and ToString all
 * read that table, so a type missing from it throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
	public class TrackCol
	{
		private TrackColType type;
		private bool isChecked;

		//
		// Class variables
		//
		private static Dictionary<TrackColType, string> tcNames;

		/// <summary>
		/// Each of the 24 labels is added once. Adding the same type twice would throw here, and
		/// the class would then fail with a type initializer exception.
		/// </summary>
		static TrackCol()
		{
			tcNames = new Dictionary<TrackColType, string>();

			tcNames.Add(TrackColType.Index, "Index");
			tcNames.Add(TrackColType.Waypoint, "WP?");
			tcNames.Add(TrackColType.Pause, "Pause?");
			tcNames.Add(TrackColType.DateTime, "Date/Time");
			tcNames.Add(TrackColType.Latitude, "Latitude [°]");
			tcNames.Add(TrackColType.Longitude, "Longitude [°]");
			tcNames.Add(TrackColType.Altitude, "Alt [m]");
			tcNames.Add(TrackColType.RelTime, "RelTime [s]");
			tcNames.Add(TrackColType.RelDist, "RelDist [m]");
			tcNames.Add(TrackColType.AbsDist, "AbsDist [m]");
			tcNames.Add(TrackColType.RelSpeed, "RelSpeed [km/h]");
			tcNames.Add(TrackColType.Velocity, "Vel [m/s2]");
			tcNames.Add(TrackColType.VertDist, "VertDist [m]");
			tcNames.Add(TrackColType.VertSpeed, "VertSpeed [km/h]");
			tcNames.Add(TrackColType.VertVelocity, "VertVel [m/s2]");
			tcNames.Add(TrackColType.Bearing, "Bearing [°]");
			tcNames.Add(TrackColType.Temperature, "Temp [°C]");
			tcNames.Add(TrackColType.Pressure, "Press [hPa]");
			tcNames.Add(TrackColType.HeartRate, "HeartRate [bpm]");
			tcNames.Add(TrackColType.FixMode, "FIX");
			tcNames.Add(TrackColType.SatsInView, "SIV");
			tcNames.Add(TrackColType.PDOP, "PDOP");
			tcNames.Add(TrackColType.HDOP, "HDOP");
			tcNames.Add(TrackColType.VDOP, "VDOP");
		}

		//
		// Instance methods
		//
		public TrackCol(TrackColType tcType, bool tcChecked)
		{
			this.type = tcType;
			this.isChecked = tcChecked;
		}

		public TrackColType Type
		{
			get
			{
				return type;
			}
		}

		public bool IsChecked
		{
			get
			{
				return isChecked;
			}
			set
			{
				isChecked = value;
			}
		}

		public string Name
		{
			get
			{
				return tcNames[type];
			}
		}

		public static string TcName(TrackColType tcType)
		{
			return tcNames[tcType];
		}

		/// <summary>
		/// Returning the label lets list controls show the header text directly.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}

		/// <summary>
		/// Copies the table's keys into a new array in the dictionary's enumeration order, so
		/// callers may change the result freely.
		/// </summary>
		public static TrackColType[] Types
		{
			get
			{
				TrackColType[] ret = new TrackColType[tcNames.Count];

				int i = 0;
				foreach(TrackColType tct in tcNames.Keys)
				{
					ret[i++] = tct;
				}

				return ret;
			}
		}
	}
}
