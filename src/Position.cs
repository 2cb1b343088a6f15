using System;
using System.Globalization;

namespace FENVERIA
{
    #region Position class (contains a Utm() and a pair of Coord's)
    /// <summary>
    /// Holds either a latitude/longitude pair or a UTM value; ivSource decides which fields the
    /// accessors read, and the others are left unused.
    /// </summary>
    public struct Position : IEquatable<Position>
    {
        /// <summary>
        /// Keeps the low seven bits of a CoordFormat, so any bits above 0x7F are ignored when the
        /// format is compared against UTM or MGRS.
        /// </summary>
        private const CoordFormat CoordFormatMask = (CoordFormat)0x7F;

        private PositionSource ivSource;
        private Coord ivLat;
        private Coord ivLng;
        private UTM ivUtm;

        #region Constructors
        /// <summary>
        /// Create a Position object given a latitude and longitude (in standard coordinates, not packed).
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        public Position(double latitude, double longitude)
        {
            this.ivSource = PositionSource.LatLng;
            this.ivLat = new Coord(latitude);
            this.ivLng = new Coord(longitude);
            // There is no stored UTM for a lat/lng position; Utm() builds a new one on each call.
            this.ivUtm = null;
        }

        /// <summary>
        /// Create a Position object given latitude and longitude Coord's.
        /// </summary>
        /// <param name="latitude"></param> 
        /// <param name="longitude"></param>
        public Position(Coord latitude, Coord longitude)
        {
            this.ivSource = PositionSource.LatLng;
            this.ivLat = latitude;
            this.ivLng = longitude;
            this.ivUtm = null;
        }

        /// <summary>
        /// Create a Position object using a UTM object instance.
        /// </summary>
        public Position(UTM utm)
        {
            this.ivSource = PositionSource.UTM;
            // These stay at their defaults; Lat() and Lng() read through the UTM value while the
            // source is UTM.
            this.ivLat = default(Coord);
            this.ivLng = default(Coord);
            this.ivUtm = utm;
        }

