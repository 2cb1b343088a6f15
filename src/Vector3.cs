using System;

namespace FENVERIA
{
  /// <summary>
  /// A vector in three dimensions, e.g. an ECEF position in metres.
  /// </summary>
  public struct Vector3
  {
    /// <summary>Line a point is projected onto</summary>
    public enum ProjectionType
    {
      /// <summary>The whole line through both points</summary>
      Infinite
    }

    public double X;
    public double Y;
    public double Z;

    public Vector3( double x, double y, double z )
    {
      X = x;
      Y = y;
      Z = z;
    }

    /// <summary>Euclidean length</summary>
    public double Magnitude
    {
      get { return Math.Sqrt( X * X + Y * Y + Z * Z ); }
    }

    public static Vector3 operator -( Vector3 a, Vector3 b )
    {
      return new Vector3( a.X - b.X, a.Y - b.Y, a.Z - b.Z );
    }

    /// <summary>
    /// Foot of the perpendicular from this point onto the line through p1 and p2.
    /// </summary>
    public Vector3 OrthogonalProjection( Vector3 p1, Vector3 p2, ProjectionType type )
    {
      Vector3 d = p2 - p1;
      double len2 = d.X * d.X + d.Y * d.Y + d.Z * d.Z;
      if( len2 == 0.0 )
        return p1;

      Vector3 v = this - p1;
      double t = ( v.X * d.X + v.Y * d.Y + v.Z * d.Z ) / len2;

      return new Vector3( p1.X + t * d.X, p1.Y + t * d.Y, p1.Z + t * d.Z );
    }
  }
}
