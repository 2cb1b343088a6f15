/*
 * Reads and writes a binary track log made of a fixed 1024-byte header that starts with an ASCII
 * magic string, then the point data of every saved track back to back, then one 24-byte footer
 * entry per track. Encode builds the whole file in one buffer and records each track's start
 * offset in its footer entry. GetHeader checks the magic and sizes, parses the header at fixed
 * offsets and reads the footer entries from the address stored at offset 140. Decode, GetInfo and
 * GetWaypoints all rely on GetHeader, and Decode passes the bytes between header and footer to
 * TrackDecode.
 */
using Fraction2;
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace FENVERIA {
	public class FileTK1 : FileTK {
		/// <summary>
		/// Exactly 16 characters, so it fills the 16-byte magic field at offset 0 with no padding.
		/// </summary>
		public const string MagicString = "EvmetixLogFormat";

		public const int HeaderLength = 1024;
		/// <summary>
		/// One footer entry holds four 4-byte unsigned values and one 8-byte double, in the order
		/// Encode writes them.
		/// </summary>
		public const int FooterLength = 24;

		public struct TK1_Header {
			public string logVersion;
			public string swVersion;
			public string hwVersion;
			public string flashID;

			public UInt16 dataLength;

			public string deviceName;
			public string deviceInfo;
			public string deviceSerial;

			public DateTime exportTime;

			public UInt32		trInfoAddr;
			public UInt32		numTracks;

			public List<TK1_TrackInfo> trackInfoList;
		}

		/// <summary>
		/// One parsed footer entry; baseAddr is the entry's own byte offset in the buffer, not
		/// where the track's points start.
		/// </summary>
		public struct TK1_TrackInfo {
			public int baseAddr;
			public UInt32	trackNum;
			public UInt32	dataAddr;
			public UInt32	numPoints;
			public UInt32	duration;
			public double	distance;
		}

		/// <summary>
		/// Only the first 16 bytes are compared, so a passing buffer may still be too short for a
		/// full header.
		/// </summary>
		public static bool MagicOK(byte[] buf) {
			string s = FileTK.GetAsciiString(buf, 0, 16);
			return (MagicString.Equals(s));
		}

		public static byte[] Encode(TrackSet ts, byte[] trackData, int saveTrIdx) {
			//
			//	trackData is supposed to be the track data 
			//	and contains only trackpoint data for the whole tracklist (16 byte per point)
			//	If trackData is provided, it will simply be written to the "track data" 
			//	section in the resulting file. No additional encoding will be done.
			//
			//	If trackData == null, track data will be encoded to the returned byte array.
			//
			//	If saveTrIdx == -1, all tracks in ts will be saved to the TK file
			//
			//	If saveTrIdx >= 0, only the track in ts with index saveTrIdx will be saved to the returned data
			//
			if (ts.Count <= 0) {
				// Empty set gives null; the stream overload turns this into false.
				return null;
			}

			int startIdx, endIdx, numTracksToSave;
			if (saveTrIdx < 0) {
				startIdx = 0;
				endIdx = ts.Count - 1;
				numTracksToSave = ts.Count;
			} else {
				startIdx = saveTrIdx;
				endIdx = saveTrIdx;
				numTracksToSave = 1;
			}

			int numTKPoints = 0;
			for (int k = startIdx; k <= endIdx; k++) {
				numTKPoints += ts[k].Count;
			}

			// Header plus points is also where the footer starts, so it is written at offset 140
			// and read back as trInfoAddr. If trackPointBytes is 16 and two tracks of 10 and 5
			// points are saved, this is 1024 + 240 = 1264, and fileLength adds 2 × 24 for 1312.
			long dataLength = HeaderLength + (numTKPoints * trackPointBytes);
			long fileLength = HeaderLength + (numTKPoints * trackPointBytes) + (numTracksToSave * FooterLength);

			Track first = ts[startIdx];

			byte[] buf = new byte[fileLength];
			long offset = 0;

			// Chunk Version
			CopyFromTo(FileTK.CopyFillBytes(MagicString, 0, 16), buf, ref offset);

			float logVersion;
			// Versions are parsed with the invariant culture; an unparseable log version falls
			// back to 2.0, software and hardware versions to 0.
			if (!float.TryParse(first.LogVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out logVersion)) {
				logVersion = 2.0f;
			}

			CopyFromTo(BitConverter.GetBytes(Convert.ToSingle(logVersion)), buf, ref offset);

			float swVersion;
			if (!float.TryParse(first.SwVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out swVersion)) {
				swVersion = 0.0f;
			}

			CopyFromTo(BitConverter.GetBytes(Convert.ToSingle(swVersion)), buf, ref offset);

			float hwVersion;
			if (!float.TryParse(first.HwVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out hwVersion)) {
				hwVersion = 0.0f;
			}
			CopyFromTo(BitConverter.GetBytes(Convert.ToSingle(hwVersion)), buf, ref offset);
			// FlashID is read as hexadecimal; an empty ID is stored as 0xFFFF, and text that is
			// not hex throws from Encode.
			CopyFromTo(BitConverter.GetBytes(Convert.ToUInt16((first.FlashID == "" ? "FFFF" : first.FlashID), 16)), buf, ref offset);

			// Chunk Data
			CopyFromTo(BitConverter.GetBytes(Convert.ToUInt16(16)), buf, ref offset); // Data Type -- Always 16 for GPS track data
			CopyFromTo(BitConverter.GetBytes(Convert.ToInt32(numTKPoints)), buf, ref offset);

			// Four zero bytes fill offsets 36 to 39, so the device name lands at offset 40 where
			// GetHeader reads it.
			buf[offset++] = 0;
			buf[offset++] = 0;
			buf[offset++] = 0;
			buf[offset++] = 0;

			CopyFromTo(FileTK.CopyFillBytes(first.DeviceName, 0, 20), buf, ref offset);
			CopyFromTo(FileTK.CopyFillBytes(first.DeviceInfo, 0, 20), buf, ref offset);
			CopyFromTo(FileTK.CopyFillBytes(first.DeviceSerial, 0, 40), buf, ref offset);

			DateTime ed = first.ExportTime;
			// The timestamp is 19 characters padded to 20; GetHeader parses it back with the same
			// pattern.
			CopyFromTo(FileTK.CopyFillBytes(ed.ToString("yyyy_MM_dd_HH:mm:ss", CultureInfo.InvariantCulture), 0, 20), buf, ref offset);

			CopyFromTo(BitConverter.GetBytes(Convert.ToUInt32(dataLength)), buf, ref offset); // Data Length Address
			CopyFromTo(BitConverter.GetBytes(Convert.ToUInt32(numTracksToSave)), buf, ref offset); // Number of Tracks

			// Header fields end at offset 148, and 876 zero bytes bring it to exactly 1024.
			CopyFromTo(FileTK.FillBytes(0, 876), buf, ref offset); // Padding

			// data chunk
			long[] trackAddr = new long[numTracksToSave];
			if (trackData != null) {
				// TrackData has been provided, as we may hopefully assume has already been encoded to simple TK1 data format
				if (trackData.Length != numTKPoints * trackPointBytes) {
					// Corrupt trackData
					return null;
				}
				// Offsets are worked out from each track's Count, so trackData must hold the
				// tracks' points concatenated in the same order as startIdx to endIdx.
				long offset2 = offset;
				for (int j = startIdx; j <= endIdx; j++) {
					trackAddr[j - startIdx] = offset2;
					offset2 += ts[j].Count * trackPointBytes;
				}
				CopyFromTo(trackData, buf, ref offset); // No encoding
			} else {
				for (int j = startIdx; j <= endIdx; j++) {
					trackAddr[j - startIdx] = offset;
					// TrackEncode advances offset past the track it wrote, so the next track's
					// address is taken after it.
					FileTK.TrackEncode(ts[j], buf, ref offset);
				}
			}

			// footer
			for (int j = startIdx; j <= endIdx; j++) {
				// Each entry stores the track's index in ts, its data offset, point count,
				// whole-second duration and distance divided by 1000, giving 24 bytes.
				CopyFromTo(BitConverter.GetBytes(Convert.ToUInt32(j)), buf, ref offset);
				CopyFromTo(BitConverter.GetBytes(Convert.ToUInt32(trackAddr[j - startIdx])), buf, ref offset);
				CopyFromTo(BitConverter.GetBytes(Convert.ToUInt32(ts[j].Count)), buf, ref offset);
				CopyFromTo(BitConverter.GetBytes(Convert.ToUInt32(ts[j].Duration.TotalSeconds)), buf, ref offset);
				CopyFromTo(BitConverter.GetBytes(Convert.ToDouble(ts[j].Distance / 1000.0)), buf, ref offset);
			}
			return buf;
		}

		/// <summary>
		/// Writes the whole buffer at the stream's current position; false only when Encode
		/// returned null.
		/// </summary>
		public static bool Encode(Stream fs, TrackSet ts, int trIdx) {
			//
			//	If trIdx == -1, all tracks in ts will be saved to the TK file
			//
			//	If trIdx >= 0, only the track in ts with index trIdx will be saved to the TK file
			//
			byte[] data = FileTK1.Encode(ts, null, trIdx);
			if (data == null) {
				return false;
			}
			fs.Write(data, 0, data.Length);
			return true;
		}

		private static bool GetHeader(byte[] buf, out TK1_Header header) {
			header = new TK1_Header();

			string magicString = GetAsciiString(buf, 0, 16);

			if (!MagicString.Equals(magicString)) {
				// No TK1 file
				return false;
			}

			if (buf.Length < HeaderLength) {
				return false;
			}

			// Floats are turned back into strings with fixed decimals, so 2 becomes "2.0" and a
			// software version 1.5 becomes "1.500".
			header.logVersion = BitConverter.ToSingle(buf, 16).ToString("0.0", CultureInfo.InvariantCulture);
			header.swVersion = BitConverter.ToSingle(buf, 20).ToString("0.000", CultureInfo.InvariantCulture);
			header.hwVersion = BitConverter.ToSingle(buf, 24).ToString("0.000", CultureInfo.InvariantCulture);
			// Printed as four hex digits, so 0xFFFF reads back as "FFFF", matching the hex parse
			// in Encode.
			header.flashID = BitConverter.ToUInt16(buf, 28).ToString("X4", CultureInfo.InvariantCulture);
			header.dataLength = BitConverter.ToUInt16(buf, 30);
			header.deviceName = FileTK.GetAsciiString(buf, 40, 20);
			header.deviceInfo = FileTK.GetAsciiString(buf, 60, 20);
			header.deviceSerial = FileTK.GetAsciiString(buf, 80, 40);
			string dt = FileTK.GetAsciiString(buf, 120, 20);
			// A malformed date throws here; Decode(Stream) and GetInfo catch it, Decode(byte[])
			// does not.
			header.exportTime = DateTime.ParseExact(dt, "yyyy'_'MM'_'dd_HH':'mm':'ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);

			header.trInfoAddr = BitConverter.ToUInt32(buf, 140);
			header.numTracks = BitConverter.ToUInt32(buf, 144);
			// Rejects zero tracks and buffers shorter than the header plus one footer entry per
			// track.
			if ((header.numTracks <= 0) || (buf.Length < HeaderLength + (header.numTracks * FooterLength))) {
				return false;
			}

			header.trackInfoList = new List<TK1_TrackInfo>();

			for (int i = 0; i < header.numTracks; i++) {
				TK1_TrackInfo trackInfo = new TK1_TrackInfo();

				// Entry i starts 24 × i bytes after the footer address, with fields at +0, +4, +8,
				// +12 and +16.
				trackInfo.baseAddr = (int)header.trInfoAddr + (i * FileTK1.FooterLength);

				trackInfo.trackNum = BitConverter.ToUInt16(buf, trackInfo.baseAddr);
				trackInfo.dataAddr = BitConverter.ToUInt16(buf, trackInfo.baseAddr + 4);
				trackInfo.numPoints = BitConverter.ToUInt16(buf, trackInfo.baseAddr + 8);
				trackInfo.duration = BitConverter.ToUInt16(buf, trackInfo.baseAddr + 12);
				trackInfo.distance = BitConverter.ToDouble(buf, trackInfo.baseAddr + 16);

				header.trackInfoList.Add(trackInfo);
			}

			return true;
		}

		public static TrackSet Decode(byte[] buf) {
			TK1_Header header;
			if (!GetHeader(buf, out header)) {
				return null;
			}

			DeviceInfo di = new DeviceInfo();

			di.logVersion = header.logVersion;
			di.swVersion = header.swVersion;
			di.hwVersion = header.hwVersion;
			di.flashID = header.flashID;
			di.name = header.deviceName;
			di.info = header.deviceInfo;
			di.serial = header.deviceSerial;

			// Point data runs from the end of the header up to the footer, so with trInfoAddr 1264
			// its length is 240 bytes.
			TrackSet ts = TrackDecode(buf, FileTK1.HeaderLength, (int)header.trInfoAddr - FileTK1.HeaderLength, di, false);
			if (ts == null) {
				return null;
			}

			ts.Format = TrackFormat.TK1;
			ts.ExportTime = header.exportTime;
			ts.DeviceInfo = di;

			return ts;
		}

		/// <summary>
		/// The buffer is sized from stream.Length, and any failure, including a stream with no
		/// length, yields null.
		/// </summary>
		public static TrackSet Decode(Stream stream) {
			try {
				long filelen = stream.Length;
				byte[] buf = new byte[filelen];
				Utils.ReadWholeArray(stream, buf);
				return Decode(buf);
			} catch { }
			return null;
		}

		/// <summary>
		/// Returns null rather than an empty list when decoding fails or there are no tracks.
		/// </summary>
		public static List<TKPoi> GetWaypoints(Stream stream) {
			List<TKPoi> pois = new List<TKPoi>();
			try {
				TrackSet ts = Decode(stream);
				if (ts == null || ts.Count <= 0) {
					return null;
				}

				foreach (Track track in ts) {
					foreach (TrackPoint tp in track) {
						if (tp.isWaypoint) {
							TKPoi poi = new TKPoi();
							poi.pos = tp.pos;
							poi.altitude = tp.altitude;
							// Names number waypoints by how many were found so far, across all
							// tracks: "Waypoint 0", "Waypoint 1", and so on.
							poi.name = "Waypoint " + pois.Count.ToString();
							poi.symbol = 0;
							pois.Add(poi);
						}
					}
				}

				return pois;
			} catch { }
			return null;
		}

		/// <summary>
		/// Only the header is parsed; the track data is not decoded, and null comes back for an
		/// unreadable file or bad header.
		/// </summary>
		public static TrackFileInfo GetInfo(string filename) {
			TrackFileInfo tfi = new TrackFileInfo();

			try {
				long filelen;
				byte[] buf;
				TK1_Header header;

				using (Stream fs = File.Open(filename, FileMode.Open, FileAccess.Read)) {
					filelen = fs.Length;
					buf = new byte[filelen];
					Utils.ReadWholeArray(fs, buf);

					if (!GetHeader(buf, out header)) {
						return null;
					}
				}

				tfi.trackCount = (int)header.numTracks;

				tfi.fileType = "EvmeTix TK1 File";
				tfi.waypoints = -1;

				// Per-track entries are placeholders: the start time is the current time and
				// waypoint counts are -1, as nothing is read from the track data.
				for (int i = 0; i < tfi.trackCount; i++) {
					TrackInfo ti = new TrackInfo();
					ti.startTime = DateTime.Now;
					ti.comment = "";
					ti.waypoints = -1;

					tfi.trackInfo.Add(ti);
				}
			} catch {
				return null;
			}
			return tfi;
		}
	}
}