        /// <summary>
        /// Create a Position object using a Position object instance.
        /// </summary>
        /// <param name="pos"></param>
        public Position(Position pos)
        {
            // All three fields are filled whatever the source, but only the ones named by ivSource
            // are read later.
            this.ivSource = pos.ivSource;
            this.ivLat = new Coord(pos.Lat());
            this.ivLng = new Coord(pos.Lng());
            this.ivUtm = new UTM(pos.Utm());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Test equality.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(Position other)
        {
            // Only latitude and longitude are compared, both read through the accessors. A
            // UTM-sourced position and a lat/lng-sourced one can therefore be equal, and the
            // source itself is never compared.
            return (Lat() == other.Lat() && Lng() == other.Lng());
        }

        /// <summary>
        /// Calculate the distance (in meters) from this Position to another Position.
        /// </summary>
        /// <param name="another"></param>
        /// <returns></returns>
        public double Distance(Position another)
        {
            // Element 0 of the Vincenty result is the distance in meters. Calling Distance and
            // Bearing together runs the full calculation twice.
            return Utils.CalcVincentyDistance(LatDeg(), LngDeg(), another.LatDeg(), another.LngDeg())[0];
        }

        /// <summary>
        /// Calculate the initial bearing (in degrees) from this Position to another Position.  
        /// (For places other than the Poles, the initial bearing seems to closely correspond 
        /// with the azimuth, which we prefer because the linear distance does not change.)
        /// </summary>
        /// <param name="another"></param>
        /// <returns></returns>
        public double Bearing(Position another)
        {
            // Element 1 of the same result is the initial bearing in degrees.
            return Utils.CalcVincentyDistance(LatDeg(), LngDeg(), another.LatDeg(), another.LngDeg())[1];
        }

        /// <summary>
        /// Compute the shortest distance from this instance to the line
        /// through two positions.
        /// </summary>
        /// <param name="pos1"></param>
        /// <param name="pos2"></param>
        /// <returns></returns>
        public double PerpendicularDistance(Position pos1, Position pos2)
        {
            // X is longitude and Y is latitude, with Z at zero. The projection is done on flat
            // degree values, and only the distance to the foot point uses Vincenty.
            Vector3 p = new Vector3(this.LngDeg(), this.LatDeg(), 0);
            Vector3 v1 = new Vector3(pos1.LngDeg(), pos1.LatDeg(), 0);
            Vector3 v2 = new Vector3(pos2.LngDeg(), pos2.LatDeg(), 0);
            // Infinite projects onto the whole line, so the foot point may lie beyond pos1 or pos2
            // rather than between them.
            Vector3 proj = p.OrthogonalProjection(v1, v2, Vector3.ProjectionType.Infinite);
            // Y and X are swapped back into (latitude, longitude) order for the Position
            // constructor.
            return Math.Abs(this.Distance(new Position(proj.Y, proj.X)));
        }
        #endregion



        #region Position accessors
        /// <summary>
        /// Get the UTM object (new if needed).
        /// </summary>
        /// <returns></returns>
        public UTM Utm()
        {
            // A UTM-sourced position returns its stored instance, while a lat/lng position gets a
            // fresh conversion on every call.
            if (this.ivSource == PositionSource.UTM)
                return this.ivUtm;
            else
                return new UTM(this);
        }

        /// <summary>
        /// Return the latitude as a Coord.
        /// </summary>
        /// <returns></returns>
        public Coord Lat()
        {
            if (this.ivSource == PositionSource.UTM)
                return this.ivUtm.Lat();
            else
                return this.ivLat;
        }
        /// <summary>
        /// Return the latitude in decimal degrees.
        /// </summary>
        /// <returns></returns>
        public double LatDeg()
        {
            return this.Lat().TotalDegrees;
        }
        /// <summary>
        /// Return the latitude as a string.
        /// </summary>
        /// <returns></returns>
        public string LatString()
        {
            // The shorter overloads all default to Raw format, no options, invariant culture and a
            // fraction length of -1.
            return LatString(CoordFormat.Raw, CoordFormatOpts.None, CultureInfo.InvariantCulture, -1);
        }

        /// <summary>
        /// Print latitude with the specified amount of fractional digits.
        /// </summary>
        /// <param name="fractionLength"></param>
        /// <returns></returns>
        public string LatString(int fractionLength)
        {
            return LatString(CoordFormat.Raw, CoordFormatOpts.None, CultureInfo.InvariantCulture, fractionLength);
        }

        /// <summary>
        /// Print latitude in specified format.
        /// </summary>
        /// <param name="coordFormat"></param>
        /// <returns></returns>
        public string LatString(CoordFormat coordFormat)
        {
            return LatString(coordFormat, CoordFormatOpts.None, CultureInfo.InvariantCulture, -1);
        }

        /// <summary>
        /// Print latitude
        /// </summary>
        /// <param name="coordFormat"></param>
        /// <param name="fmtOpts"></param>
        /// <returns></returns>
        public string LatString(CoordFormat coordFormat, CoordFormatOpts fmtOpts)
        {
            return LatString(coordFormat, fmtOpts, CultureInfo.InvariantCulture, -1);
        }

        /// <summary>
        /// Print latitude
        /// </summary>
        /// <param name="coordFormat"></param>
        /// <param name="fmtOpts"></param>
        /// <returns></returns>
        public string LatString(CoordFormat coordFormat, CoordFormatOpts fmtOpts, CultureInfo cultureInfo, int fractionLength)
        {
            return Lat().ToString(coordFormat, fmtOpts, cultureInfo, fractionLength);
        }

        /// <summary>
        /// Return the longitude as a Coord.
        /// </summary>
        /// <returns></returns>
        public Coord Lng()
        {
            if (this.ivSource == PositionSource.UTM)
                return this.ivUtm.Lng();
            else
                return this.ivLng;
        }
        /// <summary>
        /// Return the longitude in decimal degrees.
        /// </summary>
        /// <returns></returns>
        public double LngDeg()
        {
            return this.Lng().TotalDegrees;
        }
        /// <summary>
        /// Return the longitude as a string.
        /// </summary>
        /// <returns></returns>
        public string LngString()
        {
            return LngString(CoordFormat.Raw, CoordFormatOpts.None, CultureInfo.InvariantCulture, -1);
        }

        /// <summary>
        /// Print longitude with the specified amount of fractional digits.
        /// </summary>
        /// <param name="fractionLength"></param>
        /// <returns></returns>
        public string LngString(int fractionLength)
        {
            return LngString(CoordFormat.Raw, CoordFormatOpts.None, CultureInfo.InvariantCulture, fractionLength);
        }

        /// <summary>
        /// Print longitude in specified format.
        /// </summary>
        /// <param name="coordFormat"></param>
        /// <returns></returns>
        public string LngString(CoordFormat coordFormat)
        {
            return LngString(coordFormat, CoordFormatOpts.None, CultureInfo.InvariantCulture, -1);
        }

        /// <summary>
        /// Print longitude
        /// </summary>
        /// <param name="coordFormat"></param>
        /// <param name="fmtOpts"></param>
        /// <returns></returns>
        public string LngString(CoordFormat coordFormat, CoordFormatOpts fmtOpts)
        {
            return LngString(coordFormat, fmtOpts, CultureInfo.InvariantCulture, -1);
        }

        /// <summary>
        /// Print longitude
        /// </summary>
        /// <param name="coordFormat"></param>
        /// <param name="fmtOpts"></param>
        /// <returns></returns>
        public string LngString(CoordFormat coordFormat, CoordFormatOpts fmtOpts, CultureInfo cultureInfo, int fractionLength)
        {
            return Lng().ToString(coordFormat, fmtOpts, cultureInfo, fractionLength);
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.ToString(CoordFormat.Raw, CoordFormatOpts.None, CultureInfo.InvariantCulture, -1);
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns></returns>
        public string ToString(CoordFormat coordFormat)
        {
            return this.ToString(coordFormat, CoordFormatOpts.None, CultureInfo.InvariantCulture, -1);
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns></returns>
        public string ToString(CoordFormat coordFormat, CoordFormatOpts fmtOpts)
        {
            return this.ToString(coordFormat, fmtOpts, CultureInfo.InvariantCulture, -1);
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <returns></returns>
        public string ToString(CoordFormat coordFormat, CoordFormatOpts fmtOpts, CultureInfo cultureInfo, int fractionLength)
        {
            // UTM and MGRS print the whole position as one grid string, so the options, culture
            // and fraction length are ignored for them.
            if ((coordFormat & CoordFormatMask) == CoordFormat.UTM ||
                (coordFormat & CoordFormatMask) == CoordFormat.MGRS)
            {
                UTM utm;
                // The UTM value is built from the stored fields directly instead of going through
                // Utm().
                if (this.ivSource == PositionSource.LatLng)
                    utm = new UTM(this.ivLat, this.ivLng);
                else
                    utm = this.ivUtm;

                if ((coordFormat & CoordFormatMask) == CoordFormat.UTM)
                    return utm.ToString(UTM.UtmFormat.UTM_Spacy);
                else
                    return utm.ToString(UTM.UtmFormat.MGRS_Spacy);
            }
            else
            {
                // ':' is one of the separators TryParse splits on.
                return Lat().ToString(coordFormat, fmtOpts, cultureInfo, fractionLength) +
                       ":" + Lng().ToString(coordFormat, fmtOpts, cultureInfo, fractionLength);
            }
        }


        /// <summary>
        /// Attempt to parse a position from a UTM string or a string in the form "x:y".
        /// </summary>
        /// <param name="str"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static bool TryParse(string str, out Position pos)
        {
            // A string containing none of these separators gives a one-element array, so the UTM
            // attempt is always made on the first piece. For "47.5:8.2", UTM parsing is tried on
            // "47.5" first, and only if that fails are both pieces parsed as Coord. Three or more
            // pieces that are not UTM fail.
            string[] coords = str.Split(new Char[] { ';', ':', '|' });

            UTM utm;
            if (coords.Length > 0 && UTM.TryParse(coords[0], out utm))
            {
                pos = new Position(utm);
                return true;
            }
            else if (coords.Length == 2)
            {
                Coord lat, lng;
                if (Coord.TryParse(coords[0], out lat) && Coord.TryParse(coords[1], out lng))
                {
                    pos = new Position(lat, lng);
                    return true;
                }

                // On failure pos is the default struct, so it must not be used.
                pos = new Position();
                return false;
            }
            else
            {
                pos = new Position();
                return false;
            }
        }
        #endregion
    }
    #endregion
}
