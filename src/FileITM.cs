/*
 * Imports a track from a ZIP archive. The XML entry ituser.itx names an SQLite entry through its
 * poi attribute, and that entry is extracted to the temp folder, queried for GPS points, then
 * closed and deleted. Each failed step adds one message to errors and returns null, but exceptions
 * from opening the archive itself are not caught here. Decode relies on IsInsideFolder to reject
 * entry names that resolve outside the temp folder before anything is extracted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ionic.Zip;
using System.IO;
using System.Xml;
using SQLiteWrapper;
using System.Data;

namespace FENVERIA
{
	class FileITM
	{
		/// <summary>
		/// Resolves both paths and compares them by case-insensitive prefix. The separator is
		/// appended first so that a sibling folder such as tmpx does not match tmp. Example: folder
		/// /tmp with name ../x resolves to /x, which fails the prefix test. Any exception during
		/// path resolution counts as outside.
		/// </summary>
		private static bool IsInsideFolder(string folder, string name)
		{
			try
			{
				string baseFull = Path.GetFullPath(folder);
				if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
					baseFull += Path.DirectorySeparatorChar;
				string full = Path.GetFullPath(Path.Combine(folder, name));
				return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static TrackSet Decode(string filename, out List<string> errors, out List<string> warnings)
		{
			errors = new List<string>();
			warnings = new List<string>();

			string tempFile;

			using (ZipFile itmZip = ZipFile.Read(filename))
			{
				ZipEntry ituserEntry = itmZip["ituser.itx"];
				if (ituserEntry == null)
				{
					errors.Add(String.Format("ITM ZIP file doesn't contain file ituser.itx"));
					return null;
				}

				XmlDocument ituserXml = new XmlDocument();
				// A null resolver keeps the loader from fetching external resources that the XML
				// refers to.
				ituserXml.XmlResolver = null;
				using (MemoryStream ms = new MemoryStream())
				{
					try
					{
						ituserEntry.Extract(ms);
						// Extract leaves the stream position at the end, so the stream is rewound
						// before parsing.
						ms.Seek(0, SeekOrigin.Begin);
						ituserXml.Load(ms);
					}
					catch (Exception)
					{
						errors.Add(String.Format("Cannot load XML file ituser.itx"));
						return null;
					}
				}

				XmlNode root = ituserXml.DocumentElement;
				XmlAttribute poiAttr = root.Attributes["poi"];
				if (poiAttr == null)
				{
					errors.Add(String.Format("No POI file definition found in file ituser.itx"));
					return null;
				}

				string poiFile = poiAttr.Value;

				ZipEntry poiEntry = itmZip[poiFile];
				if (poiEntry == null)
				{
					errors.Add(String.Format("ITM ZIP file doesn't contain POI file {0}", poiFile));
					return null;
				}

				// sometimes files get stored in the ITM archive with trailing null characters
				poiEntry.FileName = poiEntry.FileName.TrimEnd(new char[] { '\0' });


				string tempPath = Path.GetTempPath();
				// Both the name from the XML and the trimmed entry name are checked, because
				// extraction writes under the entry name while tempFile is built from the XML
				// name.
				if (!IsInsideFolder(tempPath, poiFile) || !IsInsideFolder(tempPath, poiEntry.FileName))
				{
					errors.Add(String.Format("POI file {0} lies outside of the extraction folder", poiFile));
					return null;
				}
				tempFile = Path.Combine(tempPath, poiFile);
				try
				{
					poiEntry.Extract(tempPath, ExtractExistingFileAction.OverwriteSilently);
				}
				catch (Exception)
				{
					errors.Add(String.Format("Cannor extract POI file {0} from ITM ZIP file", poiFile));
					// Removes any partly written file before returning.
					if (File.Exists(tempFile))
						File.Delete(tempFile);
					return null;
				}
			}

			if (tempFile == null || !File.Exists(tempFile))
			{
				errors.Add(String.Format("ITM ZIP file: cannot find POI file {0} after extraction", tempFile));
				return null;
			}

			SQLiteBase poiDB = new SQLiteBase(tempFile);

			Track track = new Track();

			// The finally block closes the database and deletes the temp file on every exit from
			// the query, including the null-result return and any cast exception.
			try
			{

				string cmd = String.Format("SELECT b.fGPSTime1, b.fGPSTime2, a.fLatitude, a.fLongitude, a.fAltitude FROM {0} a, {1} b WHERE a.fZero = 0 AND a.fID = b.fID", "WP", "GPSLog");
				DataTable dt = poiDB.ExecuteQuery(cmd);
				if (dt == null)
				{
					errors.Add(String.Format("POI file {0}: SQL data query failed!", tempFile));
					return null;
				}

				foreach (DataRow dr in dt.Rows)
				{
					// column fGPSTime1: high 32 bits of GPS time stamps in FILETIME format  (time stamp starts 1.1.1601)
					// column fGPSTime2: low 32 bits of the same 


					ulong high = BitConverter.ToUInt32(BitConverter.GetBytes((Int32)dr.ItemArray[0]), 0);
					ulong low = BitConverter.ToUInt32(BitConverter.GetBytes((Int32)dr.ItemArray[1]), 0);

					// The byte round trips above reinterpret each Int32 as its unsigned bits,
					// because a direct cast of a negative Int32 to ulong would sign-extend and
					// fill the high word. Example: high 1 and low -1 give low 4294967295, so the
					// combined value is 0x1FFFFFFFF.
					DateTime dateTime = DateTime.FromFileTimeUtc((long)((high << 32) | low));
					// These casts require the columns to come back as boxed Single values. Any
					// other boxed type throws InvalidCastException, and the finally cleanup still
					// runs.
					double latitude = (float)dr.ItemArray[2];
					double longitude = (float)dr.ItemArray[3];
					double altitude = (float)dr.ItemArray[4];

					TrackPoint tp = new TrackPoint();
					tp.dateTime = dateTime;
					tp.pos = new Position(latitude, longitude);
					tp.altitude = altitude;

					track.AddPoint(tp);
				}
			}
			finally
			{
				if (poiDB != null)
					poiDB.CloseDatabase();

				if (File.Exists(tempFile))
					File.Delete(tempFile);
			}

			if (track.Count <= 0)
			{
				errors.Add(String.Format("POI file {0}: no trackpoints found!", tempFile));
				return null;
			}

			TrackSet tset = new TrackSet();
			tset.Format = TrackFormat.ITRAVEL_ITM;
			tset.AddTrack(track);

			return tset;
		}
	}
}
