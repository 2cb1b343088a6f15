/*
 * Frames and checks NMEA sentences, and converts between the NMEA ddmm.mmmm coordinate form and
 * decimal degrees. Every Checksum overload ends in the byte-array loop. CreatePacket and
 * IsValidPacket share one framing, where the checksum covers only the text between "$" and "*hh".
 * Parsing uses the invariant culture, so the host locale has no effect.
 */
using System;
using System.Globalization;

namespace FENVERIA {
    internal class NMEA {
        /// Calculates the byte transmission checksum of an NMEA sentence.
        public static byte Checksum(byte[] ba, int offset, int count) {
            // Specific byte of the checksum.
            Byte chBytes = 0;

            // Loop through bytes of the sentence and determine the byte checksum.
            for (int i = offset; i < offset + count; i++) {
                // XOR does not depend on byte order and an empty range yields 0; e.g. 'A' (0x41) ^
                // 'B' (0x42) gives 0x03.
                chBytes ^= ba[i];
            }

            // Return the byte checksum.
            return chBytes;
        }

        /// Calculates the byte transmission checksum of an NMEA sentence.
        public static byte Checksum(byte[] ba) {
            return Checksum(ba, 0, ba.Length);
        }

        /// Calculates the byte transmission checksum of an NMEA sentence.
        public static byte Checksum(string s, int offset, int count) {
            System.Text.ASCIIEncoding a = new System.Text.ASCIIEncoding();
            byte[] bytes = a.GetBytes(s.ToCharArray(), offset, count);
            return Checksum(bytes);
        }

        /// Calculates the byte transmission checksum of an NMEA sentence.
        public static byte Checksum(string s) {
            // Skips the leading "$" (offset 1) and the trailing "*hh" (the other 3 of the 4
            // removed characters), so "$AB*03" is checksummed over just "AB".
            return Checksum(s, 1, s.Length - 4);
        }

        public static string CreatePacket(string s) {
            // The checksum covers the body only and is written as two uppercase hex digits, so
            // "AB" becomes "$AB*03", which IsValidPacket accepts.
            return "$" + s + String.Format("*{0:X2}", Checksum(s, 0, s.Length));
        }

        public static bool IsValidPacket(string s) {
            // The length check comes first because Checksum(s) would get a negative count below 4
            // characters; the hex digits are matched case-insensitively.
            return s.StartsWith("$") && s.Length >= 4
                    && s.EndsWith(String.Format("*{0:X2}", Checksum(s)), StringComparison.InvariantCultureIgnoreCase);
        }

        public static double PosToDeg(double nmeaPosition) {
            // Degrees are the hundreds and above; e.g. 4807.038 splits into 48 degrees and 7.038
            // minutes, giving 48.1173.
            double degs = Math.Truncate(nmeaPosition / 100);
            double mins = nmeaPosition - degs * 100;
            return degs + mins / 60.0;
        }

        public static double DegToPos(double degrees) {
            double degs = Math.Truncate(degrees);
            double mins = (degrees - degs) * 60.0;
            return degs * 100.0 + mins;
        }

        public static bool TryPosToDeg(string s, out double deg) {
            deg = 0;
            double nmeaPosition;
            if (!Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out nmeaPosition))
                return false;
            deg = PosToDeg(nmeaPosition);
            return true;
        }

        public static string LatStr(double degrees) {
            double degs = Math.Truncate(degrees);
            double mins = Utils.Truncate((degrees - degs) * 60.0, 4);
            return String.Format(CultureInfo.InvariantCulture, "{0:00}{1:00.0000}", degs, mins);
        }

        public static string LngStr(double degrees) {
            double degs = Math.Truncate(degrees);
            double mins = Utils.Truncate((degrees - degs) * 60.0, 4);
            // Longitudes get three degree digits, so 11.5 degrees becomes "01130.0000".
            return String.Format(CultureInfo.InvariantCulture, "{0:000}{1:00.0000}", degs, mins);
        }

        public static bool TryParseTime(string timeStr, out System.DateTime dateTime) {
            // Accepts hhmmss with up to four fractional digits; NoCurrentDateDefault gives the
            // result a date of 1 January year 1 rather than today.
            return DateTime.TryParseExact(timeStr,
                    new string[] { "HHmmss", "HHmmss.f", "HHmmss.ff", "HHmmss.fff", "HHmmss.ffff" },
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AssumeLocal,
                    out dateTime);
        }

        public static bool TryParseDate(string dateStr, out System.DateTime dateTime) {
            return DateTime.TryParseExact(dateStr, "ddMMyy",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AssumeLocal,
                    out dateTime);
        }
    }
}
