using System.Collections.Generic;
using System.Xml.Serialization;

namespace FENVERIA
{
  /// <summary>
  /// Holds additional informations on track files which can not
  /// be saved in trackdata class, e.g. for file conversion
  /// </summary>
  public class TrackFileInfo
  {

    /// <summary>Number of tracks</summary>
    public int trackCount;
    /// <summary>Filetype e.g. nmea or igc</summary>
    public string fileType;
    /// <summary>Number of waypoints</summary>
    public int waypoints;
    /// <summary>Information about each track in file</summary>
    public List<TrackInfo> trackInfo;

    /// <summary>
    /// ctor
    /// </summary>
    public TrackFileInfo()
    {
      // Starts empty. trackInfo is never null, so callers can add to it straight away.
      trackCount  = 0;
      fileType    = "";
      waypoints   = 0;
      trackInfo   = new List<TrackInfo>();
    }


  } // class TrackFileInfo

} // namespace
