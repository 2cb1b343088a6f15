/*
 * Keeps an ordered list of track points together with device and log metadata, and derives timing,
 * distance and statistics from it. The methods that insert, remove, reorder or retime points
 * renumber each point's idx and recompute it through CalcPoint, which reads the previous point.
 * Because of that, recomputation always runs upward from the first changed position. Those
 * methods, the indexer setter and the TrackStatOpts setter clear the cached TrackStat. GetStat and
 * the many statistic properties rebuild it on demand. Resampling methods build new, detached
 * points with TpCalcTrackPoint, and the Douglas-Peucker methods choose which indices to keep or
 * delete.
 */
using System;
using System.Collections.Generic;

namespace FENVERIA
{
    public class Track
    {
        /// <summary>
        /// Points in track order. The editing methods keep each point's idx equal to its position,
        /// and CalcPoint relies on element i-1 being the point's predecessor.
        /// </summary>
        private List<TrackPoint> trackPoints;

        /// <summary>
        /// Options used by the GetStat overloads that take none. The constructor creates them with
        /// TrackStatOpts(true), and replacing them through the property clears the cache.
        /// </summary>
        private TrackStatOpts trackStatOpts;
        /// <summary>
        /// Device and log metadata. The constructor stores these values as given, and Split passes
        /// them unchanged to the track it creates.
        /// </summary>
        private string logVersion;
        private string deviceName;
        private string deviceInfo;
        private string deviceSerial;
        private string hwVersion;
        private string swVersion;
        private string flashID;
        /// <summary>
        /// Set to the local clock time when the track is constructed, unless a caller overwrites
        /// it.
        /// </summary>
        private DateTime exportTime;
        /// <summary>
        /// Added to the UTC point times by DefaultFileBaseName and TimeUtcToLocalStr, and printed
        /// as a signed hh:mm suffix by TimeStr.
        /// </summary>
        private TimeSpan timeZoneOffset;

        private string comment;

        /// <summary>
        /// Result of the last GetStat(start, end) computed with trackStatOpts. Null means it must
        /// be rebuilt, and every mutating method sets it to null.
        /// </summary>
        private TrackStat stat;

        /// <summary>
        /// Uses an empty string for all seven metadata values.
        /// </summary>
        public Track() : this("", "", "", "", "", "", "")
        {
        }
        /// <summary>
        /// The parameter order puts swVersion before hwVersion, so positional callers must follow
        /// that order rather than the field order.
        /// </summary>
        public Track(string logVersion, string deviceName, string deviceInfo, string deviceSerial, string swVersion, string hwVersion, string flashID)
        {
            trackPoints = new List<TrackPoint>();
            trackStatOpts = new TrackStatOpts(true);

            this.logVersion = logVersion;
            this.deviceName = deviceName;
            this.deviceInfo = deviceInfo;
            this.deviceSerial = deviceSerial;
            this.swVersion = swVersion;
            this.hwVersion = hwVersion;
            this.flashID = flashID;

            this.comment = "";
            this.exportTime = DateTime.Now;
            // The offset is taken for the moment of construction, not for the times of the points.
            // A track therefore carries one fixed offset.
            this.timeZoneOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);

            this.stat = null;
        }

        /// <summary>
        /// The setter only swaps the element and clears the cache. The new point's idx and derived
        /// values stay as the caller left them, and the following point is not recomputed against
        /// its new predecessor.
        /// </summary>
        public TrackPoint this[int tpIdx]
        {
            get { return trackPoints[tpIdx]; }
            set { trackPoints[tpIdx] = value; stat = null; }
        }
        /// <summary>
        /// A public GetEnumerator is enough for foreach to iterate a Track directly.
        /// </summary>
        public IEnumerator<TrackPoint> GetEnumerator()
        {
            return trackPoints.GetEnumerator();
        }
        /// <summary>
        /// Sorts by dateTime and then recomputes every point in ascending order, so each
        /// predecessor is already updated when its successor is calculated. List.Sort is not
        /// stable, so points with equal timestamps may swap places.
        /// </summary>
        public void Sort()
        {
            trackPoints.Sort(delegate(TrackPoint a, TrackPoint b) { return a.dateTime.CompareTo(b.dateTime); });
            for (int i = 0; i < trackPoints.Count; i++)
            {
                trackPoints[i].idx = i;
                CalcPoint(i);
            }
            stat = null;
        }

        public string LogVersion
        {
            set { logVersion = value; }
            get { return logVersion; }
        }
        public string DeviceName
        {
            set { deviceName = value; }
            get { return deviceName; }
        }
        public string DeviceInfo
        {
            set { deviceInfo = value; }
            get { return deviceInfo; }
        }
        public string DeviceSerial
        {
            set { deviceSerial = value; }
            get { return deviceSerial; }
        }
        public string HwVersion
        {
            set { hwVersion = value; }
            get { return hwVersion; }
        }
        public string SwVersion
        {
            set { swVersion = value; }
            get { return swVersion; }
        }
        public string FlashID
        {
            set { flashID = value; }
            get { return flashID; }
        }

        public string Comment
        {
            set { comment = value; }
            get { return comment; }
        }

        public DateTime ExportTime
        {
            set { exportTime = value; }
            get { return exportTime; }
        }
        public TimeSpan TimeZoneOffset
        {
            set { timeZoneOffset = value; }
            get { return timeZoneOffset; }
        }

        /// <summary>
        /// The first point gets a null predecessor. Every other point is recomputed from the one
        /// before it, so a change at position i can alter the values of i and every later point.
        /// </summary>
        void CalcPoint(int tpIdx)
        {
            trackPoints[tpIdx].CalcValues(tpIdx == 0 ? null : trackPoints[tpIdx - 1]);
        }
        /// <summary>
        /// A negative index is clamped to 0, and any index at or past Count appends. For example,
        /// with 5 points, AddPoint(9, tp) sets tp.idx to 5 and recomputes only tp. AddPoint(2, tp)
        /// inserts at 2, then renumbers and recomputes positions 2 through 5.
        /// </summary>
        public void AddPoint(int tpIdx, TrackPoint tp)
        {
            tpIdx = Math.Max(tpIdx, 0);

            if (tpIdx >= trackPoints.Count)
            {
                tp.idx = trackPoints.Count;
                trackPoints.Add(tp);
                CalcPoint(tp.idx);
            }
            else
            {
                trackPoints.Insert(tpIdx, tp);
                // Points before the insertion keep their index and their predecessor. Every point
                // from the insertion onward is shifted, and the first of them has a new
                // predecessor.
                for (int i = tpIdx; i < trackPoints.Count; i++)
                {
                    trackPoints[i].idx = i;
                    CalcPoint(i);
                }
            }

            stat = null;
        }
        /// <summary>
        /// Appends at the end, so only the new point is calculated.
        /// </summary>
        public void AddPoint(TrackPoint tp)
        {
            AddPoint(trackPoints.Count, tp);
        }

        /// <summary>
        /// Each point's idx must match its current position, and each point should be listed once.
        /// Sorting by descending idx means a removal never shifts the positions of points still
        /// waiting to be removed. For example, deleting idx 2 and idx 5 removes 5 first, so 2 is
        /// still correct. The caller's list is reordered in place.
        /// </summary>
        public void DelPoints(List<TrackPoint> tpList)
        {
            tpList.Sort(delegate(TrackPoint tp1, TrackPoint tp2) { return tp2.idx.CompareTo(tp1.idx); });
            foreach (TrackPoint tp in tpList)
                trackPoints.RemoveAt(tp.idx);
            // After removals at arbitrary positions, the whole track is renumbered and recomputed
            // from the start.
            for (int i = 0; i < trackPoints.Count; i++)
            {
                trackPoints[i].idx = i;
                CalcPoint(i);
            }

            stat = null;
        }

