using System;
using System.Collections.Generic;
using System.Xml;

namespace FENVERIA
{
    // Import of the tracks of a MagicMaps IK3D project file (XML). The file holds positions only,
    // no times or altitudes.
    public static class FileIKT
    {
        /// <summary>
        /// Each track object becomes a track whose comment is the object's name. Waypoint objects
        /// are not part of a track and are skipped; objects of an unknown type or tracks without
        /// points are skipped with a warning. Null with an error if the file cannot be read or
        /// holds no track.
        /// </summary>
        public static TrackSet Decode(string filename, out List<string> errors, out List<string> warnings)
        {
            errors = new List<string>();
            warnings = new List<string>();
            TrackSet ts = new TrackSet();
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.Load(filename);

                foreach (XmlNode obj in xd.SelectNodes("/Root/Content/MMGeoObjects/*[starts-with(name(), 'MMGeoObject_')]"))
                {
                    XmlNode xn = obj.SelectSingleNode("Name");
                    string name = (xn != null) ? xn.InnerText : obj.Name;
                    xn = obj.SelectSingleNode("GeoObjectType");
                    string type = (xn != null) ? xn.InnerText.Trim() : "";
                    // 0 = waypoint, 1 = track
                    if (type == "0") continue;
                    if (type != "1")
                    {
                        warnings.Add(String.Format("IGNORE: {0} '{1}': unknown object type '{2}'", obj.Name, name, type));
                        continue;
                    }

                    Track track = new Track();
                    track.Comment = name;
                    foreach (XmlNode geo in obj.SelectNodes("PathPoints/*[starts-with(name(), 'Point_')]/GeoPosition"))
                    {
                        // X is the longitude, Y the latitude
                        TrackPoint tp = new TrackPoint();
                        tp.pos = new Position(XmlConvert.ToDouble(geo.Attributes["Y"].Value), XmlConvert.ToDouble(geo.Attributes["X"].Value));
                        track.AddPoint(tp);
                    }
                    if (track.Count <= 0)
                    {
                        warnings.Add(String.Format("IGNORE: track '{0}' has no points", name));
                        continue;
                    }
                    ts.AddTrack(track);
                }
            }
            catch (Exception e)
            {
                errors.Add(String.Format("ERROR: {0}", e.Message));
                return null;
            }

            if (ts.Count <= 0)
            {
                errors.Add(String.Format("No tracks found in {0}", filename));
                return null;
            }
            return ts;
        }
    }
}
