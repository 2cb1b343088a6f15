/*
 * Holds one grid position in two linked forms and works out one from the other. The first form is
 * the UTM zone, latitude band, easting and northing in metres. The second is the MGRS pair of 100
 * km square letters with metre offsets inside that square. Constructors taking UTM values call
 * UtmToMgrs, those taking MGRS values call MgrsToUtm, and those taking latitude and longitude run
 * the WGS84 forward series in LatLonToUtm before UtmToMgrs. Lat and Lng run the inverse series in
 * UtmToLatLon from the stored UTM fields, ToString writes either form, and TryParse reads UTM text
 * first and MGRS text second.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace FENVERIA
{
    public class UTM
    {
        /// <summary>
        /// Zero zone and '*' letters stand for an empty position; TryParse starts from this state,
        /// and text matching neither pattern leaves it as is.
        /// </summary>
        public UTM()
        {
            ivZone = 0;
            ivBand = '*';
            ivEasting = 0;
            ivNorthing = 0;

            ivMgrsEastChar = '*';
            ivMgrsEasting = 0;
            ivMgrsNorthChar = '*';
            ivMgrsNorthing = 0;
        }

        /// <summary>
        /// The band is stored as given and not checked against the northing; only zone, easting and
        /// northing feed UtmToMgrs.
        /// </summary>
        public UTM(int zone, char band, double easting, double northing)
        {
            ivZone = zone;
            ivBand = band;
            ivEasting = easting;
            ivNorthing= northing;

            UtmToMgrs(ivZone, ivEasting, ivNorthing, out ivMgrsEasting, out ivMgrsNorthing, out ivMgrsEastChar, out ivMgrsNorthChar);
        }

        /// <summary>
        /// If MgrsToUtm rejects the zone or a letter, its false result is not kept and easting and
        /// northing stay at 0.
        /// </summary>
        public UTM(int zone, char band, char mgrsEastChar, char mgrsNorthChar, double mgrsEasting, double mgrsNorthing)
        {
            ivZone = zone;
            ivBand = band;
            ivMgrsEastChar = mgrsEastChar ;
            ivMgrsEasting = mgrsEasting;
            ivMgrsNorthChar = mgrsNorthChar;
            ivMgrsNorthing = mgrsNorthing;

            MgrsToUtm(ivZone, ivBand, ivMgrsEastChar, ivMgrsNorthChar, ivMgrsEasting, ivMgrsNorthing, out ivEasting, out ivNorthing);
        }

        /// <summary>
        /// Takes degrees; outside latitudes -80 to 84 the band is '*' while zone and metres are
        /// still computed.
        /// </summary>
        public UTM(double lat, double lng)
        {
            LatLonToUtmWGS84(out ivZone, out ivBand, out ivEasting, out ivNorthing, lat, lng);
            UtmToMgrs(ivZone, ivEasting, ivNorthing, out ivMgrsEasting, out ivMgrsNorthing, out ivMgrsEastChar, out ivMgrsNorthChar);
        }

        public UTM(Coord lat, Coord lng) : this(lat.TotalDegrees, lng.TotalDegrees)
        {
        }

        public UTM(Position pos) : this(pos.Lat(), pos.Lng())
        {

        }

        /// <summary>
        /// Copies all eight fields as they are, without redoing either conversion.
        /// </summary>
        public UTM(UTM pos)
        {
            ivZone = pos.ivZone;
            ivBand = pos.ivBand;
            ivEasting = pos.ivEasting;
            ivNorthing = pos.ivNorthing;

            ivMgrsEastChar = pos.ivMgrsEastChar;
            ivMgrsEasting = pos.ivMgrsEasting;
            ivMgrsNorthChar = pos.ivMgrsNorthChar;
            ivMgrsNorthing = pos.ivMgrsNorthing;
        }


        public int Zone
        {
            get => ivZone;
            set
            {
            }
        }
        public char Band
        {
            get => ivBand;
            set
            {
            }
        }
        public double Easting
        {
            get => ivEasting;
            set
            {
            }
        }
        public double Northing
        {
            get => ivNorthing;
            set
            {
            }
        }

        public char MgrsEastChar
        {
            get => ivMgrsEastChar;
            set
            {
            }
        }
        public char MgrsNorthChar
        {
            get => ivMgrsNorthChar;
            set
            {
            }
        }
        public double MgrsEasting
        {
            get => ivMgrsEasting;
            set
            {
            }
        }
        public double MgrsNorthing
        {
            get => ivMgrsNorthing;
            set
            {
            }
        }

        /// <summary>
        /// Each call runs the whole inverse projection from the UTM fields, so calling Lat and Lng
        /// computes it twice; the MGRS fields play no part.
        /// </summary>
        public Coord Lat()
        {
            double lat, lng;
            UtmToLatLonWGS84(ivZone, ivBand, ivEasting, ivNorthing, out lat, out lng);

            return new Coord(lat);
        }

        public Coord Lng()
        {
            double lat, lng;
            UtmToLatLonWGS84(ivZone, ivBand, ivEasting, ivNorthing, out lat, out lng);

            return new Coord(lng);
        }

        public override string ToString()
        {
            return ToString(UtmFormat.UTM);
        }

        public string ToString(UtmFormat format)
        {
            return ToString(format, 7);
        }        
        public string ToString(UtmFormat format, int precision)
        {
            string prcStr;
            if (format == UtmFormat.MGRS || format == UtmFormat.MGRS_Spacy)
            {
                precision = Math.Min(precision, 5);
                prcStr = new String('0', precision);
                // Fewer digits are the leading ones of the metre offsets: 3 digits give 100 m.
                double div = Math.Pow(10, 5 - precision);
                // Digits are cut, not rounded: offsets 12345 and 67890 at precision 3 become 123
                // and 678, padded by the zero format to three places.
                double mgrsEasting = Math.Truncate(ivMgrsEasting / div), mgrsNorthing = Math.Truncate(ivMgrsNorthing / div);
                if (format == UtmFormat.MGRS_Spacy)
                {
                    // Gives for example "33U VP 12345 12345"; the joined form below drops every
                    // space.
                    string tmp = "{0}{1} {2}{3} {4:" + prcStr + "} {5:" + prcStr + "}";
                    return String.Format(CultureInfo.InvariantCulture, tmp, ivZone, ivBand, ivMgrsEastChar, ivMgrsNorthChar, mgrsEasting, mgrsNorthing);
                }
                else
                {
                    string tmp = "{0}{1}{2}{3}{4:" + prcStr + "}{5:" + prcStr + "}";
                    return String.Format(CultureInfo.InvariantCulture, tmp, ivZone, ivBand, ivMgrsEastChar, ivMgrsNorthChar, mgrsEasting, mgrsNorthing);
                }
            }
            // UTM and UTM_Spacy both end here with the same spaced layout; a precision up to 7
            // only sets the minimum integer digits, and values round to whole metres, so easting
            // 412345.6 prints as 0412346 at 7 and as 412346 at 3.
            if (precision <= 7)
            {
                prcStr = new String('0', precision);
            }
            else
            {
                // Above 7 the extra places become decimals: precision 9 yields the format
                // 0000000.00.
                prcStr = new String('0', 7) + "." + new String('0', precision - 7);

            }

            {
                string tmp = "{0}{1} {2:" + prcStr + "} {3:" + prcStr + "}";
                return String.Format(CultureInfo.InvariantCulture, tmp, ivZone, ivBand, ivEasting, ivNorthing);
            }
        }

        /// <summary>
        /// A UTM match returns true with no zone range check; an MGRS match returns MgrsToUtm's
        /// result, which is false for a zone outside 1 to 60 while utm keeps the parsed letters and
        /// offsets. Matching is case-sensitive and anchored only at the start, so text after the
        /// northing is ignored.
        /// </summary>
        public static bool TryParse(string str, out UTM utm)
        {
            utm = new UTM();
            string allowedBands = "CDEFGHJKLMNPQRSTUVWX";
            string allowedMgrsCols = "ABCDEFGHJKLMNPQRSTUVWXYZ";
            string allowedMgrsRows = "ABCDEFGHJKLMNPQRSTUV";

            // Spaces are optional everywhere, so in joined text the greedy easting group takes up
            // to seven digits before northing gets the rest.
            string pattern = @"^\s*(?<zone>\d+)\s*(?<band>[" + allowedBands + @"])\s*(?<easting>\d{1,7}(\.\d*)?)\s*(?<northing>\d{1,7}(\.\d*)?)";
            Match match = Regex.Match(str, pattern, RegexOptions.None);
            if (match.Success)
            {
                // A zone with more digits than an int holds makes Int32.Parse throw rather than
                // return false.
                int zone = Int32.Parse(match.Groups["zone"].Value);
                char band = match.Groups["band"].Value[0];
                double easting = Double.Parse(match.Groups["easting"].Value, CultureInfo.InvariantCulture);
                double northing = Double.Parse(match.Groups["northing"].Value, CultureInfo.InvariantCulture);

                utm = new UTM(zone, band, easting, northing);
                return true;
            }

            // MGRS row letters run only from A to V. The offsets have the same number of digits,
            // up to 5 each (the balancing group c counts them), so a joined "12345678" splits 4+4.
            string patternMgrs = @"^\s*(?<zone>\d+)\s*(?<band>[" + allowedBands + @"])\s*(?<grmsEast>[" + allowedMgrsCols + @"])(?<grmsNorth>[" + allowedMgrsRows + @"])\s*(?<easting>(?<c>\d){1,5})\s*(?<northing>(?<-c>\d){1,5})(?(c)(?!))(?!\d)";
            match = Regex.Match(str, patternMgrs, RegexOptions.None);
            if (match.Success)
            {
                // Fields are written straight into the default instance; no conversion runs until
                // MgrsToUtm at the end.
                utm.ivZone = Int32.Parse(match.Groups["zone"].Value);
                utm.ivBand = match.Groups["band"].Value[0];
                utm.ivMgrsEastChar = match.Groups["grmsEast"].Value[0];
                utm.ivMgrsNorthChar = match.Groups["grmsNorth"].Value[0];
                // Fewer than 5 digits are the leading digits of the metre offsets: "123" is 12300 m.
                double scale = Math.Pow(10, 5 - match.Groups["easting"].Length);
                utm.ivMgrsEasting = Double.Parse(match.Groups["easting"].Value, CultureInfo.InvariantCulture) * scale;
                utm.ivMgrsNorthing = Double.Parse(match.Groups["northing"].Value, CultureInfo.InvariantCulture) * scale;

                return MgrsToUtm(utm.ivZone, utm.ivBand, utm.ivMgrsEastChar, utm.ivMgrsNorthChar, utm.ivMgrsEasting, utm.ivMgrsNorthing, out utm.ivEasting, out utm.ivNorthing);
            }

            return false;
        }

        /// <summary>
        /// Squared first eccentricity, (a²−b²)/a², about 0.00669438 for WGS84.
        /// </summary>
        private static double CalculateESquared(double a, double b)
        {
            return ((a * a) - (b * b)) / (a * a);
        }

        /// <summary>
        /// Squared second eccentricity, (a²−b²)/b², about 0.00673950 for WGS84.
        /// </summary>
        private static double CalculateE2Squared(double a, double b)
        {
            return (a * a - b * b) / (b * b);
        }

        /// <summary>
        /// sqrt(1 − e² sin²φ), the shared denominator of both radii of curvature below.
        /// </summary>
        private static double denom(double es, double sphi)
        {
            double sin_sphi = Math.Sin(sphi);
            return (Math.Sqrt(1.0d - (es) * (sin_sphi * sin_sphi)));
        }

        /// <summary>
        /// Meridian radius of curvature, a(1−e²)/denom³; it is the derivative of meridian arc
        /// length, which the inverse iteration relies on.
        /// </summary>
        private static double sphsr(double a, double es, double sphi)
        {
            double dd = denom(es, sphi);
            return ((a) * (1.0d - (es)) / (dd * dd * dd));
        }

        /// <summary>
        /// Prime-vertical radius of curvature N, a/denom.
        /// </summary>
        private static double sphsn(double a, double es, double sphi)
        {
            double sin_sphi = Math.Sin(sphi);
            return ((a) / Math.Sqrt(1.0d - (es) * (sin_sphi * sin_sphi)));
        }

        /// <summary>
        /// Meridian arc length in metres from the equator to latitude sphi, as a sine series whose
        /// coefficients come from the third flattening.
        /// </summary>
        private static double sphtmd(double ap, double bp, double cp, double dp, double ep, double sphi)
        {
            return (ap * (sphi) - (bp) * Math.Sin(2.0d * sphi) + cp * Math.Sin(4.0d * sphi) - dp * Math.Sin(6.0d * sphi) + ep * Math.Sin(8.0d * sphi));
        }

        /// <summary>
        /// Finds the footpoint latitude whose arc length matches the unscaled northing, then
        /// corrects it and the longitude with series in the easting offset; output is in degrees,
        /// and the band only decides the hemisphere.
        /// </summary>
        private static void UtmToLatLon(double a, double f, int utmXZone, char utmYZone, double easting, double northing, out double lat, out double lon)
        {
            double rf = 1.0d / f;
            // b = a(1−f), about 6356752.314 m for WGS84.
            double b = a * (rf - 1.0d) / rf;

            double EccentricitySquared = CalculateESquared(a, b);
            double E2 = CalculateE2Squared(a, b);

            // Third flattening n, the small parameter of the arc-length coefficients ap to ep.
            double c_h = (a - b) / (a + b);

            /* PARAMETERS FOR CALCULATING DISTANCE ON MERIDIAN	*/
            double ap = a * (1.0d - c_h + (5.0d * (c_h * c_h - c_h * c_h * c_h)) / 4.0d + (81.0d * (c_h * c_h * c_h * c_h - c_h * c_h * c_h * c_h * c_h)) / 64.0d);
            double bp = (3.0 * a * (c_h - c_h * c_h + (7.0 * (c_h * c_h * c_h - c_h * c_h * c_h * c_h)) / 8.0d + (55 * c_h * c_h * c_h * c_h * c_h) / 64.0d)) / 2.0d;
            double cp = (15.0d * a * (c_h * c_h - c_h * c_h * c_h + (3.0d * (c_h * c_h * c_h * c_h - c_h * c_h * c_h * c_h * c_h)) / 4.0d)) / 16.0d;
            double dp = (35.0d * a * (c_h * c_h * c_h - c_h * c_h * c_h * c_h + (11.0d * (c_h * c_h * c_h * c_h * c_h)) / 16.0d)) / 48.0d;
            double ep = 315.0d * a * (c_h * c_h * c_h * c_h - c_h * c_h * c_h * c_h * c_h) / 512.0d;

            // Bands C to M, in either case, are southern and lose the 10,000,000 m false northing;
            // any other letter, '*' included, counts as northern.
            double FALSE_NORTHING = (utmYZone <= 'M' && utmYZone >= 'C' || utmYZone <= 'm' && utmYZone >= 'c') ? 10000000.0d : 0.0d;

            // Dividing by the scale factor 0.9996 turns grid northing into true meridian arc
            // length.
            double x = (northing - FALSE_NORTHING) / ok;

            double dd0 = sphsr(a, EccentricitySquared, 0.0d);

            // First guess assumes the equatorial meridian radius, about 6,335,439 m, so an arc of
            // 5,000,000 m starts at about 0.7892 rad.
            double sphi = x / dd0;

            // Each step divides the arc-length error by its derivative M; the count is fixed at
            // five with no tolerance test.
            for (int count = 0; count < 5; count++)
            {
                double delta_x = sphtmd(ap, bp, cp, dp, ep, sphi);
                dd0 = sphsr(a, EccentricitySquared, sphi);
                sphi = sphi + (x - delta_x) / dd0;
            }

            dd0 = sphsr(a, EccentricitySquared, sphi);

            double nu = sphsn(a, EccentricitySquared, sphi);
            // 1/(N cosφ k0), the first-order factor turning easting offset into longitude
            // difference.
            double sec_sphi = 1.0d / (nu * Math.Cos(sphi) * ok);

            double sin_sphi = Math.Sin(sphi);
            double cos_sphi = Math.Cos(sphi);

            double t = sin_sphi / cos_sphi;
            double eta = E2 * (cos_sphi * cos_sphi);
            double FALSE_EASTING = fe;
            double delta_et = easting - FALSE_EASTING;

            x = t / (2.0d * dd0 * nu * ok * ok);
            double pz = (t / (24.0d * dd0 * nu * nu * nu * ok * ok * ok * ok)) * (5.0d + 3 * (t * t) + eta - 4 * (eta * eta) - 9 * (t * t) * eta);
            // Footpoint latitude less a second-order and plus a fourth-order term in the offset
            // from the 500,000 m false easting.
            lat = sphi - (delta_et * delta_et) * x + (delta_et * delta_et * delta_et * delta_et) * pz;

            double wz = sec_sphi;
            double y = ((1.0d + 2 * (t * t) + eta) / (6 * (nu * nu * nu) * cos_sphi * ok * ok * ok));
            double psi = (delta_et * wz) - (delta_et * delta_et * delta_et) * y;

            // The central meridian is zone·6 − 183 degrees, e.g. 15° for zone 33; the result is
            // not wrapped into ±180.
            lon = ((((double)utmXZone) * 6.0d - 183d) * deg2rad) + psi;
            lon = lon * rad2deg;
            lat = lat * rad2deg;
        }

        public static void UtmToLatLonWGS84(int utmXZone, char utmYZone, double easting, double northing, out double lat, out double lon)
        {
            UtmToLatLon(WGS84_A, WGS84_F, utmXZone, utmYZone, easting, northing, out lat, out lon);
        }

        /// <summary>
        /// Zone and band come from the raw degrees; the metres come from the series about that
        /// zone's central meridian.
        /// </summary>
        private static void LatLonToUtm(double a, double f, out int utmXZone, out char utmYZone, out double easting, out double northing, double lat, double lon)
        {
            // Zone depends on longitude alone and the int cast truncates toward zero: 10° gives 31
            // + 1 = 32, −3° gives 30 + 0 = 30.
            utmXZone = (lon <= 0.0) ? 30 + (int)(lon / 6.0) : 31 + (int)(lon / 6d);

            /* Determine UTM northing Zone of specified latitude */
            if (lat >= 84.0 || lat < -80.0)
            {
                utmYZone = '*';
            }
            else if (lat < 84.0 && lat >= 72.0)
            {
                // X is the 12° band from 72 to 84, the last entry of bandLetters.
                utmYZone = bandLetters[19];
            }
            else
            {
                // Other bands are 8° tall from −80: 48° gives index 128/8 = 16, 'U', and −33°
                // gives index 5, 'H'.
                utmYZone = bandLetters[(int)((lat + 80.0) / 8.0)];
            }

            double phi = lat * deg2rad; // /* Latitude in radians */
            double lam = lon * deg2rad; // /* Longitude in radians */

            double rf = 1.0 / f;

            double b = a * (rf - 1.0) / rf;
            // Here e2 holds the first eccentricity squared and es the second; UtmToLatLon calls
            // them EccentricitySquared and E2.
            double e2 = CalculateESquared(a, b);
            double es = CalculateE2Squared(a, b);

            double c_h = (a - b) / (a + b);

            double ap = a * (1.0 - c_h + 5.0 * (c_h * c_h - c_h * c_h * c_h) / 4.0 + 81.0 * (c_h * c_h * c_h * c_h - c_h * c_h * c_h * c_h * c_h) / 64.0);
            double bp = 3.0 * a * (c_h - c_h * c_h + 7.0 * (c_h * c_h * c_h - c_h * c_h * c_h * c_h) / 8.0 + 55.0 * (c_h * c_h * c_h * c_h * c_h) / 64.0) / 2.0;
            double cp = 15.0 * a * (c_h * c_h - c_h * c_h * c_h + 3.0 * (c_h * c_h * c_h * c_h - c_h * c_h * c_h * c_h * c_h) / 4.0) / 16.0;
            double dp = 35.0 * a * (c_h * c_h * c_h - c_h * c_h * c_h * c_h + 11.0 * (c_h * c_h * c_h * c_h * c_h) / 16.0) / 48.0;
            double ep = 315.0 * a * (c_h * c_h * c_h * c_h - c_h * c_h * c_h * c_h * c_h) / 512.0;

            double cm = (double)utmXZone * 6.0d - 183.0d;
            cm *= deg2rad;

            /* Compute Northing */
            double tanphi = Math.Sin(phi) / Math.Cos(phi);
            double eta = es * (Math.Cos(phi) * Math.Cos(phi));
            double rho = sphsn(a, e2, phi);
            double p = sphtmd(ap, bp, cp, dp, ep, phi);
            // Arc length scaled by 0.9996 is the northing on the central meridian itself.
            double x_0 = p * ok;
            double p2 = rho * Math.Sin(phi) * Math.Cos(phi) * ok / 2.0;
            double p4 = rho * Math.Sin(phi) * (Math.Cos(phi) * Math.Cos(phi) * Math.Cos(phi)) * ok * (5.0 - (tanphi * tanphi) + 9.0 * eta + 4.0 * (eta * eta)) / 24.0;
            double FALSE_NORTHING = phi < 0.0 ? 10000000.0 : 0.0; // IF THE LATITUDE IS SOUTHERN HEMISPHERE, ADD 10,000,000 METERS
            double d_l = lam - cm; /* Delta longitude */
            northing = FALSE_NORTHING + x_0 + d_l * d_l * p2 + d_l * d_l * d_l * d_l * p4 + d_l * d_l * d_l * d_l * d_l * d_l + 0.5; // adding 0.5 ensures rounding (not truncation) to the lower integer

            /*  Compute Easting  */
            double p1 = rho * Math.Cos(phi) * ok;
            double p3 = rho * (Math.Cos(phi) * Math.Cos(phi) * Math.Cos(phi)) * (1.0 - (tanphi * tanphi) + eta) / 6.0;
            double FALSE_EASTING = fe;
            // First- and third-order terms in the longitude difference from the central meridian,
            // in radians.
            double eastingOffset = d_l * p1 + d_l * d_l * d_l * p3;
            easting = FALSE_EASTING + eastingOffset + 0.5; // adding 0.5 ensures rounding (not truncation) to the lower integer

            if (northing >= 9999999.0) // within 1 meter of the exact value, round-down
            {
                // Holding northing below 10,000,000 keeps seven integer digits, which UtmToMgrs's
                // fixed digit positions need; a point just south of the equator would otherwise
                // reach 10,000,000.
                northing = 9999999.0;
            }
        }

        public static void LatLonToUtmWGS84(out int utmXZone, out char utmYZone, out double easting, out double northing, double lat, double lon)
        {
            LatLonToUtm(WGS84_A, WGS84_F, out utmXZone, out utmYZone, out easting, out northing, lat, lon);
        }

        private static char[] bandLetters = new char[20]
        {
            'C',
            'D',
            'E',
            'F',
            'G',
            'H',
            'J',
            'K',
            'L',
            'M',
            'N',
            'P',
            'Q',
            'R',
            'S',
            'T',
            'U',
            'V',
            'W',
            'X'
        };

        // https://en.wikipedia.org/wiki/Military_Grid_Reference_System

        private static char[][] mgrsEastTab = new char[][]
        {
            new char[9]{ '*','S','T','U','V','W','X','Y','Z'},
            new char[9]{ '*','A','B','C','D','E','F','G','H'},
            new char[9]{ '*','J','K','L','M','N','P','Q','R'}
        };
        /// <summary>
        /// Row letter by [parity of the millions digit][hundred-thousands digit][0 for odd zones, 1
        /// for even]; letters A to V repeat every 2,000 km, and even zones start five letters
        /// later, at F.
        /// </summary>
        private static char[][][] mgrsNorthTab = new char[][][]
        {
            new char[10][] { new char[2] { 'A', 'F' }, new char[2] { 'B', 'G' }, new char[2] { 'C', 'H' }, new char[2] { 'D', 'J' }, new char[2] { 'E', 'K' }, new char[2] { 'F', 'L' }, new char[2] { 'G', 'M' }, new char[2] { 'H', 'N' }, new char[2] { 'J', 'P' }, new char[2] { 'K', 'Q' } },
            new char[10][] { new char[2] { 'L', 'R' }, new char[2] { 'M', 'S' }, new char[2] { 'N', 'T' }, new char[2] { 'P', 'U' }, new char[2] { 'Q', 'V' }, new char[2] { 'R', 'A' }, new char[2] { 'S', 'B' }, new char[2] { 'T', 'C' }, new char[2] { 'U', 'D' }, new char[2] { 'V', 'E' } },
        };

        /// <summary>
        /// Centre latitude of a band: C gives −76, U gives 16·8 − 76 = 52, and X, spanning 72 to
        /// 84, gives 78. A letter not listed, lowercase included, yields index −1 and so −84.
        /// </summary>
        private static double zdlMedianLat(char band)
        {
            string bands = "CDEFGHJKLMNPQRSTUVWXX";
            if (band == 'X')
                return 78.0;
            int bandIdx = bands.IndexOf(band); // 0, 8, ...
            return bandIdx * 8 - 76;
        }

        /// <summary>
        /// The column letter gives the hundred-thousands of easting, but the row letter fixes
        /// northing only modulo 2,000 km, so the band's centre latitude picks the cycle. Returns
        /// false for a zone outside 1 to 60 or a letter not in cols.
        /// </summary>
        public static bool MgrsToUtm(int zone, char band, char mgrsEast, char mgrsNorth, double easting, double northing, out double outEasting, out double outNorthing)
        {
            string cols = "ABCDEFGHJKLMNPQRSTUVWXYZ";

            outEasting = 0.0;
            outNorthing = 0.0;

            if (zone < 1 || zone > 60)
                return false;

            int mgrsEastIdx = cols.IndexOf(mgrsEast);
            int mgrsNothIdx = cols.IndexOf(mgrsNorth);
            if (mgrsEastIdx < 0 || mgrsNothIdx < 0)
                return false;

            // Column letters come in sets of eight that change with zone % 3 (A–H, J–R, S–Z), so
            // each maps to 1 to 8: V, index 19, gives 4, i.e. 400,000 m.
            int col = (mgrsEastIdx % 8) + 1;
            int rowBase = 20 - (zone % 2 == 0 ? 5 : 0);
            // Odd zones count rows from A, even ones from F: in an even zone F gives (15 + 5) % 20
            // = 0.
            int row = (rowBase + mgrsNothIdx) % 20;

            // Band centre as rough northing in 100 km units, 90° being about 10,000 km, plus 100
            // units of false northing for southern bands.
            double medLat = zdlMedianLat(band) * 100.0 / 90.0 + ((band >= 'C' && band <= 'M') ? 100.0 : 0.0);
            // Picks row + 20k nearest that estimate: zone 33, band U, row P (13) gives 52·100/90 ≈
            // 57.8, (57.8 − 13)/20 ≈ 2.24, rounded 2, so row 53 and northing 5,300,000 plus
            // offset.
            int correction = (int) Math.Round((medLat - row) / 20.0) * 20;
            row += correction;

            outEasting = col * 100000 + easting;
            outNorthing = row * 100000 + northing;

            return true;
        }


        /// <summary>
        /// Reads letters off the decimal digits of the truncated metres, so easting must stay below
        /// 1,000,000 and northing below 10,000,000 to fit seven digits. Zone 33, easting 412345,
        /// northing 5312345 give 'V', 'P' and offsets 12345, 12345.
        /// </summary>
        public static void UtmToMgrs(int zone, double easting, double northing, out double newEasting, out double newNorthing, out char mgrsEast, out char mgrsNorth)
        {
            string str = String.Format(CultureInfo.InvariantCulture, "{0:0000000}", Math.Truncate(easting));
            string str2 = String.Format(CultureInfo.InvariantCulture, "{0:0000000}", Math.Truncate(northing));

            // ..., 1 -> 1, 2 -> 2, 3 -> 0, 4 -> 1, 5 -> 2
            int idx = zone % 3;
            // The hundred-thousands digit of easting, 1 to 8 in a valid zone, picks a letter in
            // the zone's set; index 0 holds '*'.
            int idx2 = int.Parse(str[1].ToString());
            mgrsEast = mgrsEastTab[idx][idx2];
            // The last five digits are the offset inside the square, 0 to 99,999 m.
            newEasting = Double.Parse(str.Substring(2));

            int idx3 = (int.Parse(str2[0].ToString()) % 2) == 0 ? 0 : 1;
            int idx4 = int.Parse(str2[1].ToString());
            int idx5 = (zone % 2 == 0) ? 1 : 0;
            mgrsNorth = mgrsNorthTab[idx3][idx4][idx5];
            newNorthing = Double.Parse(str2.Substring(2));
        }


        // to get these constants, do Google search q="GeographicLib::Constants::WGS84_a()" 
        private const double WGS84_A = 6.378137e+6; // [m]
        /// <summary>
        /// WGS84 flattening, 1/298.257223563.
        /// </summary>
        private const double WGS84_F = 0.0033528106647474805; //	[]
        /// <summary>
        /// False easting: the central meridian lies at 500,000 m.
        /// </summary>
        private const double fe = 500000.0;
        /// <summary>
        /// Scale factor on the central meridian.
        /// </summary>
        private const double ok = 0.9996;
        /// <summary>
        /// UTM and UTM_Spacy format identically; MGRS joins all parts and MGRS_Spacy spaces them.
        /// </summary>
        public enum UtmFormat
        {
            UTM,
            UTM_Spacy,
            MGRS,
            MGRS_Spacy
        };


        private const double deg2rad = Math.PI / 180.0;
        private const double rad2deg = 180.0 / Math.PI;


        // Private member variables
        private int ivZone;
        /// <summary>
        /// The UTM and MGRS fields describe the same point and are assigned only together, by
        /// constructors and TryParse.
        /// </summary>
        private char ivBand;
        private double ivEasting;
        private double ivNorthing;

        /// <summary>
        /// Letters of the 100 km square; the offsets are metres within it, 0 to 99,999 from
        /// UtmToMgrs, or scaled up from fewer digits by TryParse.
        /// </summary>
        private char ivMgrsEastChar;
        private char ivMgrsNorthChar;
        private double ivMgrsEasting;
        private double ivMgrsNorthing;
    }
}
