using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace FENVERIA
{
  /// <summary>
  /// Parses "-name", "/name", "/name=value" and following bare values into a table of name to list
  /// of values.
  /// </summary>
  public class CmdArgParser
  {
    private Hashtable paramDict;

    public Hashtable Parameters { get { return paramDict; } }

    public CmdArgParser(string[] argList)
    {
      paramDict = new Hashtable();
      // Splitting at most into 3 parts: a leading "-" or "/" gives an empty first part, so 2 parts
      // is a bare name and 3 parts is name=value; text after a second "=" stays in the value.
      Regex argSplit = new Regex("^-|^/|=", RegexOptions.Compiled | RegexOptions.IgnoreCase);
      // Strips one optional quote at each end, e.g. "'a b'" becomes "a b".
      Regex argClean = new Regex("^['\"]?(.*?)['\"]?$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
      string paramName = null;
      ArrayList paramValues = new ArrayList();
      foreach (string arg in argList)
      {
        string[] parts = argSplit.Split(arg, 3);
        // Only an argument starting with "-" or "/" names a parameter; anything else is a bare value.
        if (parts[0].Length > 0)
          parts = new string[] { arg };
        switch (parts.Length)
        {
          // Found a value for the last parameter (space separator)
          case 1:
            if (paramName == null)
              continue; // WARNING: value without parameter is ignored here!
            parts[0] = argClean.Replace(parts[0], "$1");
            paramValues.Add(parts[0]);
            break;
          // Found just a parameter: it is "/x" or "-x"
          case 2:
            // If a name repeats, the first occurrence keeps its values and those of the later one
            // are dropped.
            if (paramName != null && !paramDict.ContainsKey(paramName))
            {
              paramDict.Add(paramName, paramValues);
              paramValues = new ArrayList();
            }
            paramName = parts[1];
            break;
          // Parameter with value: "/x=512"
          case 3:
            if (paramName != null && !paramDict.ContainsKey(paramName))
            {
              paramDict.Add(paramName, paramValues);
              paramValues = new ArrayList();
            }
            paramName = parts[1];
            parts[2] = argClean.Replace(parts[2], "$1");
            paramValues.Add(parts[2]);
            if (!paramDict.ContainsKey(paramName))
              paramDict.Add(paramName, paramValues);
            // A name=value argument closes that name, so a following bare value has no name and is
            // skipped.
            paramName = null;
            paramValues = new ArrayList();
            break;
        }
      }
      // In case a parameter was specified, but no matching value
      if (paramName != null && !paramDict.ContainsKey(paramName))
        paramDict.Add(paramName, paramValues);
    }

    public ArrayList this[string paramName]
    {
      // Yields null for a name not given on the command line.
      get { return (ArrayList)paramDict[paramName]; }
    }

  }
}
