/*
 * Converts one track to and from the TK2 binary layout: a fixed 1024-byte header followed by point
 * records. The header holds the magic text, versions, flash ID, device strings, export time, a
 * UTF16 comment, the time zone, the first point time and counts. The point records are written and
 * read by the inherited TrackEncode and TrackDecode. Decode checks and parses the header with
 * GetHeader, decodes the points after it, then attaches header fields to the result. The Stream,
 * waypoint and file-info entry points catch any exception and return null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

namespace FENVERIA {
    public class FileTK2 : FileTK {
        
        public struct TK2_Header {
            public string   logVersion;
            public string   swVersion;
            public string   hwVersion;
            public string   flashID;
            public ushort   dataLength;
            public string   deviceName;
            public string   deviceInfo;
            public string   deviceSerial;
            public DateTime exportTime;	    // yyyy_MM_dd_HH:mm:ss
            public string   comment;		// UTF16
            public TimeSpan timeZoneOffset;
            public DateTime firstPointTime;	// UTC yyyy-MM-ddTHH:mm:ssZ+02:00
            public uint     numPoints;		
            public uint     duration;		// seconds
            public uint     distance;		// meters
            public uint     numWaypoints;
        }
        
        /// <summary>
        /// Compares the first 16 bytes, read as ASCII, with MagicString.
        /// </summary>
        public static bool MagicOK( byte[] buf ) {
            string magic = GetAsciiString( buf, 0, 16 );
            return MagicString.Equals( magic );
        }

        public const string MagicString = "EvmetixLogTk2";
        public const int    HeaderLength = 1024;

        public static byte[] Encode( TrackSet ts, int idx ) {
            // Returns null for an empty set or an index past the last track.
            if ( ts.Count <= 0 || idx >= ts.Count ) return null;

            Track       track = ts[idx];            

            // Size is header plus trackPointBytes per point, e.g. 10 points give 1024 + 10 *
            // trackPointBytes.
            byte [] tk2 = new byte[HeaderLength + track.Count*trackPointBytes];
            long offset = 0;
            
            // Version 2 Header  must match exactly
                     CopyFromTo(  CopyFillBytes( MagicString, 0, 16 ), tk2, ref offset );
                     // An empty LogVersion is written as 2.0; the text is parsed as a float with
                     // invariant culture.
                     CopyFromTo( BitConverter.GetBytes( Convert.ToSingle(track.LogVersion == "" ? "2.0" : track.LogVersion, CultureInfo.InvariantCulture ) ), tk2, ref offset );    // 16
                     // Software and hardware version slots are written as 0, so GetHeader reads
                     // both back as 0.0.
                     CopyFromTo( BitConverter.GetBytes( Convert.ToSingle(0) ), tk2, ref offset );   // 20
                     CopyFromTo( BitConverter.GetBytes( Convert.ToSingle(0) ), tk2, ref offset );   // 24
                     // FlashID is parsed as hexadecimal into 16 bits; an empty one becomes FFFF.
                     CopyFromTo( BitConverter.GetBytes( Convert.ToUInt16( track.FlashID == "" ? "FFFF" : track.FlashID , 16 ) ), tk2, ref offset );  // 28
                     CopyFromTo( CopyFillBytes( track.DeviceName, 0, 20 ), tk2, ref offset);

                     CopyFromTo( CopyFillBytes( track.DeviceInfo, 0, 20 ), tk2, ref offset );

                     CopyFromTo( CopyFillBytes( track.DeviceSerial, 0, 40 ), tk2, ref offset );

                     DateTime      dt = track.ExportTime;
                     // Fills bytes 110 to 129 in the same format GetHeader parses.
                     CopyFromTo( CopyFillBytes( dt.ToString("yyyy_MM_dd_HH:mm:ss", CultureInfo.InvariantCulture), 0, 20 ), tk2, ref offset );  // 110

                     CopyFromTo( CopyFillBytes( UnicodeEncode(track.Comment, 300), 0, 300 ), tk2, ref offset ); // 130
                     // Sign byte is 1 for zero or positive offsets and 255 for negative; hours and
                     // minutes are stored unsigned, so -3:30 becomes 255, 3, 30.
                     tk2[offset++] = (byte)(track.TimeZoneOffset.TotalHours < 0 ? 255 : 1);       // 430   zone
                     tk2[offset++] = (byte)Math.Abs(track.TimeZoneOffset.Hours);                // 431  zone
                     tk2[offset++] = (byte)Math.Abs(track.TimeZoneOffset.Minutes);              // 432  zone

                     // StartTime plus the offset is written with the offset suffix, e.g. 10:00
                     // with +02:00 gives 12:00:00Z+02:00; the 26 characters fit the 27-byte slot.
                     string start = new DateTimeOffset( DateTime.SpecifyKind(track.StartTime + track.TimeZoneOffset, DateTimeKind.Unspecified), track.TimeZoneOffset ).ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'zzz", CultureInfo.InvariantCulture);
                     CopyFromTo( CopyFillBytes(start, 0, 27), tk2, ref offset );  // 433 UTC 

                     CopyFromTo( BitConverter.GetBytes( Convert.ToUInt32(track.Count)), tk2, ref offset );   // 460

                     CopyFromTo( BitConverter.GetBytes( Convert.ToUInt32(track.Duration.TotalSeconds)), tk2, ref offset );   //  464
                     CopyFromTo( BitConverter.GetBytes( Convert.ToUInt32(Math.Round(track.Distance))), tk2, ref offset );   // 468
                     CopyFromTo( BitConverter.GetBytes( Convert.ToUInt32(track.WaypointCount)), tk2, ref offset );     // 472
                     // 548 zero bytes take the offset from 476 to exactly 1024, so points start at
                     // HeaderLength.
                     CopyFromTo( FillBytes(0, 548), tk2, ref offset );                                                       // 476

            // Track
            TrackEncode( track, tk2, ref offset );
            return tk2;
        }

        /// <summary>
        /// Writes the whole encoded buffer; returns false without writing when Encode rejects the
        /// index.
        /// </summary>
        public static bool Encode( Stream fs, TrackSet ts, int trIdx ) {
            byte[]  tk2;

            if ( (tk2 = Encode( ts, trIdx )) == null ) return false;

            fs.Write( tk2, 0, tk2.Length );
            
            return true;
        }

        private static bool  GetHeader( byte[] buf, out TK2_Header header ) {
            header = new TK2_Header();

            string magic = GetAsciiString(buf, 0, 16);
            if ( !MagicString.Equals(magic) ) return false;

            // Every fixed offset read below lies within the first 1024 bytes, so this check covers
            // them all.
            if ( buf.Length < HeaderLength ) return false;

            float version = BitConverter.ToSingle(buf, 16);
            header.logVersion = version.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);

            float swVersion = BitConverter.ToSingle(buf, 20);
            header.swVersion = swVersion.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);

            float hwVersion = BitConverter.ToSingle(buf, 24);
            header.hwVersion = hwVersion.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);

            ushort flashId = BitConverter.ToUInt16(buf, 28);
            header.flashID = flashId.ToString("X4", System.Globalization.CultureInfo.InvariantCulture);

            header.deviceName = GetAsciiString(buf, 30, 20);
            header.deviceInfo = GetAsciiString(buf, 50, 20);
            header.deviceSerial = GetAsciiString(buf, 70, 40);

            string exportTime = GetAsciiString(buf, 110, 20);
            // A malformed time makes ParseExact throw; the Stream and file entry points catch it,
            // Decode(byte[]) does not.
            header.exportTime = DateTime.ParseExact(exportTime, "yyyy'_'MM'_'dd_HH':'mm':'ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal );


            header.comment = UnicodeDecode(buf, 130, 300);

            // Any sign byte other than 1 counts as negative.
            byte zn = buf[430];
            byte zh = buf[431];
            byte zm = buf[432];
            // Offset is sign * (hours plus minutes).
            header.timeZoneOffset = new TimeSpan( 0, (zn  == 1 ? 1 : -1)*zh, (zn  == 1 ? 1 : -1)*zm, 0 );
            
            string firstPointTime = GetAsciiString(buf, 433, 27 );
            // Underscores become dashes, so a date written with underscores also matches the dash
            // format.
            firstPointTime = firstPointTime.Replace('_', '-');
            // AdjustToUniversal turns local time and offset into UTC: 12:00:00Z+02:00 becomes
            // 10:00 UTC.
            header.firstPointTime = DateTime.ParseExact(firstPointTime, "yyyy'-'MM'-'dd'T'HH':'mm':'ss'Z'zzz", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal );
                                        
            header.numPoints = BitConverter.ToUInt32(buf, 460);

            header.duration = BitConverter.ToUInt32(buf, 464);

            header.distance = BitConverter.ToUInt32(buf, 468);

            header.numWaypoints = BitConverter.ToUInt32(buf, 472);

            return true;
        }
        
        public static TrackSet Decode( byte[] buf ) {
            TK2_Header header;

            if ( !GetHeader( buf, out header ) ) return null;

            DeviceInfo      info = new DeviceInfo();
            info.logVersion = header.logVersion;
            info.swVersion = header.swVersion;
            info.hwVersion = header.hwVersion;
            info.flashID = header.flashID;
            info.name = header.deviceName;
            info.info = header.deviceInfo;
            info.serial = header.deviceSerial;

            TrackSet     ts;
            // Point data is every byte after HeaderLength.
            if ((ts = TrackDecode(buf, HeaderLength, buf.Length-HeaderLength, info, true )) == null) return null;
            // Comment and zone go to the first track only.
            ts[0].Comment = header.comment;
            ts[0].TimeZoneOffset = header.timeZoneOffset;
            ts.Format = TrackFormat.TK2;
            ts.ExportTime = header.exportTime;
            ts.DeviceInfo = info;
            return ts;
        }

        public static TrackSet Decode( Stream stream ) {
            try {
                long len = stream.Length;
                // The buffer is sized from stream.Length; any exception, header parse errors
                // included, yields null.
                byte[] buf = new byte[len];
                Utils.ReadWholeArray(stream, buf);
                return Decode( buf );
            }
            catch {
            }
            return null;
        }
        
        /// <summary>
        /// Collects points of the first track flagged isWaypoint, naming them Waypoint 0, Waypoint
        /// 1 and so on in order, with symbol 0. Null means decode failed or there are no tracks; an
        /// empty list means no waypoints.
        /// </summary>
        public static List<TKPoi> GetWaypoints( System.IO.Stream stream ) {
            List<TKPoi> waypoints = new List<TKPoi>();

            try {
                TrackSet ts = FileTK2.Decode( stream );
                if (ts == null) return null;            
                if ( ts.Count <= 0 ) return null;
                foreach( TrackPoint pt in ts[0] ) {
                    if ( !pt.isWaypoint ) continue;
                    TKPoi poi = new TKPoi();
                    poi.pos = pt.pos;
                    poi.altitude = pt.altitude;
                    poi.name = "Waypoint " + waypoints.Count.ToString();
                    poi.symbol = 0;
                    waypoints.Add( poi );
                }
                return waypoints;
            } catch {
            }
            return null;
        }
        
        /// <summary>
        /// Summary from the header alone: one track, and waypoint counts of -1 instead of the
        /// header's numWaypoints. Any read or parse error returns null.
        /// </summary>
        public static TrackFileInfo GetInfo( string filename ) {
            TrackFileInfo  ti = new TrackFileInfo();

            try {
                TK2_Header header;

                long len;
                byte[] buf;
                
                using( Stream strm = File.Open( filename, FileMode.Open, FileAccess.Read ) ) {
                    len = strm.Length;
                    buf = new byte[len];
                    Utils.ReadWholeArray(strm, buf);
                    if ( !GetHeader( buf, out header ) ) return null;
                }

                ti.trackCount = 1;
                ti.fileType = "EvmeTix TK2 File";
                ti.waypoints = -1;

                TrackInfo      info = new TrackInfo();
                info.startTime = header.firstPointTime;
                info.comment = header.comment;
                info.waypoints = -1;
                    
                ti.trackInfo.Add( info );

            } catch {
                return null;
            }
            return ti;
        }
    }
}