        /// <summary>
        /// Returns the removed point, or null if the index is outside 0..Count-1.
        /// </summary>
        public TrackPoint DelPoint(int tpDelIdx)
        {
            if (tpDelIdx < 0 || tpDelIdx >= trackPoints.Count)
                return null;
            TrackPoint tp = trackPoints[tpDelIdx];

            if (trackPoints.Remove(tp) == false)
                return null;
            // The point that moves into the gap now has a different predecessor, so recomputation
            // starts there and runs to the end.
            for (int i = tpDelIdx; i < trackPoints.Count; i++)
            {
                trackPoints[i].idx = i;
                CalcPoint(i);
            }

            stat = null;
            return tp;
        }
        /// <summary>
        /// Only neighbouring points are compared, so this finds every duplicate timestamp only when
        /// the track is sorted by time.
        /// </summary>
        public bool HasSameTimeStamps()
        {
            for (int i = 1; i < trackPoints.Count; i++)
                if (trackPoints[i - 1].dateTime.Equals(trackPoints[i].dateTime))
                    return true;
            return false;
        }
        /// <summary>
        /// Works on runs of neighbouring points that share one timestamp. With True, each run is
        /// spread across one second. Any mode other than None and True instead removes every point
        /// of a run except the first. For example, a run of 4 points at 12:00:00 gets a step of 250
        /// ms: the first keeps its time and the others move to 12:00:00.250, .500 and .750.
        /// </summary>
        public void CorrectTimestamps(TrackTsCorrection corrMode)
        {
            if (corrMode == TrackTsCorrection.None)
                return;
                
            List<TrackPoint> removeTps = new List<TrackPoint>();

            int stSearchIdx = 0;
            // stSearchIdx is the first index of the current run, and endIdx becomes the last
            // neighbouring index with the same dateTime.
            while (stSearchIdx < trackPoints.Count)
            {
                int endIdx = stSearchIdx;
                for (int j = (stSearchIdx+1); j < trackPoints.Count; j++)
                {
                    if (trackPoints[stSearchIdx].dateTime != trackPoints[j].dateTime)
                        break;
                    endIdx = j;
                }

                if (endIdx > stSearchIdx)
                {
                    int tpSameTimeCnt = endIdx - stSearchIdx + 1;

                    // Dividing one second by the run length keeps the last shifted point below one
                    // second after the first. For example, a run of 3 gives steps of about 333.3
                    // ms.
                    double timeStepMs = 1000.0d / tpSameTimeCnt;

                    for (int j = (stSearchIdx + 1); j <= endIdx; j++)
                    {
                        // Offsets grow with the distance from the run's first point. The first
                        // point itself is never shifted or removed.
                        if (corrMode == TrackTsCorrection.True)
                            trackPoints[j].dateTime = trackPoints[j].dateTime.AddMilliseconds((j - stSearchIdx) * timeStepMs);
                        else
                            removeTps.Add(trackPoints[j]);
                    }
                }
                // Jumps past the whole run, so each point belongs to exactly one run.
                stSearchIdx = endIdx + 1;
            }

            // Removal waits until the scan is finished, so the indices used while scanning stay
            // valid.
            foreach (TrackPoint tp in removeTps)
                trackPoints.Remove(tp);

            // Removing points or changing times affects intervals across the whole track, so every
            // point is renumbered and recomputed.
            for (int i = 0; i < trackPoints.Count; i++)
            {
                trackPoints[i].idx = i;
                CalcPoint(i);
            }

            stat = null;
        }

        /// <summary>
        /// Returns null unless 0 &lt; tpIdx &lt; Count, so both parts always keep at least one
        /// point. The point objects from tpIdx onward move to the new track, which is renumbered
        /// from 0 and recomputed. The new track gets only the seven metadata values. Its comment,
        /// time zone offset, export time and statistic options come from its own constructor.
        /// </summary>
        public Track Split(int tpIdx)
        {
            if (tpIdx <= 0 || tpIdx >= trackPoints.Count)
                return null;

            Track tr2 = new Track(logVersion, deviceName, deviceInfo, deviceSerial, swVersion, hwVersion, flashID);

            for (int i = tpIdx; i < trackPoints.Count; i++)
                tr2.trackPoints.Add(trackPoints[i]);

            // The points remaining in this track keep their idx and derived values, because none
            // of their predecessors changed.
            this.TrackPoints.RemoveRange(tpIdx, trackPoints.Count - tpIdx);

            stat = null;

            // The moved points now start at 0, and the first of them is recalculated with no
            // predecessor.
            for (int i = 0; i < tr2.trackPoints.Count; i++)
            {
                tr2.trackPoints[i].idx = i;
                tr2.CalcPoint(i);
            }

            tr2.stat = null;

            return tr2;
        }

        /// <summary>
        /// Converts the search time to UTC and compares it with each point's dateTime in a linear
        /// scan that assumes ascending order. An exact match is returned with tp1 and tp2 both set
        /// to it. Otherwise tp1 and tp2 bracket the time. The result is null when the time lies
        /// before the first point (tp2 may still be set) or after the last. For example, with
        /// points at 10:00:00 and 10:00:10 and a search for 10:00:04, percent is 0.4.
        /// </summary>
        public TrackPoint PointAtTime(DateTime time, out TrackPoint tp1, out TrackPoint tp2, bool interpolate)
        {
            DateTime searchTimeUtc = time.ToUniversalTime();

            tp1 = null;
            tp2 = null;
            for (int i = 0; i < trackPoints.Count; i++)
            {
                if (trackPoints[i].dateTime.CompareTo(searchTimeUtc) == 0)
                {
                    tp1 = tp2 = trackPoints[i];
                    return trackPoints[i];
                }
                // The first point later than the search time closes the bracket. If that is point
                // 0, tp1 stays null and no result is produced.
                if (trackPoints[i].dateTime.CompareTo(searchTimeUtc) > 0)
                {
                    tp1 = i > 0 ? trackPoints[i - 1] : null;
                    tp2 = trackPoints[i];
                    break;
                }
            }
            if (tp1 == null || tp2 == null)
                return null;

            TimeSpan sec = searchTimeUtc - tp1.dateTime;
            TimeSpan sec2 = tp2.dateTime - tp1.dateTime;

            double percent = sec.TotalSeconds / sec2.TotalSeconds;

            // Without interpolation the nearer point wins, and a tie at exactly 0.5 goes to tp2.
            // Both out parameters are set to the chosen point.
            if (interpolate == false)
            {
                TrackPoint tp = percent < 0.5 ? tp1 : tp2;
                tp1 = tp2 = tp;
                return tp;
            }
            else
            {
                // Builds a new point that is not added to the track. Its dateTime is the time as
                // passed in, not the UTC value used for the search.
                TrackPoint tp = new TrackPoint();
                tp.dateTime = time;
                // Latitude and longitude are each interpolated linearly by the same fraction.
                tp.pos = new Position(tp1.pos.Lat() + (percent * (tp2.pos.Lat() - tp1.pos.Lat())), tp1.pos.Lng() + (percent * (tp2.pos.Lng() - tp1.pos.Lng())));

                // double.MinValue marks a missing value. A field is interpolated only when both
                // ends have it, and otherwise keeps the new point's initial value.
                if (tp1.altitude != double.MinValue && tp2.altitude != double.MinValue)
                    tp.altitude = tp1.altitude + (percent * (tp2.altitude - tp1.altitude));
                if (tp1.airPressure != double.MinValue && tp2.airPressure != double.MinValue)
                    tp.airPressure = tp1.airPressure + (percent * (tp2.airPressure - tp1.airPressure));
                if (tp1.temperature != double.MinValue && tp2.temperature != double.MinValue)
                    tp.temperature = tp1.temperature + (percent * (tp2.temperature - tp1.temperature));
                // Heart rate uses negative values as missing, and the interpolated value is
                // rounded to a whole number.
                if (tp1.heartRate >= 0 && tp2.heartRate >= 0)
                    tp.heartRate = (int)Math.Round(tp1.heartRate + (percent * (tp2.heartRate - tp1.heartRate)));

                if (tp1.pdop >= 0 && tp2.pdop >= 0)
                    tp.pdop = tp1.pdop + (percent * (tp2.pdop - tp1.pdop));
                if (tp1.hdop >= 0 && tp2.hdop >= 0)
                    tp.hdop = tp1.hdop + (percent * (tp2.hdop - tp1.hdop));
                if (tp1.vdop >= 0 && tp2.vdop >= 0)
                    tp.vdop = tp1.vdop + (percent * (tp2.vdop - tp1.vdop));
                // Satellite count and fix mode are not averaged. They are taken from the nearer
                // end, as in the non-interpolating case.
                if (tp1.satsInView >= 0 && tp2.satsInView >= 0)
                    tp.satsInView = (percent < 0.5 ? tp1 : tp2).satsInView;


                if (tp1.fixMode != TrackPoint.FixMode.Unknown && tp2.fixMode != TrackPoint.FixMode.Unknown)
                    tp.fixMode = (percent < 0.5 ? tp1 : tp2).fixMode;

                // The new point's idx, distances and speeds are not calculated here.
                tp.isOverSpeedPoint = false;
                tp.isWaypoint = false;
                return tp;
            }
        }

