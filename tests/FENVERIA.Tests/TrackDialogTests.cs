using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static FENVERIA.Tests.Reflect;

namespace FENVERIA.Tests
{
  /// <summary>
  /// The Track Tool dialogs, run through TrackForm's own handlers: the dialog is shown by the
  /// handler and filled and accepted from a timer.
  /// </summary>
  public class TrackDialogTests
  {

    // A TrackForm showing one GPX track; each point is "HH:mm:ss" or "HH:mm:ss altitude".
    static TrackForm OpenTrack(params string[] points)
    {
      string pts = "";
      for (int i = 0; i < points.Length; i++)
      {
        string[] p = points[i].Split(' ');
        pts += String.Format("<trkpt lat=\"48.{0:D4}\" lon=\"11.{0:D4}\"><ele>{1}</ele><time>2010-05-01T{2}Z</time></trkpt>",
          i + 1, p.Length > 1 ? p[1] : "500", p[0]);
      }
      string file = Path.Combine(Path.GetTempPath(), "trackdialogtest.gpx");
      File.WriteAllText(file, "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><trk><trkseg>"
        + pts + "</trkseg></trk></gpx>");
      List<string> errors, warnings;
      TrackSet ts = FileGPX.Decode(file, out errors, out warnings);
      File.Delete(file);
      return new TrackForm(new WSG100Device(), ts);
    }

    // Runs the TrackForm handler; the dialog of type T it shows is handed to fill, which accepts it.
    static void RunDialog<T>(TrackForm tf, string handler, Action<T> fill) where T : Form
    {
      Modal(() => Click(tf, handler), dlg =>
      {
        fill((T)dlg);
        if (dlg.DialogResult == DialogResult.None)
          dlg.Close();   // not accepted: fail, do not hang
      });
    }

    static Track CurTrack(TrackForm tf)
    {
      return (Track)Get(tf, "curTrack");
    }

    [Theory]
    [InlineData(1, 2)]   // a 2 h gap splits the track
    [InlineData(4, 1)]   // no gap of 4 h: nothing to split
    public void AutoSplitSplitsAtGapsLongerThanDeltaTime(int hours, int tracks)
    {
      using (TrackForm tf = OpenTrack("10:00:00", "10:00:10", "12:00:10", "12:00:20"))
      {
        RunDialog<AutoSplitForm>(tf, "BtnAutoSplitTrack_Click", dlg =>
        {
          dlg.DeltaTime = TimeSpan.FromHours(hours);
          dlg.AllTracks = false;
          Click(dlg, "btnSplit_Click");
        });
        TrackSet ts = (TrackSet)Get(tf, "ts");
        Assert.Equal(tracks, ts.Count);
        Assert.Equal(4, Enumerable.Range(0, ts.Count).Sum(i => ts[i].Count));
        Assert.Equal(TimeSpan.FromHours(hours).ToString(), OptionManager.GetVal("TrackForm", "AutoSplitDeltaTime", ""));
      }
    }

    // A run of three equal timestamps between two others: spread over the second, or all but the
    // first removed; either marks the data unsaved
    [Theory]
    [InlineData("rbSpread", new[] { 0, 1000, 1333, 1667, 2000 }, new[] { 0, 1, 2, 3, 4 })]
    [InlineData("rbRemove", new[] { 0, 1000, 2000 }, new[] { 0, 1, 4 })]
    public void TimestampCorrectionSpreadsOrRemovesDuplicates(string choice, int[] ms, int[] altitudes)
    {
      using (TrackForm tf = OpenTrack("10:00:00 0", "10:00:01 1", "10:00:01 2", "10:00:01 3", "10:00:02 4"))
      {
        RunDialog<TsCorrectForm>(tf, "btnTimestampCorrection_Click", dlg =>
        {
          ((RadioButton)Get(dlg, choice)).Checked = true;
          Click(dlg, "btnOk_Click");
        });
        Track t = CurTrack(tf);
        Assert.Equal(ms, Enumerable.Range(0, t.Count).Select(i => (int)Math.Round((t[i].dateTime - t[0].dateTime).TotalMilliseconds)));
        Assert.Equal(altitudes, Enumerable.Range(0, t.Count).Select(i => (int)t[i].altitude));
        Assert.Equal(Enumerable.Range(0, t.Count), Enumerable.Range(0, t.Count).Select(i => t[i].idx));
        Assert.True((bool)Get(tf, "fileSaveNeeded"));
      }
    }

