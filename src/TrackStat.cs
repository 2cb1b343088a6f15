using System;
using System.Xml.Serialization;

namespace FENVERIA
{
  /// <summary>
  /// Holds options relating statistics class...
  /// </summary>
  public class TrackStatOpts
  {

    /// <summary>Grid mode for distance statistics...</summary>
    public TrackStatGridMode gridMode;

    /// <summary>USe each point in calulation (use only for some special conditions, e.g. seatosummit-points track merging...)</summary>
    public bool useEachPoint;

    /// <summary>Altitude jump on which up down is counted</summary>
    public uint altThreshold;
    /// <summary>Distance in meter for distance grid</summary>
    public uint distGrid;
    /// <summary>Time in min for time grid</summary>
    public uint timeGrid;
    /// <summary>speed below this value for pauseMinutes time to be interpreted as pause</summary>
    public double pauseSpeed;
    /// <summary>mins below pauseSpeed to interpret as pause</summary>
    public uint pauseMinutes;

    /// <summary>XmlOption-Manager-Name...</summary>
    public static String OmXmlName = "FENVERIA_TrackStatOptions";
    /// <summary>Section name for saving/loading the options</summary>
    public static String OmSectionName = "TrackStatOptions";

    /// <summary>
    /// Constructor...
    /// </summary>
    public TrackStatOpts( TrackStatGridMode gridMode, bool useEachPoint, uint altThreshold, uint distGrid, uint timeGrid, double pauseSpeed, uint pauseMinutes )
    {
      // Units: altThreshold and distGrid are metres, timeGrid and pauseMinutes are minutes, and
      // pauseSpeed is km/h.
      this.gridMode   = gridMode;
      this.useEachPoint = useEachPoint;
      this.altThreshold = altThreshold;
      this.distGrid   = distGrid;
      this.timeGrid   = timeGrid;
      this.pauseSpeed = pauseSpeed;
      this.pauseMinutes = pauseMinutes;
    } // ctor

    /// <summary>
    /// The value of def is ignored. Note that these defaults (1 m, 1 m, 1 min) differ from the ones
    /// FromOptions uses when keys are missing (5, 10, 5).
    /// </summary>
    public TrackStatOpts( bool def ) : this( TrackStatGridMode.NoGrid, false, 1, 1, 1, 0.5, 5 ) { }


    /// <summary>
    /// Convert to option manager
    /// </summary>
    public OptionManager ToOptions()
    {
      return ToOptions( OmXmlName, OmSectionName );
    } // ToOptions()

    /// <summary>
    /// Converts this to an OptionManager.
    /// </summary>
    public OptionManager ToOptions( string xmlName, string section )
    {
      // The key names here must match the ones FromOptions reads, or saved values fall back to
      // defaults on load.
      OptionManager om = new OptionManager( xmlName );
      om.SetValue( section, "TrackStatOptMode", gridMode );
      om.SetValue( section, "UseEachPoint", useEachPoint );
      om.SetValue( section, "AltitudeThreshold", altThreshold );
      om.SetValue( section, "DistGrid", distGrid );
      om.SetValue( section, "TimeGrid", timeGrid );
      om.SetValue( section, "PauseSpeed", pauseSpeed );
      om.SetValue( section, "PauseMinutes", pauseMinutes );
      return om;
    } // ToOptions


    /// <summary>
    /// Saves this given path.
    /// </summary>
    public bool ToFile( string path, string xmlName, string section )
    {
      // Builds a new OptionManager each time. The result is whatever its Save reports.
      return ToOptions( xmlName, section ).Save( path );
    }


    public bool ToFile( string path ) { return ToFile( path, OmXmlName, OmSectionName ); }


    /// <summary>
    /// Loads options from given Option-Manager object
    /// </summary>
    public void FromOptions( OptionManager om ) { FromOptions( om, OmSectionName ); }

