using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Data;
using System.Globalization;
using System.Text;
using System.Management;
using System.Text.RegularExpressions;
using System.Net;

using Microsoft.Win32;

namespace FENVERIA
{
  /// <summary>
  /// Collection of various utility functions...
  /// </summary>
  class Utils
  {

    /// <summary>
    /// Truncates a double with a special number of digits after the comma
    /// e.g. 3.1415 with decDigits = 2 -> 3.14
    /// adapted from http://www.codeproject.com/KB/cs/fastmath.aspx
    /// </summary>
    public static double Truncate( double value, int decDigits )
    {
        // Math.Truncate drops digits toward zero, so negative values move up. For example, -3.1415
        // with decDigits = 2 gives -3.14, not -3.15.
        double cut = Math.Pow( 10, decDigits );
        // Splitting off the integer part first keeps the scaled product small. Only the fraction
        // is multiplied by 10^decDigits, so large values keep their precision.
        double div = Math.Truncate( value ) ;
        return div + ( Math.Truncate( ( value - div ) * cut ) / cut );
    }

    /// <summary>
    /// Executes a (suppressed console) process and waits for exit code...
    /// </summary>
    public static int ExecuteCommand( string command, string args, int timeout, out string errors )
    {
      // Stays -1 unless the process starts and its exit code can be read. Any exception also maps
      // to -1.
      int retval = -1;
      errors = "";

      // build input and start process...
      try
      {
        // build input and start process...
        ProcessStartInfo psi    = new ProcessStartInfo( command, args );
        psi.CreateNoWindow      = true;
        // Stream redirection needs UseShellExecute = false. Without it, Process.Start throws and
        // the method returns -1.
        psi.UseShellExecute     = false;
        psi.RedirectStandardError = true;

        // and wait for return code...
        using( Process ps = Process.Start( psi ) )
        {
          // This reads stderr to its end before waiting. The child can then never block on a full
          // error pipe. The catch is that a child which never closes stderr stalls here, and the
          // timeout does not apply.
          errors      = ps.StandardError.ReadToEnd();
          // The result of the wait is ignored. If the timeout expires first, reading ExitCode
          // throws on a running process, and the catch turns that into -1.
          ps.WaitForExit( timeout );
          retval      = ps.ExitCode;
        }
      }
      catch
      {
        return -1;
      }

      return retval;
    } // ExecuteCommand


    /// <summary>
    /// Returns an array with a collection of all available com-ports,
    /// sorted by number and with the friendly name of that port
    /// from the registry if available
    /// </summary>
    public static Tuple<string,string>[] GetComPorts()
    {
      // read friendly port names via registry and init names (can fail if not used under win)...
      Dictionary<string, string> frNames = new Dictionary<string,string>();
      // A missing registry key or an access failure leaves frNames empty. Ports are then returned
      // with empty friendly names.
      try
      {
        // Each value name under this key is a device path and its data is the port name. The map
        // is therefore keyed by port name, e.g. "COM3".
        using( RegistryKey rk = Registry.LocalMachine.OpenSubKey( "Hardware\\Devicemap\\Serialcomm\\", false ) )
        {
          String[] valueNames = rk.GetValueNames();
          foreach( string s in valueNames )
          {
            string value = rk.GetValue( s ).ToString();
            // Add throws on a duplicate port name. That exception ends the whole loop through the
            // catch below, so later names are lost.
            frNames.Add( value, s.Replace( "\\Device\\", "" ) );
          }
        }
      }
      catch{} // in 95, 98, ME branch is missing...

      // add all found port numbers...
      List<string> cpNames = new List<string>();
      // GetPortNames can report the same port more than once. Duplicates are removed before
      // sorting.
      string[] spNames = SerialPort.GetPortNames();
      foreach( string s in spNames )
      {
        // skip dubs...
        if( cpNames.Contains( s ) )
          continue;

        cpNames.Add( s );
      }

      // sort numbered...
      cpNames.Sort( NatSort.NatCompare );

      // init result array with corresponding names if found...
      Tuple<string,string>[] cpNamesFriendly = new Tuple<string, string>[cpNames.Count];
      // The result keeps the sorted order. Value1 is the port name and Value2 is the friendly name,
      // or "" when none was found.
      for( int i = 0; i<cpNames.Count; i++ )
      {
        string addName = ( frNames.ContainsKey( cpNames[i] ) )
          ? frNames[cpNames[i]]
          : "";
        cpNamesFriendly[i] = new Tuple<string, string>( cpNames[i], addName );
      }

      return cpNamesFriendly;
    } // GetComPorts()


