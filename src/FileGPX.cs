/*
 * Converts GPS tracks and standalone waypoints between in-memory track sets and GPX 1.1 XML.
 * Encode writes one file with metadata bounds, then the waypoint-flagged track points as wpt
 * elements, then each track as a trk with a single trkseg. Decode reads that layout back: every
 * trkseg of a trk is merged into one track, and each wpt is matched back to track points by
 * timestamp. GetWaypoints, TryGetWaypoint and SaveWaypoints handle stand-alone POI lists. GetInfo
 * gives a quick summary of a file without building track objects. None of the methods keep state
 * between calls.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

#endregion

namespace FENVERIA
{
    // Encoding and decoding of GPS tracks in GPX format
    public sealed class FileGPX
    {
        #region Private invariant string formatter

        /// <summary>
        /// Formats with the invariant culture so decimals always use a dot, e.g. 47.5 becomes
        /// "47.5" and not "47,5" under a German locale, which GPX readers require.
        /// </summary>
        private static string InvStr(string fmt, params object[] args)
        {
            return String.Format(CultureInfo.InvariantCulture, fmt, args);
        }

        #endregion

        #region Write GPS data to stream

        /// <summary>
        /// Save a track set to a GPX stream
        /// </summary>
        /// <param name="stream">The stream must already have been opened for writing</param>
        /// <param name="ts">The track set</param>
        /// <param name="trIdx">If this is not -1, only this track will be saved. Otherwise all tracks will be saved</param>
        public static bool Encode(Stream stream, TrackSet ts, int trIdx)
        {
            // Settings for Xml writer
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = true;               // Indentation
            xws.IndentChars = "    ";        //    4 spaces
            xws.Encoding = System.Text.Encoding.UTF8;
            // With character checking on, writing text that holds characters not allowed in XML
            // throws instead of producing a broken file.
            xws.CheckCharacters = true;

            // Create Xml writer
            using (System.Xml.XmlWriter w = XmlWriter.Create(stream, xws))
            {
                // Create document root
                w.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\" standalone=\"no\"");
                // Root element in the GPX 1.1 namespace; later elements written without a
                // namespace argument inherit this default namespace, which is what Decode's gpx:
                // prefixed XPath queries match.
                w.WriteStartElement("gpx", "http://www.topografix.com/GPX/1/1");
                w.WriteAttributeString("version", "1.1");
                w.WriteAttributeString("creator", "FENVERIA - Sample Author");
                // Declares the xsi prefix so the schemaLocation attribute below can use it.
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                // Pairs each namespace with its schema file, covering the core GPX schema and the
                // overlay namespace used by the label extension.
                w.WriteAttributeString(
                    "xsi", "schemaLocation", null,
                    "http://www.topografix.com/GPX/1/1" +
                    " http://www.topografix.com/GPX/1/1/gpx.xsd" +
                    " http://www.topografix.com/GPX/gpx_overlay/0/3" +
                    " http://www.topografix.com/GPX/gpx_overlay/0/3/gpx_overlay.xsd" +
                    " http://www.topografix.com/GPX/gpx_modified/0/1" +
                    " http://www.topografix.com/GPX/gpx_modified/0/1/gpx_modified.xsd"
                );

                // Iterate over all tracks (or over the one single track if specified)
                int fromTr = trIdx, toTr = trIdx;
                // A negative index selects every track, 0 through Count-1; otherwise fromTr equals
                // toTr and the loops below run once for that index.
                if (trIdx < 0) { fromTr = 0; toTr = ts.Count - 1; }

                // Evaluate bounds of all (selected) tracks
                double minLat = 0, maxLat = 0, minLng = 0, maxLng = 0;
                // The first selected track seeds all four bounds and later ones only widen them,
                // e.g. LatMin values 47.1 then 46.9 give minLat 46.9. With an empty set the loop
                // is skipped and all bounds stay 0.
                for (int i = fromTr; i <= toTr; i++)
                {
                    Track t = ts[i];
                    if (i == fromTr || t.LatMin < minLat) minLat = t.LatMin;
                    if (i == fromTr || t.LatMax > maxLat) maxLat = t.LatMax;
                    if (i == fromTr || t.LngMin < minLng) minLng = t.LngMin;
                    if (i == fromTr || t.LngMax > maxLng) maxLng = t.LngMax;
                }

                // Write metadata
                w.WriteStartElement("metadata");
                // Creation time of the file in UTC with whole seconds, unlike the point times
                // below, which carry milliseconds.
                w.WriteElementString("time", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
                w.WriteStartElement("bounds");
                // "f7" gives seven decimals, so 46.9 is written as "46.9000000".
                w.WriteAttributeString("minlat", InvStr("{0:f7}", minLat));
                w.WriteAttributeString("maxlat", InvStr("{0:f7}", maxLat));
                w.WriteAttributeString("minlon", InvStr("{0:f7}", minLng));
                w.WriteAttributeString("maxlon", InvStr("{0:f7}", maxLng));
                w.WriteEndElement(); // bounds
                w.WriteEndElement(); // metadata

                // Iterate over all tracks (or over the one single track if specified)
                int pointIndex = 0;
                // Waypoints are written in a pass of their own before any trk element, because the
                // GPX schema requires wpt elements to come before trk elements inside gpx.
                for (int i = fromTr; i <= toTr; i++)
                {
                    Track track = ts[i];
                    foreach (TrackPoint point in track)
                    {
                        // Only points flagged as waypoints produce a wpt; the same points are also
                        // written again as ordinary trkpt elements in the next pass.
                        if (point.isWaypoint)
                        {
                            // Write waypoint
                            pointIndex++;
                            // pointIndex runs across all selected tracks and is incremented before
                            // use, so the first waypoint is numbered 1 and numbering continues in
                            // the next track.
                            w.WriteStartElement("wpt");
                            // Waypoint coordinates use precision argument 6, while trkpt and desc
                            // text use 7.
                            w.WriteAttributeString("lat", InvStr("{0}", point.pos.LatString(6)));
                            w.WriteAttributeString("lon", InvStr("{0}", point.pos.LngString(6)));
                            w.WriteElementString("ele", InvStr("{0}", point.altitude));
                            // Millisecond UTC time; Decode relinks a wpt to its track point by
                            // exact timestamp equality, so this precision must match the trkpt
                            // time written later.
                            w.WriteElementString("time", point.dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture));
                            // Name and label text share the same running number so both identify
                            // the same point.
                            w.WriteStartElement("name"); w.WriteCData(InvStr("PushLog Point #{0}", pointIndex)); w.WriteEndElement();
                            w.WriteStartElement("desc"); w.WriteCData(
                                InvStr("Lat: {0}, Lng: {1}, Alt: {2:0.00} m, Speed: {3:0.00} km/h, Course: {4:0} deg.",
                                    point.pos.LatString(7), point.pos.LngString(7), point.altitude, point.relSpeed, point.bearing)
                            ); w.WriteEndElement();
                            w.WriteStartElement("sym"); w.WriteCData("Waypoint"); w.WriteEndElement();
                            w.WriteStartElement("type"); w.WriteCData("Other"); w.WriteEndElement();
                            w.WriteStartElement("extensions");
                            // Overlay label element holding the display text, placed in the
                            // overlay namespace listed in schemaLocation.
                            w.WriteStartElement("label", "http://www.topografix.com/GPX/gpx_overlay/0/3");
                            w.WriteStartElement("label_text"); w.WriteCData(InvStr("PushLog Point #{0}", pointIndex)); w.WriteEndElement();
                            w.WriteEndElement();
                            // double.MinValue marks a missing sensor value; the custom extension
                            // block is written only when at least one of the two values is
                            // present.
                            if (point.temperature != double.MinValue || point.airPressure != double.MinValue)
                            {
                                // Written with the literal prefix gpxx and its own namespace and
                                // schema declarations; Decode finds track point extensions by this
                                // prefix text, not by namespace, so the prefix must stay.
                                w.WriteStartElement("gpxx", "WaypointExtension", "http://gps.evmetix.tw/xsd/");
                                w.WriteAttributeString("xmlns", "gpxx", null, "http://gps.evmetix.tw/xsd/");
                                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                                w.WriteAttributeString("xsi", "schemaLocation", null, "http://gps.evmetix.tw/xsd http://gps.evmetix.tw/xsd/TMX_GpxExt.xsd");
                                // Sensor values are rounded to whole numbers, e.g. 21.6 becomes
                                // 22; Math.Round rounds halves to even, so 20.5 becomes 20.
                                if (point.temperature != double.MinValue) w.WriteElementString("gpxx", "Temperature", null, XmlConvert.ToString((int)Math.Round(point.temperature)));
                                if (point.airPressure != double.MinValue) w.WriteElementString("gpxx", "Pressure", null, XmlConvert.ToString((int)Math.Round(point.airPressure)));
                                w.WriteEndElement();
                            }
                            // Closes the extensions element opened before the label.
                            w.WriteEndElement();

                            w.WriteEndElement(); // wpt
                        }
                    }
                }

                // Iterate over all tracks (or over the one single track if specified)
                for (int i = fromTr; i <= toTr; i++)
                {
                    Track track = ts[i];

                    // Write track element
                    w.WriteStartElement("trk");

                    // The name uses the one-based position in the set, padded to three digits, so
                    // index 0 gives "Track 001"; when only index 4 is saved it still reads "Track
                    // 005".
                    w.WriteStartElement("name"); w.WriteCData(InvStr("Track {0:d3}", i + 1)); w.WriteEndElement();
                    // cmt is omitted for a null or empty comment; Decode restores the comment from
                    // this element.
                    if (track.Comment != null && track.Comment.Length > 0) { w.WriteStartElement("cmt"); w.WriteCData(track.Comment); w.WriteEndElement(); }
                    // Duration prints days only when non-zero, e.g. 1 day 2 h 3 min 4 s becomes
                    // "1.02:03:04" and 2 h 3 min 4 s becomes "02:03:04"; Distance is divided by
                    // 1000 for the km label.
                    w.WriteStartElement("desc"); w.WriteCData(
                        InvStr("Total trackpoints: {0:d}\r\nTotal time: {1}{2:00}:{3:00}:{4:00}\r\nJourney: {5:0.000} km",
                             track.Count,
                             (track.Duration.Days > 0 ? track.Duration.Days.ToString() + "." : ""), track.Duration.Hours, track.Duration.Minutes, track.Duration.Seconds,
                             track.Distance / 1000
                        )
                    ); w.WriteEndElement();
                    // src is written when either device field is non-empty, and a placeholder
                    // fills in the missing half, e.g. name "X" with empty info gives "X:
                    // UnknownDeviceInfo".
                    if (track.DeviceName != "" || track.DeviceInfo != "")
                    {
                        w.WriteStartElement("src");
                        w.WriteCData((track.DeviceName == "" ? "UnknownDeviceName" : track.DeviceName) + ": " + (track.DeviceInfo == "" ? "UnknownDeviceInfo" : track.DeviceInfo));
                        w.WriteEndElement();
                    }
                    // Same one-based number as in the track name.
                    w.WriteElementString("number", InvStr("{0}", i + 1));

                    // Write track segment
                    w.WriteStartElement("trkseg");

                    // Write all track points as track point elements
                    foreach (TrackPoint tp in track)
                    {
                        // Every point of the track, waypoint or not, becomes a trkpt of the single
                        // segment.
                        w.WriteStartElement("trkpt");
                        w.WriteAttributeString("lat", InvStr("{0}", tp.pos.LatString(7)));
                        w.WriteAttributeString("lon", InvStr("{0}", tp.pos.LngString(7)));
                        w.WriteElementString("ele", InvStr("{0}", tp.altitude));
                        w.WriteElementString("time", tp.dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture));
                        // Fix modes other than these three write no fix element at all.
                        if (tp.fixMode == TrackPoint.FixMode.NoFix) w.WriteElementString("fix", InvStr("{0}", "none"));
                        else if (tp.fixMode == TrackPoint.FixMode.TwoD) w.WriteElementString("fix", InvStr("{0}", "2d"));
                        else if (tp.fixMode == TrackPoint.FixMode.ThreeD) w.WriteElementString("fix", InvStr("{0}", "3d"));
                        // Negative satellite count and DOP values mean unknown and are left out.
                        if (tp.satsInView >= 0) w.WriteElementString("sat", InvStr("{0}", tp.satsInView));
                        if (tp.pdop >= 0) w.WriteElementString("pdop", InvStr("{0}", tp.pdop));
                        if (tp.hdop >= 0) w.WriteElementString("hdop", InvStr("{0}", tp.hdop));
                        if (tp.vdop >= 0) w.WriteElementString("vdop", InvStr("{0}", tp.vdop));
                        w.WriteStartElement("desc"); w.WriteCData(
                            InvStr("Lat: {0}, Lng: {1}, Alt: {2:0.00} m, Speed: {3:0.00} km/h, Course: {4:0} deg.",
                                tp.pos.LatString(7), tp.pos.LngString(7), tp.altitude, tp.relSpeed, tp.bearing)
                        );
                        w.WriteEndElement();

                        // Heart rate uses a negative value as "missing", unlike temperature and
                        // pressure, which use double.MinValue.
                        if (tp.temperature != double.MinValue || tp.airPressure != double.MinValue || tp.heartRate >= 0)
                        {
                            w.WriteStartElement("extensions");
                            w.WriteStartElement("gpxx", "TrackPointExtension", "http://gps.evmetix.tw/xsd/");
                            w.WriteAttributeString("xmlns", "gpxx", null, "http://gps.evmetix.tw/xsd/");
                            w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                            w.WriteAttributeString("xsi", "schemaLocation", null, "http://gps.evmetix.tw/xsd http://gps.evmetix.tw/xsd/TMX_GpxExt.xsd");
                            if (tp.temperature != double.MinValue) w.WriteElementString("gpxx", "Temperature", null, XmlConvert.ToString((int)Math.Round(tp.temperature)));
                            if (tp.airPressure != double.MinValue) w.WriteElementString("gpxx", "Pressure", null, XmlConvert.ToString((int)Math.Round(tp.airPressure)));
                            // Heart rate is written as it is, without rounding.
                            if (tp.heartRate >= 0) w.WriteElementString("gpxx", "HeartRate", null, XmlConvert.ToString(tp.heartRate));
                            w.WriteEndElement();
                            w.WriteEndElement();
                        }

                        w.WriteEndElement(); // trkpt
                    }

                    // End track segment
                    w.WriteEndElement(); // trkseg

                    // End track element
                    w.WriteEndElement(); // trk
                }

                // End root element
                w.WriteEndElement(); // gpx
                // Adds a line break after the closing root tag before the document is ended.
                w.WriteWhitespace("\r\n"); // Add a final line break
                w.WriteEndDocument();

                // All finished
                w.Flush();
            }
            // Returns true whenever no exception escapes; a writer failure propagates to the
            // caller instead of producing false.
            return true;
        }

        #endregion

        #region Read GPS data from stream

        /// <summary>
        /// Opens the file read-only and hands the stream to the stream overload, closing it
        /// afterwards.
        /// </summary>
        public static TrackSet Decode(string filename, out List<string> errors, out List<string> warnings)
        {
            TrackSet trackSet = null;
            try
            {
                using (Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read))
                    trackSet = Decode(stream, out errors, out warnings);
            }
            catch (Exception e)
            {
                errors = new List<string>();
                warnings = new List<string>();
                // An exception from opening the file becomes a single "ERROR: ..." entry and a
                // null result; a null from the stream overload is passed on with the empty lists
                // that overload created.
                errors.Add(string.Format("ERROR: {0}", e.Message));
                trackSet = null;
            }
            return trackSet;
        }

        /// <summary>
        /// Returns a GPX-tagged track set, or null as soon as any parse step throws, so one
        /// malformed point discards the whole file. The errors and warnings lists are created here
        /// but not filled.
        /// </summary>
        public static TrackSet Decode(Stream stream, out List<string> errors, out List<string> warnings)
        {
            TrackSet trackSet = new TrackSet();
            trackSet.Format = TrackFormat.GPX;
            errors = new List<string>();
            warnings = new List<string>();

            try
            {
                // Open Xml document
                XmlDocument xd = new XmlDocument();
                // With no resolver, external resources referenced by the document are not fetched
                // while loading.
                xd.XmlResolver = null;
                xd.Load(stream);

                // Create a namespace manager to be able to use XPath
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xd.NameTable);
                XmlNode root = xd.DocumentElement;
                // The gpx prefix is bound to whatever namespace the root actually uses, so files
                // declaring another GPX namespace version still match the queries below.
                nsmgr.AddNamespace("gpx", root.NamespaceURI);

                // Read all track elements
                foreach (XmlNode trackNode in xd.SelectNodes("/gpx:gpx/gpx:trk", nsmgr))
                {
                    // Create a new track
                    Track track = new Track();

                    // Read track comment if any
                    XmlNode node;
                    // Only a cmt element directly under trk is read; the generated name, desc and
                    // src are not restored.
                    if ((node = trackNode.SelectSingleNode("gpx:cmt", nsmgr)) != null) track.Comment = node.InnerText;

                    // Read all track segments
                    foreach (XmlNode segmentNode in trackNode.SelectNodes("gpx:trkseg", nsmgr))
                    {
                        // Iterate over all track points in a segment
                        foreach (XmlNode pointNode in segmentNode.SelectNodes("gpx:trkpt", nsmgr))
                        {
                            // Read position part of the point
                            TrackPoint trackPoint = new TrackPoint();
                            // A trkpt without a lat or lon attribute throws here, which ends the
                            // whole decode with null.
                            double lat = XmlConvert.ToDouble(pointNode.Attributes["lat"].Value);
                            double lng = XmlConvert.ToDouble(pointNode.Attributes["lon"].Value);
                            trackPoint.pos = new Position(lat, lng);

                            // Read altitude, date/time and fix information
                            XmlNode xn;
                            if ((xn = pointNode.SelectSingleNode("gpx:ele", nsmgr)) != null) trackPoint.altitude = XmlConvert.ToDouble(xn.InnerText);
                            // Times are read as UTC; a trkpt without time keeps the TrackPoint
                            // default.
                            if ((xn = pointNode.SelectSingleNode("gpx:time", nsmgr)) != null) trackPoint.dateTime = XmlConvert.ToDateTime(xn.InnerText, XmlDateTimeSerializationMode.Utc);
                            if ((xn = pointNode.SelectSingleNode("gpx:fix", nsmgr)) != null)
                            {
                                // Fix text is compared case-insensitively; any other value leaves
                                // the point's default fix mode.
                                if (xn.InnerText.Equals("3d", StringComparison.InvariantCultureIgnoreCase)) trackPoint.fixMode = TrackPoint.FixMode.ThreeD;
                                else if (xn.InnerText.Equals("2d", StringComparison.InvariantCultureIgnoreCase)) trackPoint.fixMode = TrackPoint.FixMode.TwoD;
                                else if (xn.InnerText.Equals("none", StringComparison.InvariantCultureIgnoreCase)) trackPoint.fixMode = TrackPoint.FixMode.NoFix;
                            }

                            // Read PDOP, HDOP, VDOP and sats-in-view
                            if ((xn = pointNode.SelectSingleNode("gpx:pdop", nsmgr)) != null) trackPoint.pdop = XmlConvert.ToDouble(xn.InnerText);
                            if ((xn = pointNode.SelectSingleNode("gpx:hdop", nsmgr)) != null) trackPoint.hdop = XmlConvert.ToDouble(xn.InnerText);
                            if ((xn = pointNode.SelectSingleNode("gpx:vdop", nsmgr)) != null) trackPoint.vdop = XmlConvert.ToDouble(xn.InnerText);
                            // Non-integer sat text throws and fails the whole decode.
                            if ((xn = pointNode.SelectSingleNode("gpx:sat", nsmgr)) != null) trackPoint.satsInView = XmlConvert.ToInt32(xn.InnerText);

                            // Get sensor data from extension
                            if ((xn = pointNode.SelectSingleNode("gpx:extensions/*[name() = 'gpxx:TrackPointExtension']", nsmgr)) != null)
                            {
                                XmlNode child;
                                // Elements are matched by their literal qualified name, so the
                                // extension must use the gpxx prefix; values are parsed as
                                // integers, so "21.5" throws and fails the decode.
                                if ((child = xn.SelectSingleNode("*[name() = 'gpxx:Temperature']", nsmgr)) != null) trackPoint.temperature = XmlConvert.ToInt32(child.InnerText);
                                if ((child = xn.SelectSingleNode("*[name() = 'gpxx:Pressure']", nsmgr)) != null) trackPoint.airPressure = XmlConvert.ToInt32(child.InnerText);
                                if ((child = xn.SelectSingleNode("*[name() = 'gpxx:HeartRate']", nsmgr)) != null) trackPoint.heartRate = XmlConvert.ToInt32(child.InnerText);
                            }

                            // Add track point to track
                            track.AddPoint(trackPoint);
                        }
                    }

                    // Add the track
                    trackSet.AddTrack(track);
                }

                // Iterate all waypoints in the document
                foreach (XmlNode node in xd.SelectNodes("/gpx:gpx/gpx:wpt", nsmgr))
                {
                    // Read time stamp
                    XmlNode xn;
                    // A wpt without a time element cannot be matched to a track point and is
                    // ignored.
                    if ((xn = node.SelectSingleNode("gpx:time", nsmgr)) != null)
                    {
                        // The time is parsed as UTC like trkpt times, so values written by Encode
                        // compare equal at millisecond precision.
                        DateTime time = XmlConvert.ToDateTime(xn.InnerText, XmlDateTimeSerializationMode.Utc);

                        // Find trackpoint with this timestamp and mark it as waypoint
                        foreach (Track track in trackSet)
                            foreach (TrackPoint trkPnt in track)
                                if (trkPnt.dateTime == time)
                                {
                                    // Break leaves only the inner loop, so within each track the
                                    // first point with this exact time is flagged, and later
                                    // tracks are still searched; a wpt matching no point adds
                                    // nothing.
                                    trkPnt.isWaypoint = true;
                                    break;
                                }
                    }
                }
            }
            catch { return null; }

            // Return track set
            return trackSet;
        }

        #endregion

        #region Waypoint functions

        /// <summary>
        /// Try to parse the given Xml node as GPX waypoint
        /// </summary>
        /// <param name="node">The Xml node to parse</param>
        /// <param name="poi">The resulting waypoint</param>
        /// <param name="nsmgr">The Xml namespace manager to use</param>
        /// <returns>True, if it could be parsed</returns>
        public static bool TryGetWaypoint(XmlNode node, out TKPoi poi, XmlNamespaceManager nsmgr)
        {
            // Initialize POI
            poi = new TKPoi();

            // Read information from node
            try
            {
                // A missing or non-numeric lat or lon makes the node unusable, and false is
                // returned with poi holding only its default position.
                double lat = XmlConvert.ToDouble(node.Attributes["lat"].Value);
                double lng = XmlConvert.ToDouble(node.Attributes["lon"].Value);
                poi.pos = new Position(lat, lng);
            }
            catch { return false; }
            XmlNode xn;
            // Elevation is rounded to whole metres, e.g. "123.6" gives 124; a missing ele gives 0.
            // Non-numeric text throws out of this method.
            if ((xn = node.SelectSingleNode("gpx:ele", nsmgr)) != null) poi.altitude = (int)Math.Round(XmlConvert.ToDouble(xn.InnerText));
            else poi.altitude = 0;
            // A missing name leaves an empty string, which GetWaypoints replaces with a generated
            // name.
            if ((xn = node.SelectSingleNode("gpx:name", nsmgr)) != null) poi.name = xn.InnerText;
            else poi.name = "";
            poi.symbol = 0;
            if ((xn = node.SelectSingleNode("gpx:sym", nsmgr)) != null)
            {
                // Symbols must parse as an integer in 0..255; "12" gives 12, while "Waypoint" (as
                // Encode writes) or "300" give 0.
                if (!int.TryParse(xn.InnerText, out poi.symbol) || poi.symbol < 0 || poi.symbol > 0xFF) poi.symbol = 0;
            }
            // Reaching here means the position parsed; other fields have fallen back to their
            // defaults where absent.
            return true;
        }

        /// <summary>
        /// Read all Waypoints from a GPX file
        /// </summary>
        public static List<TKPoi> GetWaypoints(Stream stream)
        {
            // Collects waypoints in document order; nodes that fail TryGetWaypoint are skipped,
            // not reported.
            List<TKPoi> wpList = new List<TKPoi>();
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.Load(stream);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xd.NameTable);
                // Here the prefix is fixed to the GPX 1.1 namespace, so ele, name and sym are
                // found by TryGetWaypoint only in 1.1 files.
                nsmgr.AddNamespace("gpx", "http://www.topografix.com/GPX/1/1");

                // Selection by name() ignores namespaces, so wpt elements under an unprefixed gpx
                // root are found whatever namespace is declared.
                XmlNodeList waypoints = xd.SelectNodes("/*[name() = 'gpx']/*[name() = 'wpt']");
                foreach (XmlNode node in waypoints)
                {
                    TKPoi poi;
                    if (TryGetWaypoint(node, out poi, nsmgr))
                    {
                        // Unnamed waypoints are numbered by the list size before adding, so the
                        // first accepted waypoint, if unnamed, becomes "Waypoint 0".
                        if (poi.name.Length <= 0) poi.name = "Waypoint " + wpList.Count.ToString();
                        wpList.Add(poi);
                    }
                }
                // Success returns the list, possibly empty; any exception falls through to a null
                // result.
                return wpList;
            }
            catch { };
            return null;
        }

        /// <summary>
        /// Writes the POIs as a GPX 1.1 file of wpt elements with the same root and metadata layout
        /// as Encode, and no tracks; returns true unless an exception escapes.
        /// </summary>
        public static bool SaveWaypoints(Stream stream, List<TKPoi> pois)
        {
            // Settings for Xml writer
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = true;               // Indentation
            xws.IndentChars = "    ";        //    4 spaces
            xws.Encoding = System.Text.Encoding.UTF8;
            xws.CheckCharacters = true;

            // Create Xml writer
            using (System.Xml.XmlWriter w = XmlWriter.Create(stream, xws))
            {
                // Create document root
                w.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\" standalone=\"no\"");
                w.WriteStartElement("gpx", "http://www.topografix.com/GPX/1/1");
                w.WriteAttributeString("version", "1.1");
                w.WriteAttributeString("creator", "FENVERIA - Sample Author");
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString(
                    "xsi", "schemaLocation", null,
                    "http://www.topografix.com/GPX/1/1" +
                    " http://www.topografix.com/GPX/1/1/gpx.xsd" +
                    " http://www.topografix.com/GPX/gpx_overlay/0/3" +
                    " http://www.topografix.com/GPX/gpx_overlay/0/3/gpx_overlay.xsd" +
                    " http://www.topografix.com/GPX/gpx_modified/0/1" +
                    " http://www.topografix.com/GPX/gpx_modified/0/1/gpx_modified.xsd"
                );

                // Evaluate bounds
                double minLat = 0, maxLat = 0, minLng = 0, maxLng = 0;
                // The first POI seeds the bounds and later ones widen them; an empty list leaves
                // all bounds at 0.
                for (int i = 0; i < pois.Count; i++)
                {
                    TKPoi poi = pois[i];
                    if (i == 0 || poi.pos.LatDeg() < minLat) minLat = poi.pos.LatDeg();
                    if (i == 0 || poi.pos.LatDeg() > maxLat) maxLat = poi.pos.LatDeg();
                    if (i == 0 || poi.pos.LngDeg() < minLng) minLng = poi.pos.LngDeg();
                    if (i == 0 || poi.pos.LngDeg() > maxLng) maxLng = poi.pos.LngDeg();
                }

                // Write metadata
                w.WriteStartElement("metadata");
                w.WriteElementString("time", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
                w.WriteStartElement("bounds");
                w.WriteAttributeString("minlat", InvStr("{0:f7}", minLat));
                w.WriteAttributeString("maxlat", InvStr("{0:f7}", maxLat));
                w.WriteAttributeString("minlon", InvStr("{0:f7}", minLng));
                w.WriteAttributeString("maxlon", InvStr("{0:f7}", maxLng));
                w.WriteEndElement(); // bounds
                w.WriteEndElement(); // metadata

                // Output waypoint data
                for (int i = 0; i < pois.Count; i++)
                {
                    TKPoi poi = pois[i];

                    // Write waypoint element
                    w.WriteStartElement("wpt");
                    w.WriteAttributeString("lat", InvStr("{0}", poi.pos.LatString(6)));
                    w.WriteAttributeString("lon", InvStr("{0}", poi.pos.LngString(6)));
                    // The altitude is cast to float and printed with no decimals, e.g. 124 becomes
                    // "124".
                    w.WriteElementString("ele", InvStr("{0:0}", (float)poi.altitude));

                    // Write name, description, symbol and type
                    w.WriteStartElement("name"); w.WriteCData(poi.name); w.WriteEndElement();
                    w.WriteStartElement("desc"); w.WriteCData(
                        InvStr("Lat: {0}, Lng: {1}, Alt: {2} m", poi.pos.LatString(7), poi.pos.LngString(7), poi.altitude)
                    ); w.WriteEndElement();
                    // The symbol is written as plain digits, so TryGetWaypoint reads it back as
                    // the same number when it is in 0..255.
                    w.WriteStartElement("sym"); w.WriteCData(InvStr("{0}", poi.symbol)); w.WriteEndElement();
                    // Every POI gets this fixed type text.
                    w.WriteStartElement("type"); w.WriteCData("WSG-1000"); w.WriteEndElement();
                    w.WriteStartElement("extensions");
                    {
                        // The label repeats the POI name in the overlay namespace.
                        w.WriteStartElement("label", "http://www.topografix.com/GPX/gpx_overlay/0/3");
                        w.WriteStartElement("label_text"); w.WriteCData(poi.name); w.WriteEndElement();
                        w.WriteEndElement();
                    }
                    w.WriteEndElement(); // extensions

                    // End waypoint element
                    w.WriteEndElement();
                }

                // End root element
                w.WriteEndElement(); // gpx
                // Unlike Encode, no trailing line break is written after the root element.
                w.WriteEndDocument();

                // All finished
                w.Flush();
            }
            return true;
        }

        #endregion

        #region Info about GPX file

        /// <summary>
        /// Summarises a GPX file without building track objects: track count, per-track comment and
        /// start time, and the waypoint count. Any load or parse exception gives null.
        /// </summary>
        public static TrackFileInfo GetInfo(string filename)
        {
            // Build new info object
            TrackFileInfo info = new TrackFileInfo();

            // Open track file as Xml document
            try
            {
                // Open Xml document
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                // Loads straight from the path; all queries below compare element names with
                // name(), so namespaces are ignored.
                xd.Load(filename);

                // Search for all tracks
                XmlNodeList trkNodes = xd.SelectNodes("/*[name() = 'gpx']/*[name() = 'trk']");

                // Track count and file type
                info.trackCount = trkNodes.Count;
                // Fixed file type label for GPX input.
                info.fileType = "GPX File";

                // Collect information on all tracks
                for (int i = 0; i < trkNodes.Count; i++)
                {
                    TrackInfo trkInfo = new TrackInfo();
                    XmlNode trkNode = trkNodes[i];

                    // We need comment and the first trackpoint time stamp from all tracks
                    XmlNode node;
                    if ((node = trkNode.SelectSingleNode("*[name() = 'cmt']")) != null)
                        trkInfo.comment = node.InnerText; else trkInfo.comment = "";
                    // Finds the first time element, in document order, under any trkpt of any
                    // trkseg of this track; a track with no timed point gets DateTime.MinValue.
                    if ((node = trkNode.SelectSingleNode("*[name() = 'trkseg']/*[name() = 'trkpt']/*[name() = 'time']")) != null)
                        trkInfo.startTime = XmlConvert.ToDateTime(node.InnerText, XmlDateTimeSerializationMode.Utc); else trkInfo.startTime = DateTime.MinValue;
                    // Per-track waypoint counts are not worked out and stay 0; only the file-wide
                    // total below is counted.
                    trkInfo.waypoints = 0;

                    // Add track
                    info.trackInfo.Add(trkInfo);
                }

                // Search all waypoints within document
                trkNodes = xd.SelectNodes("/*[name() = 'gpx']/*[name() = 'wpt']");
                // Counts wpt elements directly under the root, whether or not they match a track
                // point.
                info.waypoints = trkNodes.Count;

                // Done
                return info;
            }
            catch { return null; }
        }
        #endregion
    }
}
