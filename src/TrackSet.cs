/*
 * Holds an ordered collection of tracks together with file format, file name, export time and
 * device info. It offers indexing, enumeration, sorting by start time and bounding latitude and
 * longitude over all tracks. AutoSplit cuts tracks at points whose relTimeSpan exceeds a given
 * gap, adds each cut-off part to the collection and re-sorts. DefaultFileBaseName names a file
 * from the first and last track in the current order.
 */
using System;
using System.Collections.Generic;

namespace FENVERIA
{
  public class TrackSet
  {
    TrackFormat format;
    List<Track> tracks;
    DateTime exportTime;
    DeviceInfo devInfo;
    string filename;

    public TrackSet()
    {
      format = TrackFormat.Unset;
      tracks = new List<Track>();
      exportTime = DateTime.MinValue;
      devInfo = new DeviceInfo();
      filename = "";
    }

    public Track this[int trIdx]
    {
      get { return tracks[trIdx];  }
      set { tracks[trIdx] = value; }
    }

    public IEnumerator<Track> GetEnumerator()
    {
      return tracks.GetEnumerator();
    }

    public TrackFormat Format { get { return format; } set { format = value; } }
    public string Filename { get { return filename; } set { filename = value; } }

    /// <summary>
    /// With no tracks, this gives the current time plus "-#0". Otherwise it uses the first point of
    /// tracks[0] and the last point of the final track, each shifted by its TimeZoneOffset, plus
    /// the count, as in yyyyMMdd_HHmmss-yyyyMMdd_HHmmss-#3; both of those tracks need at least one
    /// point.
    /// </summary>
    public string DefaultFileBaseName()
    {
      if (tracks.Count <= 0)
      {
        DateTime t = DateTime.Now;
        return t.ToString("yyyyMMdd_HHmmss") + "-#0";
      }
      Track trFirst = tracks[0];
      DateTime tStart = trFirst.TrackPoints[0].dateTime.Add(trFirst.TimeZoneOffset);
      Track trLast = tracks[tracks.Count - 1];
      DateTime tEnd = trLast.TrackPoints[trLast.TrackPoints.Count - 1].dateTime.Add(trLast.TimeZoneOffset);

      return tStart.ToString("yyyyMMdd_HHmmss") + "-" + tEnd.ToString("yyyyMMdd_HHmmss") + "-#" + tracks.Count.ToString();      
    }

    public Int32 Count { get { return tracks.Count; } }

    public void AddTrack(Track track)
    {
      tracks.Add(track);
    }

    public void RemoveAt(int trIdx)
    {
      // Out-of-range indices are ignored instead of throwing.
      if ((trIdx < 0) || (trIdx >= tracks.Count))
        return;
      tracks.RemoveAt(trIdx);
    }

    public void Remove(Track tr)
    {
      if (null == tr)
        return;
      tracks.Remove(tr);
    }

    public void Sort()
    {
      tracks.Sort(delegate(Track a, Track b)
        {
          return a.StartTime.CompareTo(b.StartTime);
        });
    }

    /// <summary>
    /// Splits off the second part of the track
    /// </summary>
    /// <param name="track">Track to split</param>
    /// <param name="tSpan">Max. interval</param>
    /// <returns>The second part of the split operation</returns>
    private Track SplitTrack(Track track, TimeSpan tSpan)
    {
      // Returns null when no interval exceeds tSpan or no Split call yields a part; checking
      // IntervalMax first skips the point scan.
      Track trSplitStart = null;
      if (track.IntervalMax > tSpan)
      {
        foreach (TrackPoint tp in track)
          if (tp.relTimeSpan > tSpan)
            if (null != (trSplitStart = track.Split(tp.idx)))
            {
              break;
            }
      }
      return trSplitStart;
    }

    private void AutoSplit(List<Track> startTrackSet, TimeSpan tSpan)
    {
      // Works on a copy, so new parts can join the scan set without changing the caller's list,
      // which may be tracks itself, while it is enumerated.
      List<Track> tSet = new List<Track>(startTrackSet);

      bool trackSplit = true;
      while (trackSplit)
      {
        trackSplit = false;
        // Each split restarts the scan because the list has just changed; new parts are scanned
        // too, and the loop ends only after a full pass finds nothing to split.
        foreach (Track tr in tSet)
        {
          Track trNew = SplitTrack(tr, tSpan);
          if (null != trNew)
          {
            tSet.Add(trNew);
            tracks.Add(trNew);
            trackSplit = true;
            break;
          }
        }
      }
      Sort();
    }

    public void AutoSplit(Track track, TimeSpan tSpan)
    {
      // Null, or a track not in this set, is ignored.
      if ((null == track) || (!tracks.Contains(track)))
        return;

      List<Track> tSet = new List<Track>();
      tSet.Add(track);

      AutoSplit(tSet, tSpan);
    }

    public void AutoSplit(TimeSpan tSpan)
    {
      AutoSplit(tracks, tSpan);
    }

    public DeviceInfo DeviceInfo { get { return devInfo; } set { devInfo = value; } }
    public DateTime ExportTime { get { return exportTime; } set { exportTime = value; } }

    public float LatMin
    {
      get
      {
        // With no tracks, the min getters return float.MaxValue and the max getters
        // float.MinValue.
        float latMin = float.MaxValue;
        foreach (Track track in tracks)
          latMin = Math.Min(latMin, (float)track.LatMin);
        return latMin;
      }
    }

    public float LatMax
    {
      get
      {
        float latMax = float.MinValue;
        foreach (Track track in tracks)
          latMax = Math.Max(latMax, (float)track.LatMax);
        return latMax;
      }
    }

    public float LngMin
    {
      get
      {
        float lngMin = float.MaxValue;
        foreach (Track track in tracks)
          lngMin = Math.Min(lngMin, (float)track.LngMin);
        return lngMin;
      }
    }

    public float LngMax
    {
      get
      {
        float lngMax = float.MinValue;
        foreach (Track track in tracks)
          lngMax = Math.Max(lngMax, (float)track.LngMax);
        return lngMax;
      }
    }
  }
}