    // The first column and one in the middle hidden: the others keep their order
    [Fact]
    public void UncheckedColumnLeavesTheGrid()
    {
      OptionManager.SetVal("TrackForm", "TrackListColumns", "");
      List<TrackColType> kept = null;
      using (TrackForm tf = OpenTrack("10:00:00", "10:00:10"))
      {
        RunDialog<ChooseColumnsForm>(tf, "mbChooseColumns_Click", dlg =>
        {
          ((CheckBox)Get(dlg, "cbAutoHide")).Checked = false;
          CheckedListBox clb = (CheckedListBox)Get(dlg, "clbColumns");
          for (int i = 0; i < clb.Items.Count; i++)
          {
            TrackColType type = ((TrackCol)clb.Items[i]).Type;
            clb.SetItemChecked(i, type != TrackColType.Altitude && type != TrackColType.Index);
          }
          kept = clb.CheckedItems.Cast<TrackCol>().Select(c => c.Type).ToList();
          Click(dlg, "btnOk_Click");
        });
        DataGridView dgv = (DataGridView)Get(tf, "dgvTrack");
        List<TrackColType> shown = dgv.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => (TrackColType)c.Tag).ToList();
        Assert.Equal(kept, shown);
        Assert.Contains("Altitude&False", OptionManager.GetVal("TrackForm", "TrackListColumns", ""));
      }
    }

    [Fact]
    public void StatisticsOptionsReachTrackStatAndOptions()
    {
      OptionManager.AddOptions(new TrackStatOpts(TrackStatGridMode.NoGrid, false, 5, 10, 5, 0.5, 5).ToOptions());
      using (TrackForm tf = OpenTrack("10:00:00 100", "10:00:10 103", "10:00:20 106", "10:00:30 109"))
      {
        Assert.Equal(6, CurTrack(tf).GetStat().AltUp);   // steps of 3 m add up to one 6 m step
        RunDialog<TrackFormOptions>(tf, "BtnOptions_Click", dlg =>
        {
          ((NumericUpDown)Get(dlg, "nudAltThreshold")).Value = 1;
          ((NumericUpDown)Get(dlg, "nudPauseSpeed")).Value = 2.5m;
          Click(dlg, "btnOk_Click");
        });
        Assert.Equal(9, CurTrack(tf).GetStat().AltUp);
        TrackStatOpts stored = new TrackStatOpts(true);
        stored.FromOptions(OptionManager.Opts());
        Assert.Equal(1u, stored.altThreshold);
        Assert.Equal(2.5, stored.pauseSpeed);
      }
    }

    // Unsorted samples, a header line and a bracketed date; the point at 10:00:04 is interpolated
    [Fact]
    public void HeartRateFileIsMergedIntoTrackPoints()
    {
      string file = Path.Combine(Path.GetTempPath(), "trackdialogtest-hr.csv");
      File.WriteAllText(file, "2010-05-01 10:00:10;130\nDate;Heartrate\n[2010-05-01 10:00:00];120\n");
      using (TrackForm tf = OpenTrack("10:00:00", "10:00:04", "10:00:10"))
      {
        RunDialog<HeartRateFileForm>(tf, "mbAddHeartRateData_Click", dlg =>
        {
          ((TextBox)Get(dlg, "tbFile")).Text = file;
          ((RadioButton)Get(dlg, "rbInterpolate")).Checked = true;
          Click(dlg, "btnImport_Click");
        });
        Track track = CurTrack(tf);
        Assert.Equal("120,124,130", String.Join(",", Enumerable.Range(0, track.Count).Select(i => track[i].heartRate)));
        Assert.True((bool)Get(tf, "fileSaveNeeded"));
      }
      File.Delete(file);
    }
  }
}