    /// <summary>
    /// Every field is overwritten. A key missing in the section takes the default given here, not
    /// the current field value.
    /// </summary>
    public void FromOptions( OptionManager om, string section )
    {
      gridMode    = (TrackStatGridMode) om.GetValueEnum( section, "TrackStatOptMode", typeof( TrackStatGridMode ), TrackStatGridMode.NoGrid );
      useEachPoint = om.GetValue( section, "UseEachPoint", false );
      // The stored value is cast to uint without a range check, so a negative saved number would
      // wrap.
      altThreshold = (uint) om.GetValue( section, "AltitudeThreshold", 5 );
      distGrid    = (uint) om.GetValue( section, "DistGrid", 10 );
      timeGrid    = (uint) om.GetValue( section, "TimeGrid", 5 );
      pauseSpeed  = om.GetValue( section, "PauseSpeed", 0.5 );
      pauseMinutes = (uint) om.GetValue( section, "PauseMinutes", 5 );
    } // FromOptions


    /// <summary>
    /// Loads settings from given path.
    /// </summary>
    public bool FromFile( string path, string section)
    {
      // Read failing leaves this object unchanged and returns false. On success, the section is
      // applied as in FromOptions.
      OptionManager om = new OptionManager( TrackStatOpts.OmXmlName );

      if( !om.Read( path ) )
        return false;

      FromOptions( om, section );
      return true;
    } // FromFile

    public bool FromFile( string path ) { return FromFile( path, OmSectionName ); }


  } // class TrackStatOpts


  /// <summary>
  /// Storage class for calulated track statistic,
  /// distances are meters, times are timespans, speeds km/h,
  /// velocity m/s, pressure in mbar, height / altitude as well
  /// </summary>
  public class TrackStat
  {

    /// <summary>Refers to analysis results</summary>
    private TrackStatOpts trackStatOpts;

    /// <summary>Start / End point index in trackpoints</summary>
    private int startPoint;
    private int endPoint;

    /// <summary>distance</summary>
    private double distance;

    /// <summary>Max/Min Altitude</summary>
    private double altMin;
    private double altMax;

    /// <summary>Dist lowest / highest point in analyzed track pos (m)</summary>
    private double distMin;
    private double distMax;

    /// <summary>Up / Down</summary>
    private double altUp;
    private double altDown;

    /// <summary>Temperature range (C)</summary>
    private double tempMin;
    private double tempMax;

    /// <summary>Pressure range (mbar)</summary>
    private double pressureMin;
    private double pressureMax;

    /// <summary>Heartrate range</summary>
    private int heartRateMin;
    private int heartRateMax;

    /// <summary>Speed range (km/h)</summary>
    private double speedMin;
    private double speedMax;

    /// <summary>Calculated values from distance grid readings: Dist height in m</summary>
    private double vertDistMin;
    private double vertDistMax;

    /// <summary>Calculated values from distance grid readings: Vspeed in m/s</summary>
    private double vertSpeedMin;
    private double vertSpeedMax;

    /// <summary>Calculated values from time grid readings: Dist v_speed in m/s</summary>
    private double velocityMin;
    private double velocityMax;

    /// <summary>Calculated values from time grid readings: Time v_speed in m/s</summary>
    private double vertVelocityMin;
    private double vertVelocityMax;

    /// <summary>Speeds brutto and netto (km/h)</summary>
    private double speedBrutto;
    private double speedNetto;

    /// <summary>Movin Time, Pause Time</summary>
    private TimeSpan movingTime;
    private TimeSpan restingTime;
    /// <summary>
    /// Counts pauses, as decided by TrackStatOpts.pauseSpeed and pauseMinutes.
    /// </summary>
    private int pauseCount; // number of pauses

    /// <summary>Min/Max Time between two trackpoints</summary>
    private TimeSpan intervalMin;
    private TimeSpan intervalMax;

    /// <summary>lowest / highest point in analized track position (deg)</summary>
    private double latMin;
    private double latMax;
    private double lonMin;
    private double lonMax;

    /// <summary>dop ranges as recorded in file</summary>
    private double pdopMin;
    private double pdopMax;
    private double hdopMin;
    private double hdopMax;
    private double vdopMin;
    private double vdopMax;

    /// <summary>sivs as recorded in file</summary>
    private int sivMin;
    private int sivMax;

    /// <summary>The track statistic opts refering to this distance...</summary>
    public TrackStatOpts TrackStatOpts                  { get { return trackStatOpts;               } set { trackStatOpts = value;        } }

