/*
 * Converts between a track and a fixed-layout binary format: a 1024-byte header followed by
 * 16-byte waypoint records. Encode writes the header field by field through a running position and
 * hands the waypoint area to the shared FileTK encoder. GetHeader reads the same offsets back and
 * rejects buffers without the magic string, and both Decode and GetInfo rely on it for that check.
 * Decode rebuilds a TrackSet and copies the header's comment and time zone into each track, while
 * GetInfo reads only the header to summarise a file. Decode(Stream), GetWaypoints and GetInfo turn
 * any exception into a null result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace FENVERIA
{
    // Routines to read and write Columbus .tkx files
    public class FileTK3 : FileTK
    {
        /// <summary>
        /// Occupies the first 16 bytes of the header; Encode pads it with 0x00 to that width, and
        /// MagicOK and GetHeader compare those bytes read as ASCII.
        /// </summary>
        public const string MagicString = "EvmetixLogTk3";
        /// <summary>
        /// Waypoint records start at this offset, so an encoded track of n points takes 1024 + 16 *
        /// n bytes.
        /// </summary>
        public const int HeaderLength = 1024;

        // 1k header
        // ------------------------------------------------------------
        // 00    string mission ID (off = 0) -  EvmetixLogTk3
        // 16    float Log format version (0x10) - 2.0
        // 20    float sw version
        // 24    float hw version
        // 28    unsignedshort flash ID (read only)
        // 30    char[20] ODM name (null terminated)
        // 50    char[20] Info string (null terminated)
        // 70    char[40] Serial number (null terminated)
        // 110    char[20] exportTime, '2011_09_28_14:38:31' (local time)
        // 130    unsicode LogName [300]
        // 430    int timezone (GMT offset plus or minus) ....3 bytes int  +-,hh,mm
        // 433    string dtStartTime       ......................2011-09-28T14:10:53Z+02:00 started recording time UTC
        // 463    string dtEndTime         ......................2011-09-28T15:26:45Z+02:00
        // 493    dword Waypoint count
        // 497    unused (527 bytes)
        // ------------------------------------------------------------
        // 1k      waypoint structs start (each WPT is 0x10 = 16 bytes long)

        public struct TK3_Header
        {
            public string logVersion;        // float Log format version
            public string swVersion;         // float sw version
            public string hwVersion;         // float hw version
            public string flashID;           // unsignedshort flash ID
            public ushort dataLength;        // data length
            public string deviceName;        // char[20] ODM name (null terminated)
            public string deviceInfo;        // char[20] Info string (null terminated)
            public string deviceSerial;      // char[40] Serial number (null terminated)
            public DateTime exportTime;      // char[20] '2010_05_16_08:29:29' (local time)
            public string comment;           // unsicode LogName [300] inluding padding zeros
            public TimeSpan timeZoneOffset;  // timezone offset as timeSpan (GMT offset plus or minus) 3 bytes hh,mm
            /// <summary>
            /// Parsed with DateTimeStyles.AdjustToUniversal, so the stored value is UTC even though
            /// the text carries a local time and offset.
            /// </summary>
            public DateTime firstWaypointTime; // string dtStartTime  .......2011-09-28T14:10:53Z+02:00 UTC
            public DateTime lastWaypointTime;  // string dtEndTime   .......2011-09-28T15:26:45Z+02:00 UTC
            public uint waypointCount;       // dword Waypoint count
        }

        /// <summary>
        /// Checks only the magic bytes without parsing anything else; GetHeader repeats the same
        /// test before reading fields.
        /// </summary>
        public static bool MagicOK(byte[] buf)
        {
            string magic = GetAsciiString(buf, 0, 16);
            return FileTK3.MagicString.Equals(magic);
        }

        /// <summary>
        /// Returns null when the set is empty, idx is past the end, or the chosen track has no
        /// points, so callers get no partial header.
        /// </summary>
        public static byte[] Encode(TrackSet ts, int idx)
        {

            if (ts.Count <= 0 || idx >= ts.Count)
            {
                return null;
            }
            Track track = ts[idx];

            if (track.WaypointCount <= 0)
            {
                return null;
            }

            // For example, 100 waypoints give 1024 + 1600 = 2624 bytes.
            byte[] buf = new byte[HeaderLength + track.WaypointCount * 16];
            long pos = 0;
            // Header
            CopyFromTo(CopyFillBytes(FileTK3.MagicString, 0x00, 16), buf, ref pos);
            // An empty LogVersion is written as 2.0; the text is parsed with the invariant culture
            // so a '.' decimal separator works regardless of the machine's locale.
            CopyFromTo(BitConverter.GetBytes(Convert.ToSingle(track.LogVersion == "" ? "2.0" : track.LogVersion, CultureInfo.InvariantCulture)), buf, ref pos); 
            // Software and hardware versions are always written as 0, whatever the track holds.
            CopyFromTo(BitConverter.GetBytes(Convert.ToSingle(0)), buf, ref pos);
            CopyFromTo(BitConverter.GetBytes(Convert.ToSingle(0)), buf, ref pos);
            // FlashID is parsed as hexadecimal; an empty value becomes 0xFFFF.
            CopyFromTo(BitConverter.GetBytes(Convert.ToUInt16(track.FlashID == "" ? "FFFF" : track.FlashID, 16)), buf, ref pos);
            CopyFromTo(CopyFillBytes(track.DeviceName, 0x00, 20), buf, ref pos);
            CopyFromTo(CopyFillBytes(track.DeviceInfo, 0x00, 20), buf, ref pos);
            CopyFromTo(CopyFillBytes(track.DeviceSerial, 0x00, 40), buf, ref pos);
            DateTime et = track.ExportTime;
            // The 19-character timestamp fits the 20-byte field with one 0x00 left; GetHeader
            // parses the same underscore pattern.
            CopyFromTo(CopyFillBytes(et.ToString("yyyy_MM_dd_HH:mm:ss", CultureInfo.InvariantCulture), 0x00, 20), buf, ref pos);
            // After the widths 16+4+4+4+2+20+20+40+20+300, pos reaches 430, where the three time
            // zone bytes begin.
            CopyFromTo(CopyFillBytes(FileTK.UnicodeEncode(track.Comment, 300), 0x00, 300), buf, ref pos);

            // Time zone offset incl DST  hh, mm
            buf[pos++] = (byte)((track.TimeZoneOffset.TotalHours < 0) ? 0xff : 0x01);
            // The sign goes in the byte before this one, so hours and minutes are stored as
            // magnitudes: -05:30 becomes 0xFF, 5, 30, and GetHeader negates both parts for any
            // sign byte other than 0x01.
            buf[pos++] = (byte)Math.Abs(track.TimeZoneOffset.Hours);
            buf[pos++] = (byte)Math.Abs(track.TimeZoneOffset.Minutes);
            {
                // Adding the offset turns the stored time into local wall-clock time, and the zzz
                // suffix records that offset; GetHeader's AdjustToUniversal subtracts it again.
                // For example 12:10:53 with +02:00 is written as ...T14:10:53Z+02:00 and read back
                // as 12:10:53 UTC.
                DateTime ft = track.FirstWaypointTime + track.TimeZoneOffset;
                CopyFromTo(CopyFillBytes(new DateTimeOffset(DateTime.SpecifyKind(ft, DateTimeKind.Unspecified), track.TimeZoneOffset).ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'zzz", CultureInfo.InvariantCulture), 0x00, 30), buf, ref pos);
                DateTime lt = track.LastWaypointTime + track.TimeZoneOffset;
                CopyFromTo(CopyFillBytes(new DateTimeOffset(DateTime.SpecifyKind(lt, DateTimeKind.Unspecified), track.TimeZoneOffset).ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'zzz", CultureInfo.InvariantCulture), 0x00, 30), buf, ref pos);
                // The header count is written from the track's WaypointCount; GetInfo reports this
                // field without decoding the records.
                CopyFromTo(BitConverter.GetBytes(Convert.ToUInt32(track.WaypointCount)), buf, ref pos);
                // 497 + 527 fills the header to exactly 1024 bytes, so pos now equals
                // HeaderLength.
                CopyFromTo(FillBytes(0, 527), buf, ref pos);

                // Encode Tracks and Points of Interest
                FileTK.TrackEncodePoi(track, buf, ref pos);

                return buf;
            }
       }

        /// <summary>
        /// Returns false, writing nothing, when the byte encoding returns null; otherwise the whole
        /// buffer goes out in one Write call.
        /// </summary>
        public static bool Encode(Stream fs, TrackSet ts, int trIdx)
        {
            byte[] buf;
            buf = Encode(ts, trIdx);
            if (buf == null)
            {
                return false;
            }
            fs.Write(buf, 0, buf.Length);
            return true;
        }

        /// <summary>
        /// Returns false for a missing magic string or a buffer shorter than 1024 bytes; malformed
        /// date text makes ParseExact throw instead, which the callers that catch turn into null.
        /// </summary>
        private static bool GetHeader(byte[] buf, out TK3_Header header)
        {
            header = new TK3_Header();

            // Check Magic
            string magic = GetAsciiString(buf, 0, 16);
            if (!FileTK3.MagicString.Equals(magic))
            {
                return false;
            }
            // Header uses first 1KB
            if (buf.Length < HeaderLength)
            {
                return false;
            }
            // Parse header
            float logVersion = BitConverter.ToSingle(buf, 16);
            // Versions become one-decimal text, so 2.0f reads back as "2.0".
            header.logVersion = logVersion.ToString("0.0", CultureInfo.InvariantCulture);
            float swVersion = BitConverter.ToSingle(buf, 20);
            header.swVersion = swVersion.ToString("0.0", CultureInfo.InvariantCulture);
            float hwVersion = BitConverter.ToSingle(buf, 24);
            header.hwVersion = hwVersion.ToString("0.0", CultureInfo.InvariantCulture);
            ushort flashID = BitConverter.ToUInt16(buf, 28);
            // Formatted as four hex digits, e.g. 0xFFFF as "FFFF", matching the hex parsing in
            // Encode.
            header.flashID = flashID.ToString("X4", CultureInfo.InvariantCulture);
            header.deviceName = GetAsciiString(buf, 30, 20);
            header.deviceInfo = GetAsciiString(buf, 50, 20);
            header.deviceSerial = GetAsciiString(buf, 70, 40);
            string exportTimeStr = GetAsciiString(buf, 110, 20);
            // AssumeLocal treats the time as local, because this field has no offset of its own.
            header.exportTime = DateTime.ParseExact(exportTimeStr, "yyyy'_'MM'_'dd_HH':'mm':'ss",
                CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);

            header.comment = FileTK.UnicodeDecode(buf, 130, 300);

            byte b1 = buf[430];
            byte b2 = buf[431];
            byte b3 = buf[432];
            // Sign byte 0x01 means positive, anything else negative; 0xFF, 5, 30 gives -05:30.
            header.timeZoneOffset = new TimeSpan(0, (b1 == 0x01 ? 1 : -1) * b2, (b1 == 0x01 ? 1 : -1) * b3, 0);

            string dateTag1 = GetAsciiString(buf, 433, 30);
            // Underscores are turned into dashes so a date written as yyyy_MM_dd still matches the
            // dash pattern.
            dateTag1 = dateTag1.Replace('_', '-');
            header.firstWaypointTime = DateTime.ParseExact(dateTag1, "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'zzz",
                CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);

            string dateTag2 = GetAsciiString(buf, 463, 30);
            dateTag2 = dateTag2.Replace('_', '-');
            header.lastWaypointTime = DateTime.ParseExact(dateTag2, "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'zzz",
                CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);

            // Read from the header only; the number of records actually present in the buffer is
            // worked out by the track decoder.
            header.waypointCount = BitConverter.ToUInt32(buf, 493);

            return true;
        }

        public static TrackSet Decode(byte[] buf)
        {
            // Parse header
            TK3_Header header;
            if (!GetHeader(buf, out header))
            {
                return null;
            }

            DeviceInfo deviceInfo = new DeviceInfo();
            deviceInfo.logVersion = header.logVersion;
            deviceInfo.swVersion = header.swVersion;
            deviceInfo.hwVersion = header.hwVersion;
            deviceInfo.flashID = header.flashID;
            deviceInfo.name = header.deviceName;
            deviceInfo.info = header.deviceInfo;
            deviceInfo.serial = header.deviceSerial;

            // Only the bytes after the 1024-byte header are given to the shared decoder, along
            // with the device details read from the header.
            TrackSet ts = FileTK.TrackDecode(buf, FileTK3.HeaderLength, buf.Length - FileTK3.HeaderLength, deviceInfo, true);
            if (ts == null)
            {
                return null;
            }

            // The header holds one comment and one offset, so every decoded track receives the
            // same values.
            for (int i = 0; i < ts.Count; i++)
            {
                ts[i].Comment = header.comment;
                ts[i].TimeZoneOffset = header.timeZoneOffset;
            }
            ts.Format = TrackFormat.TK3;
            ts.ExportTime = header.exportTime;
            ts.DeviceInfo = deviceInfo;

            return ts;
        }

        /// <summary>
        /// The buffer is sized from stream.Length, and any exception while reading or decoding
        /// gives the same null result as a bad header.
        /// </summary>
        public static TrackSet Decode(Stream stream)
        {
            try
            {
                long fileLen = stream.Length;
                byte[] buf = new byte[fileLen];
                Utils.ReadWholeArray(stream, buf);
                return FileTK3.Decode(buf);
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Converts the points of the first decoded track into waypoint entries; null means nothing
        /// could be decoded or the set had no tracks.
        /// </summary>
        public static List<TKPoi> GetWaypoints(Stream stream)
        {
            List<TKPoi> poiLst = new List<TKPoi>();
            try
            {
                TrackSet ts = Decode(stream);
                if (ts == null || ts.Count <= 0)
                {
                    return null;
                }
                foreach (TrackPoint p in ts[0])
                {
                    TKPoi poi = new TKPoi();
                    poi.pos = p.pos;
                    poi.altitude = p.altitude;
                    // The count is taken before Add, so names run Waypoint 0, Waypoint 1, and so
                    // on.
                    poi.name = "Waypoint " + poiLst.Count.ToString();
                    poi.symbol = 0x00;  // TP
                    poiLst.Add(poi);
                }
                return poiLst;
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Reads the whole file but parses only the header, so counts and start time come from
        /// header fields; null covers a bad header, an unreadable file and any other exception.
        /// </summary>
        public static TrackFileInfo GetInfo(string filename)
        {
            TrackFileInfo info = new TrackFileInfo();
            try
            {
                long fileLen;
                byte[] buf;
                using (Stream fs = File.Open(filename, FileMode.Open, FileAccess.Read))
                {
                    fileLen = fs.Length;
                    buf = new byte[fileLen];
                    Utils.ReadWholeArray(fs, buf);
                    TK3_Header header;
                    if (!GetHeader(buf, out header))
                    {
                        return null;
                    }

                    // Always one track, whatever the header holds.
                    info.trackCount = 1;    // TK3 has only one track
                    info.fileType = "EvmeTix TK3 File";
                    info.waypoints = (int)header.waypointCount;
                    
                    TrackInfo ti = new TrackInfo();
                    ti.startTime = header.firstWaypointTime;
                    ti.comment = header.comment;
                    ti.waypoints = (int)header.waypointCount;

                    info.trackInfo.Add(ti);

                }
            }
            catch
            {
                return null;
            }
            return info;
        }
    }
}
