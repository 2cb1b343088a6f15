/*
 * Compares two strings in natural order, keeping a separate index in each string because two equal
 * numbers can be written with different run lengths (07 and 7).
 */
using System;

namespace FENVERIA
{
  /// <summary>
  /// Natural string order: runs of digits compare by their number, so COM2 sorts before COM10.
  /// </summary>
  public static class NatSort
  {
    public static int NatCompare( string a, string b )
    {
      int i = 0, j = 0;
      while( i < a.Length && j < b.Length )
      {
        if( char.IsDigit( a[i] ) && char.IsDigit( b[j] ) )
        {
          int si = i, sj = j;
          while( i < a.Length && char.IsDigit( a[i] ) ) i++;
          while( j < b.Length && char.IsDigit( b[j] ) ) j++;
          // Leading zeros are dropped, so 007 and 7 compare equal and the scan moves on past both
          // runs.
          string na = a.Substring( si, i - si ).TrimStart( '0' );
          string nb = b.Substring( sj, j - sj ).TrimStart( '0' );
          // With no leading zeros, the longer number is larger: for COM2 and COM10, "2" has length
          // 1 and "10" has length 2, so the result is negative.
          if( na.Length != nb.Length )
            return na.Length.CompareTo( nb.Length );
          int c = string.CompareOrdinal( na, nb );
          if( c != 0 )
            return c;
        }
        else
        {
          // Other characters compare case-insensitively.
          int c = char.ToUpperInvariant( a[i] ).CompareTo( char.ToUpperInvariant( b[j] ) );
          if( c != 0 )
            return c;
          i++;
          j++;
        }
      }
      // If one string is a prefix of the other, the one with fewer characters left sorts first.
      return ( a.Length - i ).CompareTo( b.Length - j );
    }
  }
}
