/*
 * Converts lists of TKPoi points to and from ASCII text with one point per line, and reads a file
 * to report its waypoint count. Each point does its own line formatting and parsing.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;

namespace FENVERIA
{
    public class FileTK4
    {
        public static byte[] Encode(List<TKPoi> pois, bool allowLongNames)
        {
            StringBuilder sb = new StringBuilder();
            string s;

            foreach (TKPoi p in pois)
            {
                s = p.Encode(allowLongNames);
                if (s == null)
                {
                    // One point that cannot be encoded makes the whole result null; a partial
                    // output is never returned.
                    return null;
                }
                sb.Append(s + "\r\n");
            }

            ASCIIEncoding encoding = new ASCIIEncoding();
            // ASCIIEncoding turns any non-ASCII character into '?'.
            return encoding.GetBytes(sb.ToString());
        }

        public static bool Encode(Stream fs, List<TKPoi> pois, bool allowLongNames)
        {
            byte[] data = Encode(pois, allowLongNames);
            if (data == null)
            {
                return false;
            }

            fs.Write(data, 0, data.Length);

            return true;
        }

        public static List<TKPoi> Decode(byte[] buffer)
        {
            List<TKPoi> pois = new List<TKPoi>();
            ASCIIEncoding encoding = new ASCIIEncoding();
            string text = encoding.GetString(buffer);
            // Splitting on '\n' and then removing '\r' accepts both CRLF and LF line endings.
            string[] lines = text.Split('\n');

            foreach (string l in lines)
            {
                string curLine = l.Replace("\r", "");
                TKPoi p = new TKPoi();
                PoiDecodeResult r = p.Decode(curLine);

                if (r != PoiDecodeResult.Ok)
                {
                    // Lines that do not decode to Ok are skipped silently, so damaged lines do not
                    // stop the import.
                    continue;
                }

                if (p.name.Length <= 0)
                {
                    // The number is the count of points accepted so far, so an unnamed third
                    // accepted point gets "Waypoint 2".
                    p.name = "Waypoint " + pois.Count.ToString();
                }

                pois.Add(p);
            }

            return pois;
        }

        public static List<TKPoi> Decode(Stream fs)
        {
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            return Decode(buffer);
        }

        public static TrackFileInfo GetInfo(string filename)
        {
            TrackFileInfo info = new TrackFileInfo();

            try
            {
                List<TKPoi> pois = null;

                using (Stream fs = File.Open(filename, FileMode.Open, FileAccess.Read))
                {
                    pois = FileTK4.Decode(fs);
                }

                if (pois == null)
                {
                    return null;
                }

                info.trackCount = 0;
                info.fileType = "EvmeTix TK4 File";
                info.waypoints = pois.Count;
            }
            catch
            {
                // Any error opening or decoding the file gives null instead of partial info.
                return null;
            }

            return info;
        }
    }
}