    /// <summary>
    /// Gets a given image and resizes it to target size
    /// </summary>
    public static void ResizeImage( string OriginalFile, string NewFile, int NewWidth, int MaxHeight, bool OnlyResizeIfWider )
    {
      // Image.FromFile keeps the source file locked until the image is disposed. If Save throws,
      // neither image is disposed.
      System.Drawing.Image FullsizeImage = System.Drawing.Image.FromFile(OriginalFile);
      System.Drawing.Image NewImage = ResizeImage( FullsizeImage, NewWidth, MaxHeight, OnlyResizeIfWider );

      // Save the new image to a file
      NewImage.Save( NewFile );

      // Clear handle to original file so that we can overwrite it if necessary
      FullsizeImage.Dispose();

      // Dispose new image
      NewImage.Dispose();
    }

    /// <summary>
    /// Gets a given image and resizes it to target size
    /// </summary>
    public static System.Drawing.Image ResizeImage( System.Drawing.Image FullsizeImage, int NewWidth, int MaxHeight, bool OnlyResizeIfWider )
    {
      // rotate and flip to remove possibly orientation data...
      FullsizeImage.RotateFlip( System.Drawing.RotateFlipType.Rotate180FlipNone );
      // Two 180° turns leave the pixels unchanged. They make GDI+ re-render the bitmap and drop
      // any orientation state first.
      FullsizeImage.RotateFlip( System.Drawing.RotateFlipType.Rotate180FlipNone );

      // prevent resizing smaller images...
      if( OnlyResizeIfWider && FullsizeImage.Width <= NewWidth )
        NewWidth = FullsizeImage.Width;

      // calculate height
      int NewHeight = FullsizeImage.Height * NewWidth / FullsizeImage.Width;

      // respect max height as well
      if( NewHeight > MaxHeight )
      {
          // Resize with height instead
          NewWidth = FullsizeImage.Width * MaxHeight / FullsizeImage.Height;
          NewHeight = MaxHeight;
      }

      // The callback and data arguments are unused here. GetThumbnailImage requires them but
      // ignores them.
      return FullsizeImage.GetThumbnailImage( NewWidth, NewHeight, null, IntPtr.Zero );
    } // ResizeImage


    /// <summary>
    /// Reads a whole data array from stream
    /// </summary>
    public static void ReadWholeArray( Stream stream, byte[] data )
    {
      // Stream.Read may return fewer bytes than asked for. The loop repeats until the whole array
      // is filled.
      int offset = 0;
      int remaining = data.Length;
      while( remaining > 0 )
      {
        int read = stream.Read(data, offset, remaining);
        // A read of 0 means the stream ended early. The exception reports how many bytes were
        // still missing.
        if (read <= 0)
          throw new EndOfStreamException(String.Format("End of stream reached with {0} bytes left to read", remaining));
        remaining -= read;
        offset += read;
      }
    } // ReadWholeArray


    /// <summary>
    /// Calulates Speed from distance (m) and time (TimeSpan), output in km/h
    /// </summary>
    public static double Speed( double dist, TimeSpan timespan )
    {
      // A zero or negative duration gives 0 instead of dividing by zero.
      if( timespan.TotalSeconds <= 0 )
        return 0.0;

      // Metres per second times 3.6 gives km/h. For example, 1000 m in 5 minutes is 12 km/h.
      return ( ( dist * 3600.0) / timespan.TotalSeconds ) / 1000.0;
    } // Speed


    /// <summary>
    /// Calculates velocity from deltaSpeed and deltaSecs (deltaSpeed is km/h and out is m/s)
    /// </summary>
    public static double Velocity( double deltaSpeed, double deltaSecs )
    {
      // A zero or negative interval gives 0 instead of dividing by zero.
      if( deltaSecs <= 0 )
        return 0.0;

      // Dividing by 3.6 turns km/h into m/s. The result is a rate of change per second, so 36 km/h
      // over 5 s gives 2.
      return ( ( deltaSpeed / 3.6 ) / deltaSecs );
    } // Velocity


