// Stand-in for the PublicDomain tz-database library (TzTimeZone), which no package registry
// serves. It hands on to the framework's TimeZoneInfo, which reads the IANA zones of the machine.
using System;

namespace PublicDomain
{
  public class TzTimeZone
  {
    private readonly TimeZoneInfo zone;

    private TzTimeZone( TimeZoneInfo zone )
    {
      this.zone = zone;
    }

    /// <summary>
    /// The zone of an IANA id such as "Europe/Berlin"; throws for an unknown id.
    /// </summary>
    public static TzTimeZone GetTimeZone( string tzName )
    {
      return new TzTimeZone( TimeZoneInfo.FindSystemTimeZoneById( tzName ) );
    }

    /// <summary>
    /// Local time of the zone at the given UTC instant, daylight saving time included.
    /// </summary>
    public DateTime ToLocalTime( DateTime utc )
    {
      return TimeZoneInfo.ConvertTimeFromUtc( DateTime.SpecifyKind( utc, DateTimeKind.Utc ), zone );
    }
  }
}
