/*
 * Reads a binary track made of fixed 16-byte records into a single-track TrackSet. The filename
 * overload opens the file and passes the stream to the stream overload; any exception becomes one
 * error message and a null result. Each record holds a 32-bit Unix timestamp, a float latitude, a
 * float longitude and a float altitude whose bytes are reordered before decoding.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FENVERIA
{
	class FileGnavTrl
	{
		/// <summary>
		/// Adds the seconds to the Unix epoch, and the result has DateTimeKind.Unspecified.
		/// Example: 86400 gives exactly one day after the epoch, and negative values give earlier
		/// times.
		/// </summary>
		private static DateTime DateTimeFromUnix(int unixSeconds)
		{
			DateTime ret = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			ret = ret.AddSeconds(unixSeconds);

			return ret;
		}
		
		public static TrackSet Decode(string filename, out List<string> errors, out List<string> warnings)
		{
			TrackSet ret = null;

			try
			{
				using (Stream input = File.Open(filename, FileMode.Open, FileAccess.Read))
				{
					ret = Decode(input, out errors, out warnings);
				}
			}
			catch (Exception e)
			{
				errors = new List<string>();
				warnings = new List<string>();
				errors.Add(String.Format("ERROR: {0}", e.Message));
				ret = null;
			}

			return ret;
		}



		public static TrackSet Decode(Stream stream, out List<string> errors, out List<string> warnings)
		{
			errors = new List<string>();
			warnings = new List<string>();

			Track track = new Track();

			byte[] buffer16 = new byte[16];
			byte[] buffer4 = new byte[4];
			int unixTS;
			double longitude, latitude, altitude;

			// Reading stops at the first read that returns fewer than 16 bytes, so a trailing
			// partial record is ignored.
			while (stream.Read(buffer16, 0, 16) == 16)
			{
				unixTS = BitConverter.ToInt32(buffer16, 0);
				latitude = BitConverter.ToSingle(buffer16, 4);
				longitude = BitConverter.ToSingle(buffer16, 8);

				// The altitude float is built from record bytes in the order 15, 12, 13, 14, while
				// the other fields are converted in place.
				buffer4[0] = buffer16[15];
				buffer4[1] = buffer16[12];
				buffer4[2] = buffer16[13];
				buffer4[3] = buffer16[14];

				altitude = BitConverter.ToSingle(buffer4, 0);

				TrackPoint tp = new TrackPoint();
				tp.dateTime = DateTimeFromUnix(unixTS);
				tp.pos = new Position(latitude, longitude);
				tp.altitude = (float)altitude;

				track.AddPoint(tp);
			}

			// An empty stream yields null without adding any error message.
			if (track.Count <= 0)
				return null;

			TrackSet tset = new TrackSet();
			tset.Format = TrackFormat.GNAVTRL;
			tset.AddTrack(track);

			return tset;
		}
	}
}