    /// <summary>
    /// Conversion degrees to rad
    /// </summary>
    public static double DegToRad( double degrees )
    {
      // π/180 to nine digits. RadToDeg uses the matching inverse, so a round trip is close to
      // exact but not bit-exact.
      return 0.017453292 * degrees;
    } // DegToRad


    /// <summary>
    /// Conversion rad to degrees
    /// </summary>
    public static double RadToDeg( double radians )
    {
      return 57.29577951 * radians;
    } // RadToDeg


    /// <summary>
    /// Conversion radians to brng
    /// </summary>
    public static double RadtoBrng( double radians )
    {
      // Shifts the Atan2 range (-180..180] into [0..360). For example, -90° becomes 270°.
      return ( RadToDeg(radians) + 360.0 ) % 360.0;
    } // Radtobrng


    /// <summary>
    /// Converts lat / lng / alt to ecef and writes to vector
    /// </summary>
    public static Vector3 EcfVector( double lat, double lng, double alt )
    {
      double x, y, z;
      // Latitude and longitude are in degrees and altitude is in metres. The vector is
      // Earth-centred Earth-fixed.
      LLHtoECEF( lat, lng, alt, out x, out y, out z );

      return new Vector3( x, y, z );
    } // EcfVector()


    /// <summary>
    /// shortcut using trackpoint directly
    /// </summary>
    public static Vector3 EcfVector( TrackPoint tp, bool mode3D )
    {
      // With mode3D false, the altitude is forced to 0. The point then lies on the ellipsoid
      // surface.
      return EcfVector(
        tp.pos.LatDeg(),
        tp.pos.LngDeg(),
        mode3D ? tp.altitude : 0.0
      );
    } // EcfVector()


    /// <summary>
    /// gets deg vector, with lng as x-axis...
    /// </summary>
    public static Vector3 DegVector( TrackPoint tp )
    {
      // Longitude goes on x and latitude on y, so the vector plots like a map.
      return new Vector3( tp.pos.LngDeg(), tp.pos.LatDeg(), 0.0 );
    } // DegVector()


    /// <summary>
    /// Converts lat / lng with alt (in meter) to x / y / z in ECEF
    /// angles must be given in degree, altitude in meter
    /// source: http://wiki.lofarolabs.com/index.php/Coordinate_Systems
    /// </summary>
    public static void LLHtoECEF( double lat, double lng, double alt, out double x, out double y, out double z )
    {
      // The WGS84 semi-major axis and first eccentricity squared.
      const double equatorEarthRadius  =  6378137.0;
      const double eccentricity2       =  0.00669437999014;

      // using geocentric latitude and calculate the Normal (along the ellipsoid surface
      // from the cartesian plane to the surface of the ellipsoid
      lat = DegToRad(lat);
      lng = DegToRad(lng);
      // c is the prime vertical radius of curvature. It equals 6378137 m at the equator and grows
      // towards the poles.
      double c = equatorEarthRadius / Math.Sqrt( 1.0 - eccentricity2 * Math.Sin(lat) * Math.Sin(lat) );

      // calculations
      x = ( c + alt ) * Math.Cos(lat) * Math.Cos(lng);
      y = ( c + alt ) * Math.Cos(lat) * Math.Sin(lng);
      // z uses c scaled by (1 - e²) because the ellipsoid is flattened along the polar axis.
      z = ( c * ( 1.0 - eccentricity2 ) + alt ) * Math.Sin(lat);
    } // LLHtoECEF


    /// <summary>
    /// Converts ECEF to lat / lng with alt (in meter)
    /// angles will be given in degree, altitude in meter
    /// source: http://wiki.lofarolabs.com/index.php/Coordinate_Systems
    /// </summary>
    public static void ECEFtoLLH( double x, double y, double z, out double lat, out double lng, out double alt )
    {
        // see source...
        const double semi_major_axis  =  6378137.0;
        const double eccentricity2    =  0.00669437999014;
        double height = 0.0;
        double normalRadius = semi_major_axis;

        // See source...
        lng = RadToDeg( Math.Atan2( y, x ) );
        lat = 0.0;
        // A fixed 50 iterations with no convergence check. x = y = 0 (on the polar axis) makes the
        // denominator zero.
        for( int i = 0; i < 50; i++ )
        {
          double tan_phi = z / ( normalRadius * ( 1.0 - eccentricity2 ) + height );
          lat = Math.Atan( ( z + eccentricity2 * normalRadius * tan_phi ) / Math.Sqrt( x*x + y*y ) );
          normalRadius = semi_major_axis / Math.Sqrt( 1.0 - eccentricity2 * Math.Sin(lat) * Math.Sin(lat) );
          // Height depends on cos(lat), which loses precision near the poles.
          height = Math.Sqrt( ( x * x ) + ( y * y ) ) / Math.Cos(lat) - normalRadius;
        }

        // transform angles to degree, see source...
        lat = RadToDeg(lat);
        alt = height;
    } // ECEFtoLLH


