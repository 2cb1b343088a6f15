/*
 * Reads and writes track logs stored as fixed 16-byte binary records, and offers helpers for
 * fixed-width byte and text fields. Decode loads a whole stream into memory and tries three format
 * checks in order. The first check that matches decides the decoder, and any failure becomes null.
 * TrackDecode splits a block of records into tracks at start-flagged points. TrackEncode and
 * TrackEncodePoi write points back through TrackPointEncode, which moves a shared write position
 * forward by one CopyFromTo call per field.
 */
namespace FENVERIA
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;

    /**
     * GpsTrackKeeper file support.
     * It has two purposes:
     * 1. import GpsTrackKeeper files
     * 2. export tracks as GpsTrackKeeper files
     */
    public class FileTK
    {
        /// <summary>
        /// Size of one encoded point: 2 flag bytes, 4 time bytes, 4 latitude bytes, 4 longitude
        /// bytes and 2 altitude bytes. This is what TrackPointEncode writes and the step
        /// TrackDecode uses.
        /// </summary>
        internal const int trackPointBytes = 16;

        internal static byte[] FillBytes(byte b, int len)
        {
            byte[] x = new byte[len];
            for (int i = 0; i < len; i++)
                x[i] = b;
            return x;
        }


        /// <summary>
        /// Cuts s to len characters and pads the rest with b. Each char keeps only its low 8 bits.
        /// Example: ("AB", 0, 4) gives 0x41 0x42 0 0.
        /// </summary>
        internal static byte[] CopyFillBytes(string s, byte b, int len)
        {
            byte[] x = new byte[len];
            int k = (s.Length > len ? len : s.Length);
            for (int i = 0; i < k; i++)
                x[i] = (byte)(s[i]);
            for (int i = k; i < len; i++)
                x[i] = b;
            return x;
        }


        /// <summary>
        /// Applies the same cut-or-pad rule to raw bytes, so the result is always exactly len bytes
        /// long.
        /// </summary>
        internal static byte[] CopyFillBytes(byte[] bytes, byte b, int len)
        {
            byte[] x = new byte[len];
            int k = (bytes.Length > len ? len : bytes.Length);
            for (int i = 0; i < k; i++)
                x[i] = bytes[i];
            for (int i = k; i < len; i++)
                x[i] = b;
            return x;
        }


        /// <summary>
        /// Writes src at dstPos and moves dstPos past it, so calls in a row lay fields end to end.
        /// Returns the count written. CopyTo throws if dst lacks room.
        /// </summary>
        internal static long CopyFromTo(byte[] src, byte[] dst, ref long dstPos)
        {
            src.CopyTo(dst, dstPos);
            dstPos += src.LongLength;
            return src.LongLength;
        }


        /// <summary>
        /// Stops at the first zero byte. If there is none, all maxBytes bytes become the string.
        /// </summary>
        internal static string GetAsciiString(byte[] data, int offset, int maxBytes)
        {
            int i = 0;
            for (; i < maxBytes; i++)
            {
                if (data[offset + i] == 0)
                    break;
            }
            if (i == 0)
                return "";
            return ASCIIEncoding.ASCII.GetString(data, offset, i);
        }


        /// <summary>
        /// Decodes all maxBytes as UTF-16 little-endian without a byte-order mark, then strips
        /// trailing NUL padding.
        /// </summary>
        internal static string UnicodeDecode(byte[] data, int offset, int maxBytes)
        {
            UnicodeEncoding unicoder = new UnicodeEncoding(false, false, false);
            string s = unicoder.GetString(data, offset, maxBytes);
            return s.TrimEnd(new char[] { (char)0 });
        }


        /// <summary>
        /// Drops the last character until the UTF-16 bytes fit. Example: "Hello" with maxBytes 6
        /// needs 10 bytes, then 8, then "Hel" fits at 6. The result is that exact length, not
        /// padded to maxBytes.
        /// </summary>
        internal static byte[] UnicodeEncode(string s, int maxBytes)
        {
            UnicodeEncoding unicoder = new UnicodeEncoding(false, false, false);
            for (; ; )
            {
                int len1 = s.Length;
                int len2 = unicoder.GetByteCount(s.ToCharArray(), 0, len1);
                if (len2 <= maxBytes || len1 == 0)
                {
                    byte[] x = new byte[len2];
                    unicoder.GetBytes(s, 0, len1, x, 0);
                    return x;
                }
                s = s.Substring(0, len1 - 1);
            }
        }


        internal static TrackSet TrackDecode(byte[] data, int offset, int length, DeviceInfo devInfo, bool onlyOneTrack)
        {
            TrackSet res = new TrackSet();
            Track track =  new Track(devInfo.logVersion, devInfo.name, devInfo.info, devInfo.serial, devInfo.swVersion, devInfo.hwVersion, devInfo.flashID);
            bool useTemp = false;  // gpsTK2-Format differs from gpsTK3-Format

            // Only whole 16-byte records are read. Trailing bytes shorter than a record are
            // ignored.
            for (int pos = offset; pos + trackPointBytes <= offset + length; pos += trackPointBytes)
            {
                TrackPoint tp = new TrackPoint();
                // Flags are little-endian. Bit 0 marks a start, bit 1 a waypoint and bit 2
                // over-speed. In the other layout, bits 2-6 hold a 5-bit temperature and bits 7-15
                // a 9-bit pressure.
                UInt16 flags = (UInt16)((data[pos + 1] << 8) | data[pos + 0]);
                bool isStartPoint = ((flags & 1) != 0) || (pos == 0);
                tp.isWaypoint = ((flags & 2) != 0);

                int tempByte = (flags & 0x007C) >> 2;
                int preByte = (flags & 0xFF80) >> 7;
                if (!useTemp)  // gpsTK3-Format
                {
                    // The 0x0078 mask leaves out bit 2, so the over-speed flag alone never
                    // switches layout. Any nonzero temperature bits 3-6 or pressure bits switch
                    // this point and all later ones, while earlier points keep the first reading.
                    if ((((flags & 0x0078) >> 2) != 0) || (preByte != 0))
                        useTemp = true;
                }

                if (useTemp)  // gpsTK2-Format
                {
                    tp.isOverSpeedPoint = false;
                    // Temperature is stored in 2-degree steps from -10, and pressure as an offset
                    // from 589. Example: tempByte 15 gives 20, and preByte 424 gives 1013.
                    tp.temperature = tempByte * 2 - 10;
                    tp.airPressure = preByte + 589;
                }
                else  // gpsTK3-Format
                {
                    tp.isOverSpeedPoint = ((flags & 4) != 0);
                    tp.temperature = 0.0;
                    tp.airPressure = 0.0;
                }

                // From the low bit up: 6 bits seconds, 6 minutes, 5 hours, 5 day, 4 month, then 6
                // bits of years since 2000, which covers 2000 to 2063.
                UInt32 packedTime = ((UInt32)data[pos + 5] << 24) | ((UInt32)data[pos + 4] << 16) | ((UInt32)data[pos + 3] << 8) | (UInt32)data[pos + 2];
                int sec = (int)((packedTime & 0x0000003F) >> 0);
                int min = (int)((packedTime & 0x00000FC0) >> 6);
                int hour = (int)((packedTime & 0x0001F000) >> 12);
                int day = (int)((packedTime & 0x003E0000) >> 17);
                int month = (int)((packedTime & 0x03C00000) >> 22);
                int year = (int)((packedTime & 0xFC000000) >> 26) + 2000;
                // The DateTime constructor throws on impossible fields such as month 0 or day 0.
                tp.dateTime = new DateTime(year, month, day, hour, min, sec, DateTimeKind.Utc);

                // Coordinates are degrees times 1e7, held as signed 32-bit ints. For example,
                // 481234560 reads as 48.123456.
                double lat = (double)BitConverter.ToInt32(data, pos + 6) / 1e7;
                double lng = (double)BitConverter.ToInt32(data, pos + 10) / 1e7;
                tp.pos = new Position(lat, lng);

                tp.altitude = BitConverter.ToInt16(data, pos + 14);

                // The first point opens a track. A start flag opens a new one unless onlyOneTrack
                // is set. A non-empty track is added to res before the switch, and the last one is
                // added after the loop.
                bool newTrack = false;
                if ((res.Count == 0) && (track.Count == 0))
                    newTrack = true;
                if (isStartPoint && (!onlyOneTrack))
                    newTrack = true;

                if (newTrack && (track.Count > 0))
                {
                    res.AddTrack(track);
                    track = new Track(devInfo.logVersion, devInfo.name, devInfo.info, devInfo.serial, devInfo.swVersion, devInfo.hwVersion, devInfo.flashID);
                }

                track.AddPoint(tp);
            }

            if (track.Count > 0)
                res.AddTrack(track);

            return res;
        }


        /// <summary>
        /// Writes track[tpIdx] as one 16-byte record at pos and moves pos forward, so buf needs 16
        /// free bytes there.
        /// </summary>
        internal static void TrackPointEncode(Track track, int tpIdx, bool isStartPoint, byte[] buf, ref long pos)
        {
            TrackPoint tp = track[tpIdx];
            UInt16 tempByte = 0;
            UInt16 preByte = 0;
            // Version "1.0" keeps the temperature and pressure bits zero. Example: 21.3 rounds to
            // 21, and (21+10)/2 = 15. Pressure 1013.2 gives 424. Values below -10 or 589 are
            // clamped first.
            if (track.LogVersion != "1.0")
            {
                tempByte = (UInt16)(((int)(Math.Round(Math.Max(tp.temperature, -10.0))) + 10) / 2);
                preByte = (UInt16)((int)(Math.Round(Math.Max(tp.airPressure, 589.0))) - 589);
            }

            // Bit 2 is shared by the over-speed flag and the low temperature bit, so both are ORed
            // into it.
            UInt16 flags = (UInt16)((isStartPoint ? (UInt16)(1) : (UInt16)(0))
                         | (tp.isWaypoint ? (UInt16)(2) : (UInt16)(0))
                         | (tp.isOverSpeedPoint ? (UInt16)(4) : (UInt16)(0))
                         | (UInt16)((tempByte << 2) & 0x007C) | (UInt16)((preByte << 7) & 0xFF80));
            FileTK.CopyFromTo(BitConverter.GetBytes(flags), buf, ref pos);

            // Uses the same bit layout that TrackDecode reads, with each field masked to its
            // width.
            UInt32 packedTime = (UInt32)((((tp.dateTime.Year - 2000) << 26) & 0xFC000000) | ((tp.dateTime.Month << 22) & 0x03C00000) | ((tp.dateTime.Day << 17) & 0x003E0000) | ((tp.dateTime.Hour << 12) & 0x0001F000) | ((tp.dateTime.Minute << 6) & 0x00000FC0) | (tp.dateTime.Second & 0x0000003F));
            FileTK.CopyFromTo(BitConverter.GetBytes(packedTime), buf, ref pos);

            Int32 lat = (Int32)(Math.Round(tp.pos.LatDeg() * 1e7));
            FileTK.CopyFromTo(BitConverter.GetBytes(lat), buf, ref pos);

            Int32 lng = (Int32)(Math.Round(tp.pos.LngDeg() * 1e7));
            FileTK.CopyFromTo(BitConverter.GetBytes(lng), buf, ref pos);

            Int16 alt = (Int16)(Math.Round(tp.altitude));
            FileTK.CopyFromTo(BitConverter.GetBytes(alt), buf, ref pos);
        }


        /// <summary>
        /// Only the first point gets the start flag, so the track decodes back as one track.
        /// </summary>
        internal static void TrackEncode(Track track, byte[] buf, ref long pos)
        {
            for (int i = 0; i < track.Count; i++)
                FileTK.TrackPointEncode(track, i, i == 0, buf, ref pos);
        }


        /// <summary>
        /// Writes only waypoints, in track order, and gives none of them the start flag.
        /// </summary>
        internal static void TrackEncodePoi(Track track, byte[] buf, ref long pos)
        {
            for (int i = 0; i < track.Count; i++)
            {
                if (!track[i].isWaypoint)
                    continue;
                FileTK.TrackPointEncode(track, i, false, buf, ref pos);
            }
        }


        /**
         * returns null means unsupported file format or invalid file
         * returns empty TrackSet means no track points inside
         */
        public static TrackSet Decode(Stream stream)
        {
            // Length needs a seekable stream, and the whole content is read before any check. The
            // first matching check decides, and any exception ends in null.
            try
            {
                long fileLength = stream.Length;
                byte[] buf = new byte[fileLength];
                Utils.ReadWholeArray(stream, buf);
                if (FileTK1.MagicOK(buf))
                    return FileTK1.Decode(buf);
                if (FileTK2.MagicOK(buf))
                    return FileTK2.Decode(buf);
                if (FileTK3.MagicOK(buf))
                    return FileTK3.Decode(buf);
            }
            catch { }

            return null;
        }


        public static TrackSet Decode(string filename)
        {
            TrackSet res = null;
            try
            {
                // Opens the file read-only. Failure to open also gives null, and the using block
                // closes the file.
                using (Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read))
                {
                    res = FileTK.Decode(stream);
                }
            }
            catch
            {
                res = null;
            }
            return res;
        }
    }
}