    public int StartPoint                               { get { return startPoint;                  } set { startPoint = value;           } }
    public int EndPoint                                 { get { return endPoint;                    } set { endPoint = value;             } }
    public double Distance                              { get { return distance;                    } set { distance = value;             } }

    public double AltMin                                { get { return altMin;                      } set { altMin = value;               } }
    public double AltMax                                { get { return altMax;                      } set { altMax = value;               } }

    public double DistMin                               { get { return distMin;                     } set { distMin = value;              } }
    public double DistMax                               { get { return distMax;                     } set { distMax = value;              } }

    public double AltUp                                 { get { return altUp;                       } set { altUp = value;                } }
    public double AltDown                               { get { return altDown;                     } set { altDown = value;              } }

    public double TempMin                               { get { return tempMin;                     } set { tempMin = value;              } }
    public double TempMax                               { get { return tempMax;                     } set { tempMax = value;              } }

    public double PressureMin                           { get { return pressureMin;                 } set { pressureMin = value;          } }
    public double PressureMax                           { get { return pressureMax;                 } set { pressureMax = value;          } }

    public int HeartRateMin                             { get { return heartRateMin;                } set { heartRateMin = value;         } }
    public int HeartRateMax                             { get { return heartRateMax;                } set { heartRateMax = value;         } }

    public double SpeedMin                              { get { return speedMin;                    } set { speedMin = value;             } }
    public double SpeedMax                              { get { return speedMax;                    } set { speedMax = value;             } }

    public double VertDistMin                           { get { return vertDistMin;                 } set { vertDistMin = value;          } }
    public double VertDistMax                           { get { return vertDistMax;                 } set { vertDistMax = value;          } }

    public double VertSpeedMin                          { get { return vertSpeedMin;                } set { vertSpeedMin = value;         } }
    public double VertSpeedMax                          { get { return vertSpeedMax;                } set { vertSpeedMax = value;         } }

    public double VelocityMin                           { get { return velocityMin;                 } set { velocityMin = value;          } }
    public double VelocityMax                           { get { return velocityMax;                 } set { velocityMax = value;          } }

    public double VertVelocityMin                       { get { return vertVelocityMin;             } set { vertVelocityMin = value;      } }
    public double VertVelocityMax                       { get { return vertVelocityMax;             } set { vertVelocityMax = value;      } }

    public double SpeedBrutto                           { get { return speedBrutto;                 } set { speedBrutto = value;          } }
    public double SpeedNetto                            { get { return speedNetto;                  } set { speedNetto = value;           } }

    public TimeSpan MovingTime                          { get { return movingTime;                  } set { movingTime = value;           } }
    public TimeSpan RestingTime                         { get { return restingTime;                 } set { restingTime = value;          } }
    public int PauseCount                               { get { return pauseCount;                  } set { pauseCount = value;           } }

    public TimeSpan IntervalMin                         { get { return intervalMin;                 } set { intervalMin = value;          } }
    public TimeSpan IntervalMax                         { get { return intervalMax;                 } set { intervalMax = value;          } }

    public double LatMin                                { get { return latMin;                      } set { latMin = value;               } }
    public double LatMax                                { get { return latMax;                      } set { latMax = value;               } }
    public double LonMin                                { get { return lonMin;                      } set { lonMin = value;               } }
    public double LonMax                                { get { return lonMax;                      } set { lonMax = value;               } }

    public double PdopMin                               { get { return pdopMin;                     } set { pdopMin = value;              } }
    public double PdopMax                               { get { return pdopMax;                     } set { pdopMax = value;              } }
    public double HdopMin                               { get { return hdopMin;                     } set { hdopMin = value;              } }
    public double HdopMax                               { get { return hdopMax;                     } set { hdopMax = value;              } }
    public double VdopMin                               { get { return vdopMin;                     } set { vdopMin = value;              } }
    public double VdopMax                               { get { return vdopMax;                     } set { vdopMax = value;              } }

    public int SivMin                                   { get { return sivMin;                      } set { sivMin = value;               } }
    public int SivMax                                   { get { return sivMax;                      } set { sivMax = value;               } }

  } // class TrackStat
} // namespace