    /// <summary>
    /// Converts ecef to ned, applying given lat and lng bias...
    /// </summary>
    public static void ECEFtoNED( double x, double y, double z, double lat, double lng, double alt, out double north, out double east, out double down )
    {
      // lat and lng are used as radians here, unlike LLHtoECEF, which takes degrees. alt is not
      // used.
      double cp = Math.Cos( lat );
      double sp = Math.Sin( lat );
      double cl = Math.Cos( lng );
      double sl = Math.Sin( lng );

      // The rows are the north, east and down unit vectors expressed in ECEF. Element [1,2] stays
      // 0 from the array allocation.
      double[,] dcm = new double[3,3];
      dcm[0,0] = -sp * cl;
      dcm[0,1] = -sp * sl;
      dcm[0,2] = cp;

      dcm[1,0] = -sl;
      dcm[1,1] = cl;

      dcm[2,0] = -cp * cl;
      dcm[2,1] = -cp * sl;
      dcm[2,2] = -sp;

      // transform input ecef vector to ned reference system
      north = dcm[0,0]*x + dcm[0,1]*y + dcm[0,2]*z;
      east  = dcm[1,0]*x + dcm[1,1]*y + dcm[1,2]*z;
      down  = dcm[2,0]*x + dcm[2,1]*y + dcm[2,2]*z;

      // invert sign of down component...
      down = -down;
    } // ECEFtoNED


    /// <summary>
    /// Converts ned to ecef, applying given lat and lng bias...
    /// </summary>
    public static void NEDtoECEF( double north, double east, double down, double lat, double lng, double alt, out double x, out double y, out double z )
    {
      // The transpose of the ECEF-to-NED matrix from ECEFtoNED is applied here. lat and lng
      // are in radians and alt is unused.
      double cp = Math.Cos( lat );
      double sp = Math.Sin( lat );
      double cl = Math.Cos( lng );
      double sl = Math.Sin( lng );

      double[,] dcm = new double[3,3];
      dcm[0,0] = -sp * cl;
      dcm[0,1] = -sp * sl;
      dcm[0,2] = cp;

      dcm[1,0] = -sl;
      dcm[1,1] = cl;

      dcm[2,0] = -cp * cl;
      dcm[2,1] = -cp * sl;
      dcm[2,2] = -sp;

      // transform input ned vector to ecef reference system
      x = dcm[0,0]*north + dcm[1,0]*east + dcm[2,0]*down;
      y = dcm[0,1]*north + dcm[1,1]*east + dcm[2,1]*down;
      z = dcm[0,2]*north + dcm[1,2]*east + dcm[2,2]*down;
    } // NEDtoECEF


    /// <summary>
    /// Calulates the distance in m between two points using
    /// the Haversine formula
    /// http://www.movable-type.co.uk/scripts/latlong.html
    /// </summary>
    public static double DistHaversine (double lat1, double lon1, double lat2, double lon2)
    {
        // Differences are taken in degrees before converting. This matches converting each point
        // separately.
        double dLat = DegToRad(lat2 - lat1);
        double dLon = DegToRad(lon2 - lon1);
        lat1 = DegToRad(lat1);
        lat2 = DegToRad(lat2);

        double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(lat1) * Math.Cos(lat2) *
                Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
        // Atan2 stays stable for both very small and antipodal distances, where a plain asin can
        // lose accuracy.
        double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        // A mean spherical Earth radius of 6371 km. The result is converted to metres.
        double d = 6371 * c;

        return d * 1000;
    } // DistHaversine


