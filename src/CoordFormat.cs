using System;

namespace FENVERIA
{
  /// <summary>
  /// How a coordinate or position is printed. Stored by name in the options.
  /// </summary>
  public enum CoordFormat
  {
    Raw,
    Deg,
    DegMin,
    DegMinSec,
    UTM,
    MGRS
  }

  /// <summary>
  /// Options for formatting a coordinate.
  /// </summary>
  [Flags]
  public enum CoordFormatOpts
  {
    None = 0,
    /// <summary>Degree, minute and second signs as HTML entities</summary>
    HtmlChars = 1
  }

  /// <summary>
  /// The representation a Coord was built from.
  /// </summary>
  public enum CoordSource
  {
    DegMinSec,
    DegMin,
    Deg
  }

  /// <summary>
  /// Whether a Position holds lat/lng coords or a UTM value.
  /// </summary>
  public enum PositionSource
  {
    LatLng,
    UTM
  }
}
