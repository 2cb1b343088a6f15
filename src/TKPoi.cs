using System;
using System.Globalization;

namespace FENVERIA
{
    /// <summary>
    /// Result of decoding a waypoint line.
    /// </summary>
    public enum PoiDecodeResult
    {
        Ok,
        Error
    }

    /// <summary>
    /// A device waypoint (POI). One text line is both the device write command and a line of a
    /// TK4 file: @AL,10,1,lat,lng,altitude,symbol,name. The device answers @AL,10,2,index with
    /// @AL,10,2,index,lat,lng,altitude,symbol,name.
    /// </summary>
    public class TKPoi
    {
        /// <summary>Longest name the device stores</summary>
        private const int maxDeviceNameLength = 19;

        public Position pos;
        public double altitude;
        public string name;
        /// <summary>Waypoint icon, 0..255</summary>
        public int symbol;

        public TKPoi()
        {
            pos = new Position(0.0, 0.0);
            altitude = 0;
            name = "";
            symbol = 0;
        }

        /// <summary>
        /// Returns the waypoint line, or null when the waypoint cannot be encoded.
        /// </summary>
        public string Encode(bool allowLongNames)
        {
            string n = name ?? "";
            if (n.Contains(",") || symbol < 0 || symbol > 0xFF || (!allowLongNames && n.Length > maxDeviceNameLength))
            {
                return null;
            }
            return String.Format(CultureInfo.InvariantCulture, "@AL,10,1,{0:F7},{1:F7},{2:F0},{3:d},{4}",
                pos.LatDeg(), pos.LngDeg(), Math.Round(altitude), symbol, n);
        }

        /// <summary>
        /// Reads a waypoint line or a device reply to @AL,10,2,index.
        /// </summary>
        public PoiDecodeResult Decode(string line)
        {
            if (line == null)
            {
                return PoiDecodeResult.Error;
            }
            int first;
            if (line.StartsWith("@AL,10,1,"))
            {
                first = 3;
            }
            else if (line.StartsWith("@AL,10,2,"))
            {
                first = 4;
            }
            else
            {
                return PoiDecodeResult.Error;
            }
            string[] f = line.Split(new char[] { ',' }, first + 5);
            double lat, lng, alt;
            int sym;
            if (f.Length != first + 5
                || !double.TryParse(f[first], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                || !double.TryParse(f[first + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng)
                || !double.TryParse(f[first + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out alt)
                || !int.TryParse(f[first + 3], NumberStyles.Integer, CultureInfo.InvariantCulture, out sym)
                || sym < 0 || sym > 0xFF)
            {
                return PoiDecodeResult.Error;
            }
            pos = new Position(lat, lng);
            altitude = alt;
            symbol = sym;
            name = f[first + 4];
            return PoiDecodeResult.Ok;
        }
    }
}
