// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.IO;

namespace FENVERIA
{
  public static class FileNMEA
  {
    public static TrackSet Decode(string filename, out List<string> errors, out List<string> warnings)
    {
      errors = new List<string>(); warnings = new List<string>(); return null;
    }
    public static bool Encode(Stream stream, TrackSet ts, int trIdx) { return false; }
  }
  public static class FileIKT
  {
    public static TrackSet Decode(string filename, out List<string> errors, out List<string> warnings)
    {
      errors = new List<string>(); warnings = new List<string>(); return null;
    }
  }
}