        public int Count
        {
            get { return trackPoints.Count; }
        }
        /// <summary>
        /// Exposes the live list. Changes made through it do not renumber points, recompute values
        /// or clear the cached statistics.
        /// </summary>
        public List<TrackPoint> TrackPoints
        {
            get { return trackPoints; }
        }
        /// <summary>
        /// Returns DateTime.MinValue on an empty track. EndTime does the same, so Duration is zero
        /// there.
        /// </summary>
        public DateTime StartTime
        {
            get { return trackPoints.Count > 0 ? trackPoints[0].dateTime : DateTime.MinValue; }
        }
        public DateTime EndTime
        {
            get { return trackPoints.Count > 0 ? trackPoints[trackPoints.Count - 1].dateTime : DateTime.MinValue; }
        }

        /// <summary>
        /// Returns the dateTime of the first point flagged as a waypoint, or DateTime.MinValue if
        /// there is none.
        /// </summary>
        public DateTime FirstWaypointTime
        {
            get
            {
                for (int i = 0; i < trackPoints.Count; i++)
                    if (trackPoints[i].isWaypoint)
                        return trackPoints[i].dateTime;
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Scans backward, so the first hit is the last waypoint in track order.
        /// </summary>
        public DateTime LastWaypointTime
        {
            get
            {
                for (int i = (trackPoints.Count - 1); i >= 0; i--)
                    if (trackPoints[i].isWaypoint)
                        return trackPoints[i].dateTime;
                return DateTime.MinValue;
            }
        }


        /// <summary>
        /// Builds "start-end" from local times. For example, UTC points from 08:15:30 to 09:00:00
        /// with a +02:00 offset give time parts _101530 and _110000 after the dates. An empty track
        /// uses a single stamp of the current local time.
        /// </summary>
        public string DefaultFileBaseName()
        {
            if (trackPoints.Count <= 0)
                return DateTime.Now.ToString("yyyyMMdd_HHmmss");

            DateTime start = trackPoints[0].dateTime.Add(timeZoneOffset);
            DateTime end = trackPoints[trackPoints.Count - 1].dateTime.Add(timeZoneOffset);
            return start.ToString("yyyyMMdd_HHmmss") + "-" + end.ToString("yyyyMMdd_HHmmss");
        }
        /// <summary>
        /// Shifts a UTC time by the track's offset and then formats it with TimeStr.
        /// </summary>
        public string TimeUtcToLocalStr(DateTime dt, bool full)
        {
            return TimeStr(dt.Add(timeZoneOffset), full);
        }
        /// <summary>
        /// TimeStr does not shift the time. It only appends the track's offset. With full set, a
        /// "T" and a "Z" separate the parts, and otherwise spaces do. For example, an offset of
        /// -05:30 has TotalMinutes of -330, which gives the sign "-". The absolute hours 5 and
        /// minutes 30 then print as "-05:30".
        /// </summary>
        public string TimeStr(DateTime dt, bool full)
        {
            return dt.ToString("yyyy_MM_dd" + (full ? "T" : " ") + "HH:mm:ss.fff")
                       + (full ? "Z" : " ")
                       + (timeZoneOffset.TotalMinutes < 0 ? "-" : "+")
                       + Math.Abs(timeZoneOffset.Hours).ToString("d2")
                       + ":" 
                       + Math.Abs(timeZoneOffset.Minutes).ToString("d2");
        }

        /// <summary>
        /// End minus start of the track as it is stored, so it is negative if the points are not in
        /// time order.
        /// </summary>
        public TimeSpan Duration
        {
            get { return EndTime - StartTime; }
        }

        /// <summary>
        /// Produces a detached point at fraction prct between prev and now. tpStart is the range's
        /// first original point, and tpPrev is the previously produced point, or null for the
        /// first. A fraction of 1 or more returns a copy of now, and 0 or less a copy of prev,
        /// whose derived values still refer to their original neighbours. Other fractions
        /// interpolate the raw values, then derive the relative values against tpPrev, or against
        /// tpStart when tpPrev is null.
        /// </summary>
        public TrackPoint TpCalcTrackPoint(TrackPoint tpStart, TrackPoint tpPrev, TrackPoint prev, TrackPoint now, double prct, int idx)
        {
            TrackPoint tpNew;

            if (prct >= 1.0)
                tpNew = (TrackPoint)now.Clone();
            else if (prct <= 0.0)
                tpNew = (TrackPoint)prev.Clone();
            else
            {
                tpNew = new TrackPoint();

                // Raw measurements are interpolated linearly, with the same missing-value checks
                // as PointAtTime.
                tpNew.pos = new Position(prev.pos.Lat() + (prct * (now.pos.Lat() - prev.pos.Lat())),
                                     prev.pos.Lng() + (prct * (now.pos.Lng() - prev.pos.Lng())));
                if (prev.altitude != double.MinValue && now.altitude != double.MinValue)
                    tpNew.altitude = prev.altitude + (prct * (now.altitude - prev.altitude));
                if (prev.airPressure != double.MinValue && now.airPressure != double.MinValue)
                    tpNew.airPressure = prev.airPressure + (prct * (now.airPressure - prev.airPressure));
                if (prev.temperature != double.MinValue && now.temperature != double.MinValue)
                    tpNew.temperature = prev.temperature + (prct * (now.temperature - prev.temperature));
                if (prev.heartRate >= 0 && now.heartRate >= 0)
                    tpNew.heartRate = (int)Math.Round((double)prev.heartRate + (prct * ((double)now.heartRate - (double)prev.heartRate)));
                if (prev.pdop >= 0 && now.pdop >= 0)
                    tpNew.pdop = prev.pdop + (prct * (now.pdop -  prev.pdop));
                if (prev.hdop >= 0 && now.hdop >= 0)
                    tpNew.hdop = prev.hdop + (prct * (now.hdop -  prev.hdop));
                if (prev.vdop >= 0 && now.vdop >= 0)
                    tpNew.vdop = prev.vdop + (prct * (now.vdop -  prev.vdop));
                // Fix mode and satellite count come from the nearer end rather than from a blend.
                if (prev.fixMode >= 0 && now.fixMode >= 0)
                    tpNew.fixMode = prct < 0.5 ? prev.fixMode : now.fixMode;
                if (prev.satsInView >= 0 && now.satsInView >= 0)
                    tpNew.satsInView = prct < 0.5 ? prev.satsInView : now.satsInView;

                // For example, prev at 10:00:00, now at 10:00:10 and prct 0.3 give 10:00:03.
                tpNew.dateTime = prev.dateTime.AddSeconds(prct * (now.dateTime - prev.dateTime).TotalSeconds);
                // Relative values are measured from the previously produced point, so successive
                // resampled points form their own chain of intervals. The first one is measured
                // from tpStart.
                tpNew.relTimeSpan = tpPrev != null ? tpNew.dateTime - tpPrev.dateTime : tpNew.dateTime - tpStart.dateTime;
                tpNew.trackTimeSpan = tpNew.dateTime - tpStart.dateTime;
                // absDistance is interpolated from the original points instead of being
                // re-measured along the interpolated positions.
                tpNew.absDistance = prev.absDistance + prct * (now.absDistance - prev.absDistance);
                tpNew.relDistance = tpPrev != null ? tpNew.absDistance - tpPrev.absDistance : tpNew.absDistance - tpStart.absDistance;
                tpNew.vertDistance = tpPrev != null ? tpNew.altitude - tpPrev.altitude : tpNew.altitude - tpStart.altitude;

                // The three speeds come from Utils.Speed applied to the interpolated distances and
                // time spans.
                tpNew.relSpeed = Utils.Speed(tpNew.relDistance, tpNew.relTimeSpan);
                tpNew.absSpeed = Utils.Speed(tpNew.absDistance, tpNew.trackTimeSpan);
                tpNew.vertSpeed = Utils.Speed(tpNew.vertDistance, tpNew.relTimeSpan);

                // The change in relSpeed and vertSpeed, scaled by 1/3.6, is divided by the seconds
                // since prev. When there is no earlier resampled point, both values are zero.
                if (tpPrev != null)
                {
                    tpNew.velocity = ((tpNew.relSpeed - prev.relSpeed) / 3.6) / ((tpNew.dateTime - prev.dateTime).TotalSeconds);
                    tpNew.vertVelocity = ((tpNew.vertSpeed - prev.vertSpeed) / 3.6) / ((tpNew.dateTime - prev.dateTime).TotalSeconds);
                }
                else
                {
                    tpNew.velocity = 0.0;
                    tpNew.vertVelocity = 0.0;
                }
                // Bearing is not derived for interpolated points.
                tpNew.bearing = 0.0;
            }
            // The flags and the idx are set on every branch. The idx is the position in the
            // produced list, not in the track.
            tpNew.isOverSpeedPoint = false;
            tpNew.isWaypoint = false;
            tpNew.idx = idx;

            return tpNew;
        }

        /// <summary>
        /// Scans the indices from firstPoint up to, but not including, lastPoint for the point
        /// farthest from the chord firstPoint–lastPoint, using PerpendicularDistance with the
        /// mode3D flag. If that distance exceeds the tolerance, the index is kept and both halves
        /// are processed the same way. Indices are added in recursion order, not sorted.
        /// </summary>
        static void DouglasPeuckerReduction(List<TrackPoint> points, int firstPoint, int lastPoint, double tolerance, ref List<int> pointIndexsToKeep, bool mode3D)
        {
            double maxDistance = 0.0;
            int indexFarthest = 0;

            for (int index = firstPoint; index < lastPoint; index++)
            {
                double distance = points[index].PerpendicularDistance(points[firstPoint], points[lastPoint], mode3D);
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    indexFarthest = index;
                }
            }

            // Stops when no point lies beyond the tolerance. It also stops when the farthest index
            // found is 0, which is also the value left when no distance is positive.
            if (maxDistance > tolerance && indexFarthest != 0)
            {
                //Add the largest point that exceeds the tolerance
                pointIndexsToKeep.Add(indexFarthest);

                // Both halves share the farthest point as an endpoint, so its neighbours are
                // measured against chords that pass through it.
                DouglasPeuckerReduction(points, firstPoint, indexFarthest, tolerance, ref pointIndexsToKeep, mode3D);
                DouglasPeuckerReduction(points, indexFarthest, lastPoint, tolerance, ref pointIndexsToKeep, mode3D);
            }
        }

        /// <summary>
        /// Returns, in ascending order, every index not in the keep list. Waypoints are never
        /// included, so they survive any reduction. Tracks with fewer than 3 points yield an empty
        /// list.
        /// </summary>
        public List<int> TrackIdxDelListByDouglasPeucker(double tolerance, bool mode3D)
        {
            List<int> keepList = TrackIdxKeepListByDouglasPeucker(tolerance, mode3D);
            if (keepList == null)
                return new List<int>();

            List<int> delList = new List<int>();

            for (int i = 0; i < trackPoints.Count; i++)
            {
                if (!trackPoints[i].isWaypoint && !keepList.Contains(i))
                    delList.Add(i);
            }

            return delList;
        }
        /// <summary>
        /// Returns null for fewer than 3 points. Otherwise the first and last indices are always
        /// included, followed by the indices the recursion kept, unsorted.
        /// </summary>
        public List<int> TrackIdxKeepListByDouglasPeucker(double tolerance, bool mode3D)
        {
            if (trackPoints == null || trackPoints.Count < 3)
                return null;

            int firstPoint = 0;
            int lastPoint = trackPoints.Count - 1;

            List<int> pointIndexsToKeep = new List<int>();

            //Add the first and last index to the keepers
            pointIndexsToKeep.Add(firstPoint);
            // The original last index stays in the list even if lastPoint is moved back below.
            pointIndexsToKeep.Add(lastPoint);

            //Make sure that the first and last point are different
            while (trackPoints[firstPoint].Equals(trackPoints[lastPoint]))
                lastPoint--;

            // Runs on the live list, so the result indexes the track's current positions.
            DouglasPeuckerReduction(trackPoints, firstPoint, lastPoint, tolerance, ref pointIndexsToKeep, mode3D);

            return pointIndexsToKeep;
        }
        /// <summary>
        /// With fewer than 3 points this returns the track's own list rather than a copy. Otherwise
        /// it returns a new list of the same point objects in track order.
        /// </summary>
        public List<TrackPoint> TrackReducedByDouglasPeucker(double tolerance, bool mode3D)
        {
            List<int> pointIndexsToKeep = TrackIdxKeepListByDouglasPeucker(tolerance, mode3D);

            if (pointIndexsToKeep == null)
                return trackPoints;

            List<TrackPoint> reducedTrackPoints = new List<TrackPoint>();

            // Sorting restores track order, because the recursion adds indices depth-first.
            pointIndexsToKeep.Sort();

            foreach (int index in pointIndexsToKeep)
            {
                reducedTrackPoints.Add(trackPoints[index]);
            }

            return reducedTrackPoints;
        }

        /// <summary>
        /// Covers the whole track. It needs at least one point, because the end index is Count - 1.
        /// </summary>
        public List<TrackPoint> TrackPointListByDistance(double meters)
        {
            return TrackPointListByDistance(0, trackPoints.Count - 1, meters);
        }
        /// <summary>
        /// Resamples from tpStartIdx every meters of absDistance, which must be positive and
        /// nondecreasing along the track. For example, with a start at 0 m, an end at 250 m and
        /// meters 100, the targets are 100 and 200. The 300 m target is past the end, so the final
        /// 50 m produce no point. Each produced point carries the lowest and highest altitude seen
        /// since the previous produced point.
        /// </summary>
        public List<TrackPoint> TrackPointListByDistance(int tpStartIdx, int tpEndIdx, double meters)
        {
            List<TrackPoint> reducedTrackPoints = new List<TrackPoint>();

            double startDist = trackPoints[tpStartIdx].absDistance;
            double endDist = trackPoints[tpEndIdx].absDistance;
            // The scan for each target resumes where the previous one ended, so the whole pass
            // moves forward only once through the points.
            int tpSearchStart = tpStartIdx + 1;
            for (double searchDist = startDist + meters; searchDist <= endDist; searchDist += meters)
            {
                double altMin = 0.0, altMax = 0.0;
                // The inner scan may run past tpEndIdx, but each target is no greater than the end
                // point's absDistance, so a match is reached no later than that point.
                for (int tpIdx = tpSearchStart; tpIdx < trackPoints.Count; tpIdx++)
                {
                    double distInTr = trackPoints[tpIdx].absDistance;
                    if (distInTr == searchDist)
                    {
                        // An exact distance hit uses a fraction of 1, so the produced point is a
                        // copy of the original with its original derived values.
                        TrackPoint tp = TpCalcTrackPoint(trackPoints[tpStartIdx], reducedTrackPoints.Count > 0 ? reducedTrackPoints[reducedTrackPoints.Count - 1] : null, trackPoints[tpIdx], trackPoints[tpIdx], 1.0, reducedTrackPoints.Count);

                        // The first point scanned for a target starts the span, and later points
                        // widen it.
                        if ((tpIdx == tpSearchStart) || (tp.altitude < altMin))
                            altMin = tp.altitude;
                        if ((tpIdx == tpSearchStart) || (tp.altitude > altMax))
                            altMax = tp.altitude;
                        tp.spanMinAlt = altMin;
                        tp.spanMaxAlt = altMax;
                            
                        reducedTrackPoints.Add(tp);
                        // tpSearchStart stays on the matched point rather than moving past it,
                        // because that point may also bracket the next target.
                        tpSearchStart = tpIdx;
                        break;
                    }
                    if (distInTr > searchDist)
                    {
                        double dist1 = trackPoints[tpIdx - 1].absDistance;
                        // For example, neighbours at 80 m and 120 m with a target of 100 m give a
                        // fraction of 0.5 between point tpIdx-1 and point tpIdx.
                        double percent = (searchDist - dist1) / (distInTr - dist1);
                        TrackPoint tp = TpCalcTrackPoint(trackPoints[tpStartIdx], reducedTrackPoints.Count > 0 ? reducedTrackPoints[reducedTrackPoints.Count  - 1] : null, trackPoints[tpIdx - 1], trackPoints[tpIdx], percent, reducedTrackPoints.Count);

                        if ((tpIdx == tpSearchStart) || (tp.altitude < altMin))
                            altMin = tp.altitude;
                        if ((tpIdx == tpSearchStart) || (tp.altitude > altMax))
                            altMax = tp.altitude;
                        tp.spanMinAlt = altMin;
                        tp.spanMaxAlt = altMax;

                        reducedTrackPoints.Add(tp);
                        tpSearchStart = tpIdx;
                        break;
                    }
                    // Original points passed on the way to the target add their altitude to the
                    // span.
                    if ((tpIdx == tpSearchStart) || (trackPoints[tpIdx].altitude < altMin))
                        altMin = trackPoints[tpIdx].altitude;
                    if ((tpIdx == tpSearchStart) || (trackPoints[tpIdx].altitude > altMax))
                        altMax = trackPoints[tpIdx].altitude;
                }
            }
            return reducedTrackPoints;
        }

        /// <summary>
        /// Covers the whole track and needs at least one point.
        /// </summary>
        public List<TrackPoint> TrackPointListByTime(ulong seconds)
        {
            return TrackPointListByTime(0, trackPoints.Count - 1, seconds);
        }
        /// <summary>
        /// Works like the distance version, but on each point's trackTimeSpan rounded to whole
        /// seconds, and it tracks no altitude span. seconds must be positive. For example, with a
        /// start at 0 s, an end at 150 s and a step of 60, the targets are 60 and 120.
        /// </summary>
        public List<TrackPoint> TrackPointListByTime(int tpStartIdx, int tpEndIdx, ulong seconds)
        {
            List<TrackPoint> reducedTrackPoints = new List<TrackPoint>();

            ulong startSec = (ulong)Math.Round(trackPoints[tpStartIdx].trackTimeSpan.TotalSeconds);
            ulong endSec = (ulong)Math.Round(trackPoints[tpEndIdx].trackTimeSpan.TotalSeconds);
            int tpSearchStart = tpStartIdx + 1;
            for (ulong searchSec = startSec + seconds; searchSec <= endSec; searchSec += seconds)
            {
                for (int tpIdx = tpSearchStart; tpIdx < trackPoints.Count; tpIdx++)
                {
                    ulong startSecInTr = (ulong)Math.Round(trackPoints[tpIdx].trackTimeSpan.TotalSeconds);
                    if (startSecInTr == searchSec)
                    {
                        reducedTrackPoints.Add(TpCalcTrackPoint(trackPoints[tpStartIdx], reducedTrackPoints.Count > 0 ? reducedTrackPoints[reducedTrackPoints.Count - 1] : null, trackPoints[tpIdx], trackPoints[tpIdx], 1.0, reducedTrackPoints.Count));
                        tpSearchStart = tpIdx;
                        break;
                    }
                    if (startSecInTr > searchSec)
                    {
                        ulong prevSec = (ulong)Math.Round(trackPoints[tpIdx - 1].trackTimeSpan.TotalSeconds);
                        // The fraction uses the rounded seconds of the two neighbours. For
                        // example, neighbours at 50 s and 70 s with a target of 60 s give 0.5.
                        double percent = ((double)(searchSec - prevSec)) / (double)(startSecInTr - prevSec);
                        reducedTrackPoints.Add(TpCalcTrackPoint(trackPoints[tpStartIdx], reducedTrackPoints.Count > 0 ? reducedTrackPoints[reducedTrackPoints.Count - 1] : null, trackPoints[tpIdx - 1], trackPoints[tpIdx], percent, reducedTrackPoints.Count));
                        tpSearchStart = tpIdx;
                        break;
                    }
                }
            }
            return reducedTrackPoints;
        }

        /// <summary>
        /// Samples altitude on a grid of timeGrid seconds, which must be positive, and sums climbs
        /// and descents between samples. It uses the same threshold rule as GetAltUpDown. Here the
        /// seconds are truncated rather than rounded. An interpolated altitude is rounded to a
        /// whole number, while an exact hit keeps its original value.
        /// </summary>
        private void GetAltUpDownTimeGrid(int startPoint, int endPoint, bool eachPoint, int altThreshold, int timeGrid, out double up, out double down)
        {
            up = 0.0;
            down = 0.0;

            ulong startSec = (ulong)trackPoints[startPoint].trackTimeSpan.TotalSeconds;
            ulong endSec = (ulong)trackPoints[endPoint].trackTimeSpan.TotalSeconds;
            double last = trackPoints[startPoint].altitude;
            int tpSearchStart = startPoint + 1;
            for (ulong searchSec = startSec + (ulong)timeGrid; searchSec <= endSec; searchSec += (ulong)timeGrid)
            {
                // searchSec never exceeds the end point's second, so with ascending times the scan
                // up to endPoint finds a point and overwrites this initial value.
                double now =  0.0;
                int tpIdx;
                for (tpIdx = tpSearchStart; tpIdx <= endPoint; tpIdx++) // <= because it should work outside of the loop
                {
                    ulong startSecInTr = (ulong)trackPoints[tpIdx].trackTimeSpan.TotalSeconds;
                    double myAlt = trackPoints[tpIdx].altitude;
                    if (searchSec == startSecInTr)
                    {
                        now = myAlt;
                        tpSearchStart = tpIdx;
                        break;
                    }
                    if (searchSec < startSecInTr)
                    {
                        ulong prevSec = ((ulong)trackPoints[tpIdx - 1].trackTimeSpan.TotalSeconds);
                        double prevAlt = trackPoints[tpIdx - 1].altitude;
                        double percent = ((double)(searchSec - prevSec)) / (double)(startSecInTr - prevSec);
                        now = (int)Math.Round(prevAlt + ((myAlt - prevAlt) * percent));
                        tpSearchStart = tpIdx;
                        break;
                    }
                }

                // This is the altitude change since the last accepted sample, not a distance along
                // the track.
                double dist = now - last;

                if (Math.Abs(dist) >= altThreshold)
                {
                    if (dist < 0)
                        down -= dist;
                    else
                        up += dist;

                    last = now;
                }
                else if (eachPoint)
                    last = now;
            }
        }
        /// <summary>
        /// Works like the time grid, but samples every distGrid of absDistance, which must be
        /// positive, and interpolates by distance.
        /// </summary>
        private void GetAltUpDownDistGrid(int startPoint, int endPoint, bool eachPoint, int altThreshold, int distGrid, out double up, out double down)
        {
            up = 0.0;
            down = 0.0;

            double startDist = trackPoints[startPoint].absDistance;
            double endDist = trackPoints[endPoint].absDistance;
            double last = trackPoints[startPoint].altitude;
            int tpSearchStart = startPoint + 1;
            for (double searchDist = startDist + distGrid; searchDist <= endDist; searchDist += distGrid)
            {
                double now = 0.0;
                int tpIdx;
                for (tpIdx = tpSearchStart; tpIdx <= endPoint; tpIdx++) // <= because it should work outside of the loop
                {
                    double distInTr = trackPoints[tpIdx].absDistance;
                    double myAlt = trackPoints[tpIdx].altitude;
                    if (searchDist == distInTr)
                    {
                        now = myAlt;
                        tpSearchStart = tpIdx;
                        break;
                    }
                    if (searchDist < distInTr)
                    {
                        double prevDist = trackPoints[tpIdx - 1].absDistance;
                        double prevAlt = trackPoints[tpIdx - 1].altitude;
                        double percent = (searchDist - prevDist) / (distInTr - prevDist);
                        now = (int)Math.Round(prevAlt + ((myAlt - prevAlt) * percent));
                        tpSearchStart = tpIdx;
                        break;
                    }
                }

                double dist = now - last;

                if (Math.Abs(dist) >= altThreshold)
                {
                    if (dist < 0)
                        down -= dist;
                    else
                        up += dist;

                    last = now;
                }
                else if (eachPoint)
                    last = now;
            }
        }

        /// <summary>
        /// Compares each point's altitude with a reference value and adds the change to up or down
        /// only when it reaches altThreshold. When eachPoint is false, the reference moves only on
        /// those accepted changes, so slow drifts add up until they count. For example, with a
        /// threshold of 5 and altitudes 100, 103 and 106, the change of 3 is skipped and the change
        /// of 6 is counted. With eachPoint set, the reference follows every point, so both steps of
        /// 3 are skipped and nothing is counted.
        /// </summary>
        private void GetAltUpDown(int startPoint, int endPoint, bool eachPoint, int altThreshold, out double up, out double down)
        {
            up = 0.0;
            down = 0.0;

            double last = trackPoints[startPoint].altitude;
            for (int tpIdx = startPoint + 1; tpIdx <= endPoint; tpIdx++)
            {
                double now = trackPoints[tpIdx].altitude;
                double dist = now - last;

                if (Math.Abs(dist) >= altThreshold)
                {
                    if (dist < 0)
                        down -= dist;
                    else
                        up += dist;

                    last = now;
                }
                else if (eachPoint)
                    last = now;
            }
        }

        /// <summary>
        /// Classifies each interval in the range as moving or resting and marks pauses on the
        /// points. This writes pausePoint on the track's own points and adds to the fields of st,
        /// which must start at zero. A run of points with relSpeed at or below pauseSpeed forms a
        /// candidate pause. The pause starts at the point before the run and ends at its last slow
        /// point. It counts as a pause only if it lasts at least pauseMinutes, and otherwise its
        /// time is added to moving time.
        /// </summary>
        public void CalcMovingAndPausingTimes(TrackStat st, TrackStatOpts opts)
        {
            TrackPoint pauseBegin = null;

            for (int tpIdx = st.StartPoint; tpIdx <= st.EndPoint; tpIdx++)
            {
                trackPoints[tpIdx].pausePoint = TrackPoint.PausePoint.None;
                // The start point's own interval lies before the range.
                if (tpIdx == st.StartPoint)
                    continue;

                // The end point is never treated as slow, so an open pause is always closed at the
                // end of the range.
                if ((trackPoints[tpIdx].relSpeed <= opts.pauseSpeed) && (tpIdx < st.EndPoint))
                {
                    // Only the first slow point of a run sets the pause start. Later slow points
                    // extend the run without adding any time yet.
                    if (pauseBegin == null)
                        pauseBegin = trackPoints[tpIdx > 0 ? tpIdx - 1 : 0];
                }
                else
                {
                    if (pauseBegin != null)
                    {
                        // The pause ends at the last slow point, which is the one before the
                        // current point.
                        TrackPoint tp = trackPoints[tpIdx > 0 ? tpIdx - 1 : 0];
                        // For example, if points 3, 4 and 5 are slow and point 6 is not, the pause
                        // runs from point 2 to point 5. Its length, t5 minus t2, equals the sum of
                        // the three slow intervals, so moving time plus resting time still covers
                        // the whole range.
                        TimeSpan restingTime = tp.dateTime - pauseBegin.dateTime;
                        if (restingTime.TotalMinutes >= opts.pauseMinutes)
                        {
                            if (pauseBegin.idx != tp.idx)
                            {
                                for (int idx = (pauseBegin.idx + 1); idx < tp.idx; idx++)
                                {
                                    // Points strictly inside the pause are marked True, and the
                                    // two ends are marked Begin and End.
                                    trackPoints[idx].pausePoint = TrackPoint.PausePoint.True;
                                }
                                pauseBegin.pausePoint = TrackPoint.PausePoint.Begin;
                                tp.pausePoint = TrackPoint.PausePoint.End;
                            }
                            else
                                pauseBegin.pausePoint = TrackPoint.PausePoint.BeginEnd;

                            st.PauseCount++;
                            st.RestingTime += restingTime;
                        }
                        else
                        {
                            st.MovingTime += restingTime;
                        }
                        pauseBegin = null;
                    }
                    // The interval leading to the current, non-slow point always counts as moving.
                    st.MovingTime += trackPoints[tpIdx].relTimeSpan;
                }
            }
        }

        /// <summary>
        /// Always computes a new TrackStat and neither reads nor writes the cache. Each minimum is
        /// seeded with a maximal value and each maximum with a minimal one, so the first real value
        /// replaces the seed. Afterwards any seed that was never replaced is mapped to a "no data"
        /// marker. Distances, speeds, intervals and velocities become 0. Altitude, temperature and
        /// pressure become double.MinValue. Heart rate, DOP values and satellite counts become -1.
        /// Latitude and longitude are not mapped, so an empty range leaves them at their seeds.
        /// </summary>
        public TrackStat GetStat(int startPoint, int endPoint, TrackStatOpts opts)
        {
            TrackStat st = new TrackStat();
            st.TrackStatOpts = opts;
            st.StartPoint = startPoint;
            st.EndPoint = endPoint;
            st.Distance = 0.0;
            st.MovingTime = TimeSpan.FromSeconds(0.0);
            st.RestingTime = TimeSpan.FromSeconds(0.0);
            st.PauseCount = 0;
            st.SpeedBrutto = 0.0;
            st.SpeedNetto = 0.0;
            st.AltUp = 0.0;
            st.AltDown = 0.0;
            st.DistMin = double.MaxValue;
            st.DistMax = double.MinValue;
            st.VertDistMin = double.MaxValue;
            st.VertDistMax = double.MinValue;
            st.AltMin = double.MaxValue;
            st.AltMax = double.MinValue;
            st.TempMin = double.MaxValue;
            st.TempMax = double.MinValue;
            st.PressureMin = double.MaxValue;
            st.PressureMax = double.MinValue;
            st.HeartRateMin = int.MaxValue;
            st.HeartRateMax = int.MinValue;
            st.SpeedMin = double.MaxValue;
            // The maxima of speed, vertical speed, velocity, vertical velocity and interval start
            // at zero, so the reported maxima are never below zero.
            st.SpeedMax = 0.0;
            st.VertSpeedMin = double.MaxValue;
            st.VertSpeedMax = 0.0;
            st.VelocityMin = double.MaxValue;
            st.VelocityMax = 0.0;
            st.VertVelocityMin = double.MaxValue;
            st.VertVelocityMax = 0.0;
            st.IntervalMin = TimeSpan.MaxValue;
            st.IntervalMax = TimeSpan.Zero;
            st.LatMin = double.MaxValue;
            st.LatMax = double.MinValue;
            st.LonMin = double.MaxValue;
            st.LonMax = double.MinValue;
            st.PdopMin = double.MaxValue;
            st.PdopMax = double.MinValue;
            st.HdopMin = double.MaxValue;
            st.HdopMax = double.MinValue;
            st.VdopMin = double.MaxValue;
            st.VdopMax = double.MinValue;
            st.SivMin = int.MaxValue;
            st.SivMax = int.MinValue;

            // An empty track asks for the range 0 to -1, which this check handles before any point
            // is read.
            double altUp, altDown;

            // An empty track, with all its points deleted, has no altitude to compare.
            if (endPoint < startPoint)
                altUp = altDown = 0.0;
            else if (opts.gridMode == TrackStatGridMode.TimeGrid)
            {
                // The grid sizes and the threshold are truncated to int before use.
                GetAltUpDownTimeGrid(startPoint, endPoint, opts.useEachPoint, (int)opts.altThreshold, (int)opts.timeGrid, out altUp, out altDown);
            }
            else if (opts.gridMode == TrackStatGridMode.DistGrid)
            {
                GetAltUpDownDistGrid(startPoint, endPoint, opts.useEachPoint, (int)opts.altThreshold, (int)opts.distGrid, out altUp, out altDown);
            }
            else
            {
                GetAltUpDown(startPoint, endPoint, opts.useEachPoint, (int)opts.altThreshold, out altUp, out altDown);
            }
            st.AltUp = altUp;
            st.AltDown = altDown;

            // Interval values such as relDistance, relSpeed and relTimeSpan describe the step from
            // a point's predecessor, so they are skipped for the start point. Values that belong
            // to a single point, including velocity, position and sensor readings, count for every
            // point.
            for (int i = startPoint; i <= endPoint; i++)
            {
                if (i > startPoint)
                {
                    st.Distance += trackPoints[i].relDistance;
                    st.SpeedMin = Math.Min(st.SpeedMin, trackPoints[i].relSpeed);
                    st.SpeedMax = Math.Max(st.SpeedMax, trackPoints[i].relSpeed);
                    st.VertSpeedMin = Math.Min(st.VertSpeedMin, trackPoints[i].vertSpeed);
                    st.VertSpeedMax = Math.Max(st.VertSpeedMax, trackPoints[i].vertSpeed);
                    if (trackPoints[i].relTimeSpan < st.IntervalMin)
                        st.IntervalMin = trackPoints[i].relTimeSpan;
                    if (trackPoints[i].relTimeSpan > st.IntervalMax)
                        st.IntervalMax = trackPoints[i].relTimeSpan;
                    st.DistMin = Math.Min(st.DistMin, trackPoints[i].relDistance);
                    st.DistMax = Math.Max(st.DistMax, trackPoints[i].relDistance);
                    st.VertDistMin = Math.Min(st.VertDistMin, trackPoints[i].vertDistance);
                    st.VertDistMax = Math.Max(st.VertDistMax, trackPoints[i].vertDistance);
				} 
				// A sensor value counts only when it is present: altitude, temperature and
				// pressure use double.MinValue for missing, and heart rate, DOP values and
				// satellite counts use negative values.
				if (trackPoints[i].altitude != double.MinValue) 
				{
                    st.AltMin = Math.Min(st.AltMin, trackPoints[i].altitude);
                    st.AltMax = Math.Max(st.AltMax, trackPoints[i].altitude);
                }
                if (trackPoints[i].temperature != double.MinValue)
                {
                    st.TempMin = Math.Min(st.TempMin, trackPoints[i].temperature);
                    st.TempMax = Math.Max(st.TempMax, trackPoints[i].temperature);
                }
                if (trackPoints[i].airPressure != double.MinValue)
                {
                    st.PressureMin = Math.Min(st.PressureMin, trackPoints[i].airPressure);
                    st.PressureMax = Math.Max(st.PressureMax, trackPoints[i].airPressure);
                }
                if (trackPoints[i].heartRate >= 0)
                {
                    st.HeartRateMin = Math.Min(st.HeartRateMin, trackPoints[i].heartRate);
                    st.HeartRateMax = Math.Max(st.HeartRateMax, trackPoints[i].heartRate);
                }
                st.VelocityMin = Math.Min(st.VelocityMin, trackPoints[i].velocity);
                st.VelocityMax = Math.Max(st.VelocityMax, trackPoints[i].velocity);
                st.VertVelocityMin = Math.Min(st.VertVelocityMin, trackPoints[i].vertVelocity);
                st.VertVelocityMax = Math.Max(st.VertVelocityMax, trackPoints[i].vertVelocity);
                st.LatMin = Math.Min(st.LatMin, trackPoints[i].pos.LatDeg());
                st.LatMax = Math.Max(st.LatMax, trackPoints[i].pos.LatDeg());
                st.LonMin = Math.Min(st.LonMin, trackPoints[i].pos.LngDeg());
                st.LonMax = Math.Max(st.LonMax, trackPoints[i].pos.LngDeg());
                if (trackPoints[i].pdop >= 0.0)
                {
                    st.PdopMin = Math.Min(st.PdopMin, trackPoints[i].pdop);
                    st.PdopMax = Math.Max(st.PdopMax, trackPoints[i].pdop);
                }
                if (trackPoints[i].hdop >= 0.0)
                {
                    st.HdopMin = Math.Min(st.HdopMin, trackPoints[i].hdop);
                    st.HdopMax = Math.Max(st.HdopMax, trackPoints[i].hdop);
                }
                if (trackPoints[i].vdop >= 0.0)
                {
                    st.VdopMin = Math.Min(st.VdopMin, trackPoints[i].vdop);
                    st.VdopMax = Math.Max(st.VdopMax, trackPoints[i].vdop);
                }
                if (trackPoints[i].satsInView >= 0)
                {
                    st.SivMin = Math.Min(st.SivMin, trackPoints[i].satsInView);
                    st.SivMax = Math.Max(st.SivMax, trackPoints[i].satsInView);
                }
            }

            st.DistMin = (st.DistMin == double.MaxValue) ? 0.0 : st.DistMin;
            st.DistMax = (st.DistMax == double.MinValue) ? 0.0 : st.DistMax;
            st.VertDistMin = (st.VertDistMin == double.MaxValue) ? 0.0 : st.VertDistMin;
            st.VertDistMax = (st.VertDistMax == double.MinValue) ? 0.0 : st.VertDistMax;
            st.AltMin = (st.AltMin == double.MaxValue) ? double.MinValue : st.AltMin;
            st.AltMax = (st.AltMax == double.MinValue) ? double.MinValue : st.AltMax;
            st.TempMin = (st.TempMin == double.MaxValue) ? double.MinValue : st.TempMin;
            st.TempMax = (st.TempMax == double.MinValue) ? double.MinValue : st.TempMax;
            st.PressureMin = (st.PressureMin == double.MaxValue) ? double.MinValue : st.PressureMin;
            st.PressureMax = (st.PressureMax == double.MinValue) ? double.MinValue : st.PressureMax;
            st.HeartRateMin = (st.HeartRateMin == int.MaxValue) ? -1 : st.HeartRateMin;
            st.HeartRateMax = (st.HeartRateMax == int.MinValue) ? -1 : st.HeartRateMax;
            st.SpeedMin = (st.SpeedMin == double.MaxValue) ? 0.0 : st.SpeedMin;
            st.SpeedMax = (st.SpeedMax == double.MinValue) ? 0.0 : st.SpeedMax;
            st.VertSpeedMin = (st.VertSpeedMin == double.MaxValue) ? 0.0 : st.VertSpeedMin;
            st.VertSpeedMax = (st.VertSpeedMax == double.MinValue) ? 0.0 : st.VertSpeedMax;
            st.IntervalMin = (st.IntervalMin == TimeSpan.MaxValue) ? TimeSpan.FromSeconds(0.0) : st.IntervalMin;
            st.IntervalMax = (st.IntervalMax == TimeSpan.MinValue) ? TimeSpan.FromSeconds(0.0) : st.IntervalMax;
            st.VelocityMin = (st.VelocityMin == double.MaxValue) ? 0.0 : st.VelocityMin;
            st.VelocityMax = (st.VelocityMax == double.MinValue) ? 0.0 : st.VelocityMax;
            st.VertVelocityMin = (st.VertVelocityMin == double.MaxValue) ? 0.0 : st.VertVelocityMin;
            st.VertVelocityMax = (st.VertVelocityMax == double.MinValue) ? 0.0 : st.VertVelocityMax;
            st.PdopMin = (st.PdopMin == double.MaxValue) ? -1.0 : st.PdopMin;
            st.PdopMax = (st.PdopMax == double.MinValue) ? -1.0 : st.PdopMax;
            st.HdopMin = (st.HdopMin == double.MaxValue) ? -1.0 : st.HdopMin;
            st.HdopMax = (st.HdopMax == double.MinValue) ? -1.0 : st.HdopMax;
            st.VdopMin = (st.VdopMin == double.MaxValue) ? -1.0 : st.VdopMin;
            st.VdopMax = (st.VdopMax == double.MinValue) ? -1.0 : st.VdopMax;
            st.SivMin = (st.SivMin == int.MaxValue) ? -1 : st.SivMin;
            st.SivMax = (st.SivMax == int.MinValue) ? -1 : st.SivMax;

            // Runs after the per-point pass. It fills in moving time, resting time and the pause
            // count, and also rewrites the pausePoint marks on the points.
            CalcMovingAndPausingTimes(st, opts);

            // Net speed uses moving time only, and gross speed adds resting time. Both divide the
            // same summed distance.
            st.SpeedNetto = Utils.Speed(st.Distance, st.MovingTime);
            st.SpeedBrutto = Utils.Speed(st.Distance, st.MovingTime + st.RestingTime);
            return st;
        }



        /// <summary>
        /// Reuses the cache only for the same range. Calculations always use the stored
        /// trackStatOpts, and a request for a different range replaces the cache.
        /// </summary>
        public TrackStat GetStat(int startPoint, int endPoint)
        {
            if (stat == null || stat.StartPoint != startPoint || stat.EndPoint != endPoint)
            {
                stat = GetStat(startPoint,endPoint,trackStatOpts);
            }
            return stat;
        }
        /// <summary>
        /// Covers the whole track. An empty track gives the range 0 to -1 and a statistic with no
        /// data.
        /// </summary>
        public TrackStat GetStat()
        {
            return GetStat(0,trackPoints.Count - 1);
        }
        /// <summary>
        /// Uses the given options and bypasses the cache, so every call recomputes.
        /// </summary>
        public TrackStat GetStat(TrackStatOpts trackStatOpts)
        {
            return GetStat(0, trackPoints.Count - 1, trackStatOpts);
        }

        /// <summary>
        /// Any change of options clears the cache, because cached results depend on them.
        /// </summary>
        public TrackStatOpts TrackStatOpts
        {
            get { return trackStatOpts; } 
            set 
            { 
                trackStatOpts = value;
                stat = null;
            }
        }
        /// <summary>
        /// Needed after points are changed without going through this class's editing methods, such
        /// as through TrackPoints or through the points' own fields.
        /// </summary>
        public void ResetStats()
        {
            stat = null;
        }
        /// <summary>
        /// This property and the statistic properties that follow are computed over the whole track
        /// with trackStatOpts. The first access computes them, and later accesses use the cache
        /// until an edit clears it.
        /// </summary>
        public double Distance
        {
            get { return GetStat().Distance; }
        }
        /// <summary>
        /// Latitude and longitude limits come from LatDeg and LngDeg. On an empty track they keep
        /// double.MaxValue and double.MinValue.
        /// </summary>
        public double LatMin
        {
            get { return GetStat().LatMin; }
        }
        public double LatMax
        {
            get { return GetStat().LatMax; }
        }
        public double LngMin
        {
            get { return GetStat().LonMin; }
        }
        public double LngMax
        {
            get { return GetStat().LonMax; }
        }
        public double DistMin
        {
            get { return GetStat().DistMin; }
        }
        public double DistMax
        {
            get { return GetStat().DistMax; }
        }
        public double VertDistMin
        {
            get { return GetStat().VertDistMin; }
        }
        public double VertDistMax
        {
            get { return GetStat().VertDistMax; }
        }
        public double AltMin
        {
            get { return GetStat().AltMin; }
        }
        public double AltMax
        {
            get { return GetStat().AltMax; }
        }
        /// <summary>
        /// True when at least one point had an altitude, because GetStat reports double.MinValue
        /// when none did. TempValid and PressureValid follow the same rule.
        /// </summary>
        public bool AltValid
        {
            get { return GetStat().AltMin != double.MinValue || GetStat().AltMax != double.MinValue; }
        }
        public double AltUp
        {
            get { return GetStat().AltUp; }
        }
        public double AltDown
        {
            get { return GetStat().AltDown; }
        }
        public double TempMin
        {
            get { return GetStat().TempMin; }
        }
        public double TempMax
        {
            get { return GetStat().TempMax; }
        }
        public bool TempValid
        {
            get { return GetStat().TempMin != double.MinValue || GetStat().TempMax != double.MinValue; }
        }
        public double PressureMin
        {
            get { return GetStat().PressureMin; }
        }
        public double PressureMax
        {
            get { return GetStat().PressureMax; }
        }
        public bool PressureValid
        {
            get { return GetStat().PressureMin != double.MinValue || GetStat().PressureMax != double.MinValue; }
        }
        public int HeartRateMin
        {
            get { return GetStat().HeartRateMin; }
        }
        public int HeartRateMax
        {
            get { return GetStat().HeartRateMax; }
        }
        /// <summary>
        /// True when at least one point had a non-negative heart rate, because GetStat reports -1
        /// when none did.
        /// </summary>
        public bool HeartRateValid
        {
            get { return GetStat().HeartRateMin >= 0 || GetStat().HeartRateMax >= 0; }
        }
        public double SpeedMin
        {
            get { return GetStat().SpeedMin; }
        }
        public double SpeedMax
        {
            get { return GetStat().SpeedMax; }
        }
        public double VertSpeedMin
        {
            get { return GetStat().VertSpeedMin; }
        }
        public double VertSpeedMax
        {
            get { return GetStat().VertSpeedMax; }
        }
        public double VelocityMin
        {
            get { return GetStat().VelocityMin; }
        }
        public double VelocityMax
        {
            get { return GetStat().VelocityMax; }
        }
        public double VertVelocityMin
        {
            get { return GetStat().VertVelocityMin; }
        }
        public double VertVelocityMax
        {
            get { return GetStat().VertVelocityMax; }
        }
        public TimeSpan IntervalMin
        {
            get { return GetStat().IntervalMin; }
        }
        public TimeSpan IntervalMax
        {
            get { return GetStat().IntervalMax; }
        }
        public double PdopMin
        {
            get { return GetStat().PdopMin; }
        }
        public double PdopMax
        {
            get { return GetStat().PdopMax; }
        }
        public double HdopMin
        {
            get { return GetStat().HdopMin; }
        }
        public double HdopMax
        {
            get { return GetStat().HdopMax; }
        }
        public double VdopMin
        {
            get { return GetStat().VdopMin; }
        }
        public double VdopMax
        {
            get { return GetStat().VdopMax; }
        }
        public int SivMin
        {
            get { return GetStat().SivMin; }
        }
        public int SivMax
        {
            get { return GetStat().SivMax; }
        }
        /// <summary>
        /// Distance per moving time, which excludes detected pauses. SpeedBrutto includes them.
        /// </summary>
        public double SpeedNetto
        {
            get { return GetStat().SpeedNetto; }
        }
        public double SpeedBrutto
        {
            get { return GetStat().SpeedBrutto; }
        }
        public TimeSpan MovingTime
        {
            get { return GetStat().MovingTime; }
        }
        public TimeSpan RestingTime
        {
            get { return GetStat().RestingTime; }
        }

        /// <summary>
        /// Returns "2.0" as soon as any point has a temperature or air pressure that is neither 0
        /// nor the missing marker, and "1.0" otherwise. A reading of exactly 0 therefore counts as
        /// absent.
        /// </summary>
        public string GuessLogVersion
        {
            get
            {
                for (int i = 0; i < trackPoints.Count; i++)
                    if ((trackPoints[i].temperature != 0.0 && trackPoints[i].temperature != double.MinValue) ||
                        (trackPoints[i].airPressure != 0.0 && trackPoints[i].airPressure != double.MinValue))
                        return "2.0";
                return "1.0";
            }
        }
        /// <summary>
        /// Counts the points flagged as waypoints with a full scan on every access.
        /// </summary>
        public int WaypointCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < trackPoints.Count; i++)
                    if (trackPoints[i].isWaypoint)
                        count++;
                return count;
            }
        }
    }
}
