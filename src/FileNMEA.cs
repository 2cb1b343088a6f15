using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace FENVERIA
{
    // Encoding and decoding of GPS tracks as NMEA 0183 sentences (GPRMC, GPGGA, GPGSA, GPGSV and
    // the logger's IISMD)
    public static class FileNMEA
    {
        private static string InvStr(string fmt, params object[] args)
        {
            return String.Format(CultureInfo.InvariantCulture, fmt, args);
        }

        // An empty or unparsable field leaves the value unchanged.
        private static void ParseDouble(string s, ref double value)
        {
            double d;
            if (Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) value = d;
        }

        #region Write GPS data to stream

        /// <summary>
        /// Writes track trIdx as one burst of sentences per point. False if there is no such track
        /// or the write fails. The stream is left open.
        /// </summary>
        public static bool Encode(Stream stream, TrackSet ts, int trIdx)
        {
            if (ts == null || trIdx < 0 || trIdx >= ts.Count) return false;
            try
            {
                using (StreamWriter w = new StreamWriter(stream, Encoding.ASCII, 4096, true))
                {
                    w.NewLine = "\r\n";
                    foreach (TrackPoint tp in ts[trIdx])
                    {
                        string time = tp.dateTime.ToString("HHmmss.fff", CultureInfo.InvariantCulture);
                        double lat = tp.pos.LatDeg(), lng = tp.pos.LngDeg();
                        // LatStr/LngStr cut the minutes to four decimals; half a unit more makes
                        // that a rounding, so a decoded position is written back unchanged.
                        string pos = NMEA.LatStr(Math.Abs(lat) + 0.00005 / 60) + (lat < 0 ? ",S," : ",N,")
                                   + NMEA.LngStr(Math.Abs(lng) + 0.00005 / 60) + (lng < 0 ? ",W" : ",E");
                        string alt = (tp.altitude == double.MinValue) ? "" : InvStr("{0:0.###}", tp.altitude);

                        // Speed in knots (relSpeed is km/h)
                        w.WriteLine(NMEA.CreatePacket(InvStr("GPRMC,{0},A,{1},{2:0.###},{3:0.##},{4},,,A",
                            time, pos, tp.relSpeed / 1.852, tp.bearing, tp.dateTime.ToString("ddMMyy", CultureInfo.InvariantCulture))));
                        int quality = (tp.fixMode == TrackPoint.FixMode.DGPS) ? 2 : (tp.fixMode == TrackPoint.FixMode.PPS) ? 3 : 1;
                        w.WriteLine(NMEA.CreatePacket(InvStr("GPGGA,{0},{1},{2},,{3},{4},M,,M,,",
                            time, pos, quality, tp.hdop < 0 ? "" : InvStr("{0:0.##}", tp.hdop), alt)));

                        string mode = "";
                        if (tp.fixMode == TrackPoint.FixMode.NoFix) mode = "1";
                        else if (tp.fixMode == TrackPoint.FixMode.TwoD) mode = "2";
                        else if (tp.fixMode != TrackPoint.FixMode.Unknown) mode = "3";
                        w.WriteLine(NMEA.CreatePacket(InvStr("GPGSA,A,{0},,,,,,,,,,,,,{1},{2},{3}", mode,
                            tp.pdop < 0 ? "" : InvStr("{0:0.##}", tp.pdop),
                            tp.hdop < 0 ? "" : InvStr("{0:0.##}", tp.hdop),
                            tp.vdop < 0 ? "" : InvStr("{0:0.##}", tp.vdop))));
                        if (tp.satsInView >= 0) w.WriteLine(NMEA.CreatePacket(InvStr("GPGSV,1,1,{0:00}", tp.satsInView)));
                        // IISMD: course, air pressure hPa, barometric altitude m, temperature C
                        if (tp.airPressure != double.MinValue || tp.temperature != double.MinValue)
                            w.WriteLine(NMEA.CreatePacket(InvStr("IISMD,{0:0.#},{1},{2},{3}", tp.bearing,
                                tp.airPressure == double.MinValue ? "" : InvStr("{0:0.###}", tp.airPressure), alt,
                                tp.temperature == double.MinValue ? "" : InvStr("{0:0.###}", tp.temperature))));
                    }
                }
            }
            catch { return false; }
            return true;
        }

        #endregion

        #region Read GPS data from file

        /// <summary>
        /// Reads one track. Bytes that are not sentences (binary UBX frames of a .ubx log, other
        /// text) are skipped; sentences with a bad checksum and epochs without a fix are skipped
        /// with a warning. Null with an error if the file cannot be read or holds no fix.
        /// </summary>
        public static TrackSet Decode(string filename, out List<string> errors, out List<string> warnings)
        {
            errors = new List<string>();
            warnings = new List<string>();
            string[] lines;
            try
            {
                // Latin-1 maps every byte to one char, so binary bytes stay recognizable
                lines = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(filename)).Split('\n');
            }
            catch (Exception e)
            {
                errors.Add(String.Format("ERROR: {0}", e.Message));
                return null;
            }

            Track track = new Track();
            TrackPoint tp = null;      // point of the current epoch
            DateTime tod = DateTime.MinValue, date = DateTime.MinValue;
            bool hasFix = false;
            string seen = "";         // RMC/GGA sentences of the current epoch

            for (int n = 0; n <= lines.Length; n++)
            {
                string[] f = null;
                DateTime t = tod;
                bool timed = false;
                if (n < lines.Length)
                {
                    // A sentence starts at the last '$' of the line; anything before it, and any
                    // line with other than printable ASCII, is not a sentence.
                    int start = lines[n].LastIndexOf('$');
                    if (start < 0) continue;
                    string s = lines[n].Substring(start).Trim();
                    bool printable = true;
                    foreach (char c in s) printable &= (c >= ' ' && c <= '~');
                    if (!printable) continue;
                    if (s.Length < 4 || !NMEA.IsValidPacket(s))
                    {
                        warnings.Add(String.Format("IGNORE: line {0}: invalid sentence or checksum: {1}", n + 1, s));
                        continue;
                    }
                    f = s.Substring(1, s.Length - 4).Split(',');
                    timed = (f[0] == "GPRMC" || f[0] == "GPGGA");
                    if (timed && (f.Length < 10 || !NMEA.TryParseTime(f[1], out t)))
                    {
                        warnings.Add(String.Format("IGNORE: line {0}: no valid time: {1}", n + 1, s));
                        continue;
                    }
                }

                // A new time, a second RMC or GGA of the same time (points that share a time stamp)
                // or the end of the file closes the epoch; without a fix its point is dropped.
                if (tp != null && (f == null || t != tod || (timed && seen.Contains(f[0]))))
                {
                    if (hasFix)
                    {
                        tp.dateTime = DateTime.SpecifyKind(date.Date + tod.TimeOfDay, DateTimeKind.Utc);
                        track.AddPoint(tp);
                    }
                    else warnings.Add(String.Format("IGNORE: {0}: no fix", tod.ToString("HH:mm:ss.fff")));
                    tp = null;
                }
                if (f == null) break;
                if (tp == null)
                {
                    // Sentences before the first time stamp have no point to go to
                    if (!timed) continue;
                    tp = new TrackPoint();
                    tod = t;
                    hasFix = false;
                    seen = "";
                }
                if (timed) seen += f[0];

                double lat, lng;
                if (timed)
                {
                    // RMC: 2 status A/V, 3-6 position, 9 date; GGA: 2-5 position, 6 quality,
                    // 8 HDOP, 9 altitude
                    bool isRmc = (f[0] == "GPRMC");
                    int p = isRmc ? 3 : 2;
                    bool fix = isRmc ? (f[2] == "A") : (f[6] != "" && f[6] != "0");
                    if (fix && NMEA.TryPosToDeg(f[p], out lat) && NMEA.TryPosToDeg(f[p + 2], out lng))
                    {
                        tp.pos = new Position(f[p + 1] == "S" ? -lat : lat, f[p + 3] == "W" ? -lng : lng);
                        hasFix = true;
                    }
                    DateTime d;
                    if (isRmc && NMEA.TryParseDate(f[9], out d)) date = d;
                    if (!isRmc)
                    {
                        if (f[6] == "2") tp.fixMode = TrackPoint.FixMode.DGPS;
                        else if (f[6] == "3") tp.fixMode = TrackPoint.FixMode.PPS;
                        ParseDouble(f[8], ref tp.hdop);
                        ParseDouble(f[9], ref tp.altitude);
                    }
                }
                else if (f[0] == "GPGSA" && f.Length >= 18)
                {
                    // 2 mode 1/2/3; a DGPS or PPS fix from GGA stays
                    if (tp.fixMode == TrackPoint.FixMode.Unknown)
                    {
                        if (f[2] == "1") tp.fixMode = TrackPoint.FixMode.NoFix;
                        else if (f[2] == "2") tp.fixMode = TrackPoint.FixMode.TwoD;
                        else if (f[2] == "3") tp.fixMode = TrackPoint.FixMode.ThreeD;
                    }
                    ParseDouble(f[15], ref tp.pdop);
                    ParseDouble(f[16], ref tp.hdop);
                    ParseDouble(f[17], ref tp.vdop);
                }
                else if (f[0] == "GPGSV" && f.Length >= 4)
                {
                    int sats;
                    if (int.TryParse(f[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out sats)) tp.satsInView = sats;
                }
                else if (f[0] == "IISMD" && f.Length >= 5)
                {
                    ParseDouble(f[2], ref tp.airPressure);
                    ParseDouble(f[4], ref tp.temperature);
                }
            }

            if (track.Count <= 0)
            {
                errors.Add(String.Format("No track points with a fix found in {0}", filename));
                return null;
            }
            TrackSet ts = new TrackSet();
            ts.Format = TrackFormat.NMEA;
            ts.AddTrack(track);
            return ts;
        }

        #endregion
    }
}
