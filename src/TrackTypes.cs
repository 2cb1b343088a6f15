using System;

namespace FENVERIA
{
  /// <summary>
  /// Storage format of a loaded track set. Unset: cannot be saved in place.
  /// </summary>
  public enum TrackFormat
  {
    Unset,
    TK1,
    TK2,
    TK3,
    GPX,
    NMEA,
    GNAVTRL,
    ITRAVEL_ITM
  }

  /// <summary>
  /// Sampling of the altitude up/down statistics. Stored by name in the options.
  /// </summary>
  public enum TrackStatGridMode
  {
    NoGrid,
    DistGrid,
    TimeGrid
  }

  /// <summary>
  /// Mode of Track.CorrectTimestamps for runs of equal timestamps.
  /// </summary>
  public enum TrackTsCorrection
  {
    None,
    /// <summary>Spread each run evenly over the following second</summary>
    True,
    /// <summary>Keep only the first point of each run</summary>
    Remove
  }

  /// <summary>
  /// One track list column or chart series. Stored by name in the options;
  /// the TrackCol table gives the display order.
  /// </summary>
  public enum TrackColType
  {
    Index,
    Waypoint,
    Pause,
    DateTime,
    Latitude,
    Longitude,
    Altitude,
    RelTime,
    RelDist,
    AbsDist,
    RelSpeed,
    Velocity,
    VertDist,
    VertSpeed,
    VertVelocity,
    Bearing,
    Temperature,
    Pressure,
    HeartRate,
    FixMode,
    SatsInView,
    PDOP,
    HDOP,
    VDOP
  }

  /// <summary>
  /// Information about one track in a track file.
  /// </summary>
  public class TrackInfo
  {
    /// <summary>Time of the first point</summary>
    public DateTime startTime;
    /// <summary>Track comment</summary>
    public string comment;
    /// <summary>Number of waypoints, -1 if unknown</summary>
    public int waypoints = -1;
  }

  /// <summary>
  /// Properties of one photo for the photo KMZ.
  /// </summary>
  public class FileProp
  {
    public string filename;
    public double latitude;
    public double longitude;
    public double altitude;
    public int width;
    public int height;
    public DateTime dateTime;
  }

  /// <summary>
  /// One heart rate sample.
  /// </summary>
  public class HeartRateElem
  {
    public DateTime date;
    public int heartRate;
  }

  /// <summary>
  /// How the heart rate samples are shifted in time.
  /// </summary>
  public enum HeartRateAdjustMode
  {
    None,
    /// <summary>First sample at a given track point</summary>
    TrackPoint,
    /// <summary>First sample at the start of the track</summary>
    Start
  }

  /// <summary>
  /// How a heart rate value is assigned to a track point.
  /// </summary>
  public enum HeartRateAssignMode
  {
    /// <summary>Nearest sample</summary>
    None,
    /// <summary>Linear interpolation</summary>
    Interpolate
  }
}