    /// <summary>
    /// Calculates the "initial" bearing to go from first
    /// to second point, see http://www.movable-type.co.uk/scripts/latlong.html
    /// </summary>
    public static double InitialBearing( double lat1, double lon1, double lat2, double lon2 )
    {
      lat1 = DegToRad(lat1);
      lat2 = DegToRad(lat2);
      double dLon = DegToRad(lon2 - lon1);

      // The y and x parts of the forward azimuth. Atan2 gives the quadrant, and RadtoBrng maps it
      // to 0..360 from north.
      double y = Math.Sin(dLon) * Math.Cos(lat2);
      double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLon);

      return RadtoBrng( Math.Atan2( y, x ) );
    } // InitialBearing


    /// <summary>
    /// Uses the vincenty formula to get distance on ellipsoid
    /// http://en.wikipedia.org/wiki/Vincenty%27s_formula
    /// source: http://www.codeproject.com/KB/cs/Vincenty.aspx
    /// with small fixes...
    /// </summary>
    public static List<double> CalcVincentyDistance( double latDeg1, double lngDeg1, double latDeg2, double lngDeg2 )
    {
      // Returns [distance in metres, initial bearing in degrees]. Both are 0 for identical points.
      List<double> retVal = new List<double>(2);

      double phi1   = Utils.DegToRad( latDeg1 );
      double lambda1 = Utils.DegToRad( lngDeg1 );
      double phi2   = Utils.DegToRad( latDeg2 );
      double lambda2 = Utils.DegToRad( lngDeg2 );

      // WGS84 axes are given in km, so b*A*σ comes out in km before the ×1000.
      double a = 6378.137;
      double b = 6356.7523142;
      double f = 1/298.257223563; // height/flattening factor of body (Earth:1/298.257223563)
      double L = lambda2-lambda1; // difference in longitude
      double U1 = Math.Atan((1-f)*Math.Tan(phi1));
      double U2 = Math.Atan((1-f)*Math.Tan(phi2));
      double sinU1 = Math.Sin(U1), cosU1 = Math.Cos(U1);
      double sinU2 = Math.Sin(U2), cosU2 = Math.Cos(U2);
      // Starting lambdaP at 2π makes sure the loop body runs at least once.
      double lambda = L, lambdaP = 2 * Math.PI;
      int iterLimit = 20;

      double sinSigm   = 0.0;
      double cosSigm   = 0.0;
      double cos2Sigm  = 0.0;
      double sigm      = 0.0;
      double cosSqAlpha = 0.0;

      while( Math.Abs(lambda-lambdaP) > 1e-11 && iterLimit > 0 )
      {
          double sinLambda = Math.Sin(lambda);
          double cosLambda = Math.Cos(lambda);
          sinSigm = Math.Sqrt( Math.Pow(cosU2*sinLambda,2.0) + Math.Pow((cosU1*sinU2-sinU1*cosU2*cosLambda),2.0) );

          // bugfixes first small addition to perfectly exact coord match...
          if( sinSigm == 0.0 )
          {
            retVal.Add( 0.0 );
            retVal.Add( 0.0 );
            return retVal;
          }

          cosSigm = sinU1*sinU2 + cosU1*cosU2*cosLambda;
          sigm = Math.Atan2(sinSigm, cosSigm);
          double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigm;
          cosSqAlpha = 1 - Math.Pow( sinAlpha, 2.0 );

          // fix2: second small fix, division by zero in some cases otherwise...
          if( cosSqAlpha != 0.0 )
          {
            cos2Sigm = cosSigm - 2 * (sinU1 * sinU2 / cosSqAlpha);
          }
          else
          {
            cos2Sigm = 0.0;
          }
          double C = f/16*cosSqAlpha*(4+f*(4-3*cosSqAlpha));
          lambdaP = lambda;
          lambda = L + (1-C) * f * sinAlpha *
          (sigm + C*sinSigm*(cos2Sigm+C*cosSigm*(-1+2*Math.Pow(cos2Sigm,2))));

          iterLimit--;
      }

      // Nearly antipodal points can fail to converge within 20 iterations, and this throws.
      if (iterLimit==0)
          throw( new ApplicationException("Vincenty formula failed to converge!" ) );

      double uSq = cosSqAlpha * (Math.Pow(a,2) - Math.Pow(b,2)) / Math.Pow(b,2);
      double A = 1 + uSq/16384*(4096+uSq*(-768+uSq*(320-175*uSq)));
      double B = uSq/1024 * (256+uSq*(-128+uSq*(74-47*uSq)));
      double deltaSigma = B*sinSigm*(cos2Sigm+B/4*(cosSigm*(-1+2*Math.Pow(cos2Sigm,2) )-
        B/6*cos2Sigm*(-3+4*Math.Pow(sinSigm,2))*(-3+4*Math.Pow(cos2Sigm,2))));
      double distMeters = (b*A*(sigm-deltaSigma))*1000;
      // Uses the converged lambda, not L, for the forward azimuth.
      double initialBearingRad = Math.Atan2(cosU2*Math.Sin(lambda),  cosU1*sinU2-sinU1*cosU2*Math.Cos(lambda));
      double initialBearing = (360 + Utils.RadToDeg(initialBearingRad)) % 360.0;

      retVal.Add( distMeters );
      retVal.Add( initialBearing );
      return retVal;
    } // CalcVincentyDistance()


    /// <summary>
    /// Gets a webpage by it's url
    /// (see http://www.developerfusion.co.uk/show/165/3/)
    /// plus regexp see http://www.codeguru.com/csharp/csharp/cs_data/cs_network/reading/article.php/c1839
    /// </summary>
    public static String GetPageByUrl( String url )
    {
      StringBuilder sb = new StringBuilder();
      byte[] buf = new byte[8192];

      // Any network or HTTP error returns "". Callers cannot tell that apart from an empty page.
      try
      {
         HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
         HttpWebResponse response = (HttpWebResponse) request.GetResponse();

         using( Stream resStream = response.GetResponseStream() )
         {
           int count;
           while( ( count = resStream.Read( buf, 0, buf.Length ) ) > 0 )
           {
             // Bytes are decoded as ASCII, one chunk at a time. Non-ASCII characters, such as
             // accented country names, become '?'.
             string tmp = System.Text.Encoding.ASCII.GetString( buf, 0, count );
             sb.Append( tmp );
           }
         }
         response.Close();
      }
      catch
      {
         return "";
      }

      return sb.ToString();
    } // GetPageByUrl


    /// <summary>
    /// Gets the utcOffset for a given point at earth and
    /// a given time in UTC
    /// http://ws.geonames.org/timezone?lat=50.01&lng=10.2
    /// </summary>
    public static bool UtcOffsetForPosAndTime( double lat, double lng, DateTime utcDate, out String countryCode, out String countryName, out TimeSpan utcOffset )
    {
      // address, see http://ws.geonames.org/timezone?lat=50.01&lng=10.2
      String url = String.Format( CultureInfo.InvariantCulture, "http://ws.geonames.org/timezone?lat={0}&lng={1}", lat, lng );
      // The invariant culture keeps '.' as the decimal separator in the query on any system
      // locale.
      String resPage = GetPageByUrl( url );

      // init regex options on xml...
      Match m;

      // Results (catch errors e.g. site down)
      utcOffset     = new TimeSpan(0);
      countryCode   = "";
      countryName   = "";

      // parse result...
      if( ( m = Regex.Match( resPage, @"<countryCode>(?<countryCode>[^<]*)</countryCode>" ) ).Success )
      {
        countryCode = m.Groups["countryCode"].Value;
      }

      if( ( m = Regex.Match( resPage, @"<countryName>(?<countryName>[^<]*)</countryName>" ) ).Success )
      {
        countryName = m.Groups["countryName"].Value;
      }

      if( ( m = Regex.Match( resPage, @"<timezoneId>(?<tzid>[^<]*)</timezoneId>" ) ).Success )
      {
        String timeZoneId = m.Groups["tzid"].Value;

        try
        {
          // get time zone and convert to local from given utc
          PublicDomain.TzTimeZone tz = PublicDomain.TzTimeZone.GetTimeZone( timeZoneId );
          // The offset is local minus UTC at the given instant, so it includes daylight saving
          // time then. For example, a position in Germany in summer gives +02:00.
          DateTime localDate = tz.ToLocalTime( utcDate );

          // calculate difference of resulting date
          utcOffset = localDate - utcDate;
        }
        catch
        {
          // could not find timezone, e.g. due to timezone database corruption...
          return false;
        }

        return true;
      }

      // Without a timezoneId, for example when the page is empty, the result is false and
      // utcOffset is zero.
      return false;
    } // UtcOffsetForPosAndTime

  } // class Utils
} // namespace
