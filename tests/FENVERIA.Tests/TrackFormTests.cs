/*
 * Drives the Track Tool window the way a user would: each test writes a GPX file into its own
 * temporary folder, loads it with FileGPX.Decode, shows a TrackForm on it and then presses its
 * buttons, menu items and key handlers. Results are read back from the form's private fields and
 * text boxes through Reflect, and modal dialogs are filled from a timer through Reflect.Modal. The
 * constructor resets the OptionManager values the assertions depend on, because those options
 * outlive a single test. Dispose closes the form and removes the folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static FENVERIA.Tests.Reflect;

namespace FENVERIA.Tests
{
  // Track Tool jobs driven through TrackForm's own controls and handlers.
  public class TrackFormTests : IDisposable
  {
    /// <summary>
    /// The first point of every generated track is at this UTC time; track t is moved by t days, so
    /// the tracks never share a timestamp.
    /// </summary>
    static readonly DateTime T0 = new DateTime(2020, 6, 1, 10, 0, 0, DateTimeKind.Utc);
    /// <summary>
    /// A fresh Guid gives each test instance its own folder, since xUnit builds a new instance for
    /// every test.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "fenveria-tf-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Set by Open or directly by a test; Dispose checks it for null because a test may fail before
    /// a form exists.
    /// </summary>
    TrackForm form;

    public TrackFormTests()
    {
      Directory.CreateDirectory(dir);
      // Grid values are compared against DegMinSec strings until a test changes the format.
      OptionManager.SetVal("Main", "posFormat", CoordFormat.DegMinSec);
      // An empty column list and auto-hide switched on give the default columns, which Col then
      // finds by their Tag.
      OptionManager.SetVal("TrackForm", "TrackListColumns", "");
      OptionManager.SetVal("TrackForm", "TrackListColumnsAutoHide", true);
    }

    public void Dispose()
    {
      if (form != null) form.Dispose();
      Directory.Delete(dir, true);
    }

    // A GPX file of straight-line tracks (point 4 lies 75 m off the line), 10 s apart, altitude
    // 100 + 10*i; the point at 10:00:20 (index 2) is a waypoint.
    string WriteGpx(int n, int tracks)
    {
      StringBuilder sb = new StringBuilder("<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\">");
      for (int t = 0; t < tracks; t++)
      {
        sb.Append("<trk><trkseg>");
        // With n = 8 the altitudes run from 100 to 170 m and the times from 0 to 70 s, and most
        // statistics tests use these numbers.
        for (int i = 0; i < n; i++)
          sb.AppendFormat(CultureInfo.InvariantCulture, "<trkpt lat=\"{0}\" lon=\"{1}\"><ele>{2}</ele><time>{3:yyyy-MM-ddTHH:mm:ssZ}</time></trkpt>",
            47 + 0.0005 * i, i == 4 ? 8.001 : 8.0, 100 + 10 * i, T0.AddDays(t).AddSeconds(10 * i));
        sb.Append("</trkseg></trk>");
      }
      // Only point 2 of track 0 matches this time, so every other track has no waypoint.
      sb.Append("<wpt lat=\"47.001\" lon=\"8\"><time>2020-06-01T10:00:20Z</time></wpt></gpx>");
      string file = Path.Combine(dir, "track.gpx");
      File.WriteAllText(file, sb.ToString());
      return file;
    }

    // Loads the file as the open path does (FileGPX.Decode, file name kept) and shows the tool.
    TrackForm Open(int n = 8, int tracks = 1)
    {
      string file = WriteGpx(n, tracks);
      TrackSet ts = FileGPX.Decode(file, out _, out _);
      // Keeping the file name lets btnSaveTrack write back to track.gpx.
      ts.Filename = file;
      form = new TrackForm(new WSG100Device(), ts);
      // The form is shown so that its visibility can be checked, as the close test does.
      form.Show();
      return form;
    }

    /// <summary>
    /// Each accessor reads the private field again, so it sees a new current track after cbTrackNo
    /// changes.
    /// </summary>
    Track Cur { get { return Get<Track>(form, "curTrack"); } }
    DataGridView Grid { get { return Get<DataGridView>(form, "dgvTrack"); } }
    string Text(string box) { return Get<TextBox>(form, box).Text; }
    /// <summary>
    /// Returns row indices sorted ascending, whatever order the grid reports them in.
    /// </summary>
    int[] Selected() { return Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray(); }

    /// <summary>
    /// Clearing first means the given rows become the whole selection, and the form's statistics
    /// and plot then follow it.
    /// </summary>
    void Select(params int[] rows)
    {
      Grid.ClearSelection();
      foreach (int r in rows) Grid.Rows[r].Selected = true;
    }

    /// <summary>
    /// Returns the column's Index, not its DisplayIndex, which is the index the grid indexer and
    /// the header event args take.
    /// </summary>
    int Col(TrackColType type)
    {
      return Grid.Columns.Cast<DataGridViewColumn>().First(c => (TrackColType)c.Tag == type).Index;
    }

    /// <summary>
    /// PerformClick goes through the control itself instead of calling the handler directly, so its
    /// Enabled state and its wiring are both exercised.
    /// </summary>
    void Click(object ctl, string name)
    {
      object c = Get<object>(ctl, name);
      if (c is Button) ((Button)c).PerformClick(); else ((ToolStripItem)c).PerformClick();
    }

    // File › Open track file…, the file typed into the dialog with the filter at filterIdx
    void OpenFile(string file, int filterIdx)
    {
      OptionManager.SetVal("TrackForm", "OpenTrackFileFilterIdx", filterIdx);
      OptionManager.AddVal("TrackForm", "OpenFileDir", dir, 10);
      Modal(() => Call(form, "BtnOpenFile_Click", null, EventArgs.Empty), dlg =>
      {
        // The dialog's first empty combo box is used as the file name field.
        dlg.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = file;
        dlg.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
      });
    }

    [Fact]
    public void SaveInPlaceWritesTheEditedTrackToItsFile()
    {
      Open(8, 2);
      Assert.False(Get<ToolStripMenuItem>(form, "btnSaveTrack").Enabled);
      Select(3);
      // Deleting point 3 of track 0 is the edit that enables btnSaveTrack.
      Click(form, "btnDeleteSelectedPoints");
      Assert.True(Get<ToolStripMenuItem>(form, "btnSaveTrack").Enabled);
      // a waypoint time with milliseconds, as a timestamp correction gives
      Cur[2].dateTime = Cur[2].dateTime.AddMilliseconds(250);
      Click(form, "btnSaveTrack");
      Assert.False(Get<bool>(form, "fileSaveNeeded"));
      TrackSet back = FileGPX.Decode(Path.Combine(dir, "track.gpx"), out _, out _);
      // Only track 0 was edited: 8 − 1 = 7 points, while track 1 keeps its 8.
      Assert.Equal(new[] { 7, 8 }, new[] { back[0].Count, back[1].Count });
      // Point 3 at 30 s was deleted, so index 3 now holds the point from 40 s.
      Assert.Equal(T0.AddSeconds(40), back[0][3].dateTime);
      Assert.True(back[0][2].isWaypoint);
    }

    // A TRL file, and an NMEA file through gpsbabel: Save leaves them as they are
    [Fact]
    public void SaveLeavesAFileOfAnotherFormatUntouched()
    {
      // Built without a track set; both files are then loaded through the open dialog.
      form = new TrackForm(new WSG100Device());
      form.Show();
      string trl = Path.Combine(dir, "t.trl");
      using (BinaryWriter w = new BinaryWriter(File.Create(trl)))
        for (int i = 0; i < 3; i++) { w.Write(1590000000 + 10 * i); w.Write(47f + 0.001f * i); w.Write(8f); w.Write(0); }
      // Kept to show that the failed save leaves the file byte for byte unchanged.
      byte[] trlBytes = File.ReadAllBytes(trl);
      OpenFile(trl, 4);
      Select(1);
      Click(form, "btnDeleteSelectedPoints");
      string box = null;
      // The save shows a message box, which is answered OK after its title is recorded.
      Modal(() => Click(form, "btnSaveTrack"), dlg => { box = dlg.Text; dlg.DialogResult = DialogResult.OK; });
      Assert.Equal("File save error!", box);
      Assert.Equal(trlBytes, File.ReadAllBytes(trl));

      OptionManager.SetVal("TrackForm", "GpsBabelPath", "/usr/bin/gpsbabel");
      OptionManager.SetVal("Main", "DirTEMP", dir);
      string nmea = Path.Combine(dir, "t.nmea");
      File.WriteAllText(nmea, NMEA.CreatePacket("GPRMC,100000.00,A,4700.00000,N,00800.00000,E,0.5,0.0,010620,,,A") + "\r\n"
        + NMEA.CreatePacket("GPRMC,100010.00,A,4700.10000,N,00800.00000,E,0.5,0.0,010620,,,A") + "\r\n");
      // The filter index is 7 plus the position of the NMEA entry among the gpsbabel definitions
      // that don't start with '|'; for example, if NMEA is the third such entry, the index is 7 +
      // 2 = 9.
      OpenFile(nmea, 7 + OptionManager.GetVal("TrackForm", "GPSbabelDefinitions", new List<string>()).Where(d => d[0] != '|').ToList().FindIndex(d => d.StartsWith("NMEA")));
      // NMEA gives ddmm.mmmmm, so 4700.10000 N is 47° + 0.1/60 ≈ 47.0016667°.
      Assert.Equal(47.0016667, Cur[1].pos.LatDeg(), 6);
      Select(1);
      Click(form, "btnDeleteSelectedPoints");
      // Even after an edit, saving stays disabled for a file loaded through gpsbabel.
      Assert.False(Get<ToolStripMenuItem>(form, "btnSaveTrack").Enabled);
    }

    [Fact]
    public void SplitAtSelectedPointAndDeleteCurrentTrack()
    {
      Open(8, 2);
      TrackSet ts = Get<TrackSet>(form, "ts");
      ComboBox trackNo = Get<ComboBox>(form, "cbTrackNo");
      Select(5);
      Call(form, "BtnSplitTrack_Click", null, EventArgs.Empty);
      // Splitting at row 5 leaves 5 points in track 0, inserts the other 3 as track 1 and moves
      // the old second track to index 2.
      Assert.Equal(new[] { 5, 3, 8 }, new[] { ts[0].Count, ts[1].Count, ts[2].Count });
      Assert.Equal(3, trackNo.Items.Count);
      Assert.Equal("3", Text("tbNumTracks"));
      // The split-off part is shorter than the selected row
      Select(4);
      // Switching to the 3-point track while row 4 is selected must not fail.
      trackNo.SelectedIndex = 1;
      Assert.Equal(3, Grid.RowCount);
      trackNo.SelectedIndex = 2;
      Assert.Same(ts[2], Cur);
      Click(form, "mbDeleteCurrentTrack");
      Assert.Equal(2, ts.Count);
      Assert.Same(ts[1], Cur);
      // After the deletion the track numbers in the combo run from 1 again.
      Assert.Equal(new object[] { 1, 2 }, trackNo.Items.Cast<object>().ToArray());
      Assert.Equal(1, trackNo.SelectedIndex);
    }

    [Fact]
    public void SelectWaypointsColumnMinMaxAndDeselect()
    {
      Open();
      Click(form, "btnSelectWaypoints");
      Assert.Equal(new[] { 2 }, Selected());
      Assert.Equal("1", Text("tbSelectedPoints"));
      int alt = Col(TrackColType.Altitude);
      // Row −1 is the header; a right click there selects the row with the highest altitude, row 7
      // at 170 m.
      Call(form, "dgvTrack_ColumnHeaderMouseClick", Grid, new DataGridViewCellMouseEventArgs(alt, -1, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
      Assert.Equal(new[] { 7 }, Selected());
      // A left click selects the lowest altitude, row 0 at 100 m.
      Call(form, "dgvTrack_ColumnHeaderMouseClick", Grid, new DataGridViewCellMouseEventArgs(alt, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
      Assert.Equal(new[] { 0 }, Selected());
      Click(form, "btnDeselectAll");
      Assert.Empty(Selected());
    }

    [Fact]
    public void InterpolateDeleteAndFlagWaypoint()
    {
      Open();
      Select(1);
      Click(form, "btnAddItpAfter");
      Assert.Equal(9, Cur.Count);
      // The point inserted after row 1 lies halfway between 10 s and 20 s and halfway between 110
      // m and 120 m.
      Assert.Equal(T0.AddSeconds(15), Cur[2].dateTime);
      Assert.Equal(115, Cur[2].altitude, 6);
      Assert.True(Cur[2].modified);
      Select(2, 3);
      Call(form, "dgvTrack_KeyDown", Grid, new KeyEventArgs(Keys.Delete));
      Assert.Equal(7, Cur.Count);
      // Rows 2 and 3 were the inserted point and the old waypoint at 20 s, so index 2 is now the
      // point from 30 s.
      Assert.Equal(T0.AddSeconds(30), Cur[2].dateTime);
      // Tick the WP? box of row 5 as a click does; the edit is committed when it ends.
      int wp = Col(TrackColType.Waypoint);
      Grid.CurrentCell = Grid[wp, 5];
      Call(Grid.CurrentCell, "OnContentClick", new DataGridViewCellEventArgs(wp, 5));
      Grid.EndEdit();
      Assert.True(Cur[5].isWaypoint);
      // The deleted point was the only waypoint, so the one counted now is row 5.
      Assert.Equal("1", Text("tbPushPoints"));
      Assert.True(Get<bool>(form, "fileSaveNeeded"));
      // every point deleted leaves an empty track
      Grid.SelectAll();
      Call(form, "dgvTrack_KeyDown", Grid, new KeyEventArgs(Keys.Delete));
      Assert.Equal(0, Cur.Count);
    }

    [Fact]
    public void FilterSelectsOutOfRangePointsAndDouglasPeuckerRedundantOnes()
    {
      Open();
      Click(form, "btnFilter");
      FilterForm filter = Get<FilterForm>(form, "filterForm");
      Assert.True(filter.Visible);
      Get<CheckBox>(filter, "cbAltMax").Checked = true;
      Get<NumericUpDown>(filter, "nudAltMax").Value = 150;
      Click(filter, "btnApplyFilter");
      // Rows 5 to 7 have altitudes of 150, 160 and 170 m.
      Assert.Equal(new[] { 5, 6, 7 }, Selected());
      Get<NumericUpDown>(filter, "nudDouglasPeucker").Value = 5;
      Click(filter, "btnDouglasPeucker");
      // Ends, the waypoint (2), the point off the line (4) and its neighbours stay.
      Assert.Equal(new[] { 1, 6 }, Selected());
    }

    [Fact]
    public void ChangeAltitudeFromTheGridMenuShiftsTheWholeTrack()
    {
      Open();
      Select(3);
      int alt = Col(TrackColType.Altitude);
      // A right click on the altitude cell of row 3 opens the cmsRightButton context menu for that
      // point.
      Call(form, "dgvTrack_CellMouseClick", Grid, new DataGridViewCellMouseEventArgs(alt, 3, 2, 2, new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0)));
      ContextMenuStrip menu = Get<ContextMenuStrip>(form, "cmsRightButton");
      string current = null;
      Modal(() => menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Change altitude...").PerformClick(), dlg =>
      {
        current = Get<TextBox>(dlg, "tbCurrentAltitude").Text;
        Get<NumericUpDown>(dlg, "nudAltitude").Value = 200;
        Click(dlg, "btnChange");
      });
      // Closes the context menu that the right click left open.
      menu.Close();
      // The dialog shows row 3's altitude, 100 + 10·3 = 130 m.
      Assert.Equal(130.0.ToString("f2"), current);
      // Moving row 3 from 130 to 200 m shifts every point by +70 m, so 100…170 becomes 170…240.
      Assert.Equal(new double[] { 170, 180, 190, 200, 210, 220, 230, 240 }, Cur.TrackPoints.Select(tp => tp.altitude).ToArray());
      Assert.Equal(170.0.ToString("#,0.00") + " m", Text("tbAltMin"));
    }

    [Fact]
    public void CommentIsStoredCountedAndLimited()
    {
      Open();
      Get<TextBox>(form, "tbComment").Text = "Hello";
      Assert.Equal("Hello", Cur.Comment);
      // Typing "Hello" leaves 290 characters, so the limit here is 295.
      Assert.Equal("290", Text("tbCommentRemaining"));
      Assert.True(Get<bool>(form, "fileSaveNeeded"));
      Get<TextBox>(form, "tbComment").Text = new string('x', 150);
      KeyPressEventArgs more = new KeyPressEventArgs('y');
      Call(form, "tbComment_KeyPress", null, more);
      Assert.True(more.Handled);
      // KeyDown is raised before KeyPress, in the order a real key press produces them, and a
      // backspace is let through at the limit.
      Call(form, "tbComment_KeyDown", null, new KeyEventArgs(Keys.Back));
      KeyPressEventArgs back = new KeyPressEventArgs('\b');
      Call(form, "tbComment_KeyPress", null, back);
      Assert.False(back.Handled);
    }

    [Fact]
    public void StatisticsForTrackAndForAContiguousSelection()
    {
      Open();
      Assert.Equal("8", Text("tbPoints"));
      Assert.Equal("1", Text("tbPushPoints"));
      Assert.Equal(100.0.ToString("#,0.00") + " m", Text("tbAltMin"));
      Assert.Equal(170.0.ToString("#,0.00") + " m", Text("tbAltMax"));
      Assert.Equal(70.0.ToString("#,0.00") + " m", Text("tbAltUp"));
      // Eight points 10 s apart give 7 × 10 s of moving time.
      Assert.Equal("00:01:10.000", Text("tbMovingTime"));
      Select(2, 3, 4);
      Assert.Equal("2", Text("tbStartPoint"));
      Assert.Equal("4", Text("tbEndPoint"));
      // Rows 2 to 4 span two 10 s steps and altitudes 120 to 140 m.
      Assert.Equal("00:00:20.000", Text("tbMovingTime"));
      Assert.Equal(120.0.ToString("#,0.00") + " m", Text("tbAltMin"));
      Assert.Equal(140.0.ToString("#,0.00") + " m", Text("tbAltMax"));
      // For rows 1 and 5, which are not contiguous, the start and end fields show the whole track,
      // 0 to 7.
      Select(1, 5);
      Assert.Equal("0", Text("tbStartPoint"));
      Assert.Equal("7", Text("tbEndPoint"));
    }

    [Fact]
    public void GraphOptionsAddASeriesAndTheMarkerFollowsTheSelection()
    {
      Open();
      ZedGraph.ZedGraphControl zg = Get<ZedGraph.ZedGraphControl>(form, "zg1");
      Assert.Contains(zg.GraphPane.CurveList, c => c.Label.Text == "Altitude (m)");
      // Raising the menu's Opening event fills its items, so the Options entry exists before it is
      // clicked.
      Call(zg.ContextMenuStrip, "OnOpening", new System.ComponentModel.CancelEventArgs());
      Modal(() => zg.ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Name == "Options").PerformClick(), dlg =>
      {
        Get<ComboBox>(dlg, "cbInfoItem").SelectedItem = "Velocity (m/s2)";
        Get<RadioButton>(dlg, "rbAxisRight").Checked = true;
        Get<NumericUpDown>(dlg, "nudPaneID").Value = 10;
        Click(dlg, "btnAdd");
        Click(dlg, "btnOK");
      });
      ZedGraph.CurveItem vel = zg.GraphPane.CurveList.First(c => c.Label.Text == "Velocity (m/s2)");
      Assert.True(vel.IsY2Axis);
      Assert.Contains(Cur.TrackPoints, tp => tp.velocity != 0);
      for (int i = 0; i < Cur.Count; i++)
        Assert.Equal(Cur[i].velocity, vel.Points[i].Y);
      Select(3);
      // The marker curve is the one tagged with a ZgAdapter, and it sits at the selected point's
      // altitude, 130 m for row 3.
      ZedGraph.CurveItem mark = zg.GraphPane.CurveList.First(c => c.Tag is TrackForm.ZgAdapter);
      Assert.True(mark.IsVisible);
      Assert.Equal(130, mark.Points[0].Y);
    }

    [Fact]
    public void PlotKeysMoveTheGridSelectionAndDeletePoints()
    {
      Open();
      TrDisplay plot = Get<TrDisplay>(form, "trDisplay");
      // A click on the lowest point selects it
      plot.Refresh();
      System.Drawing.PointF low = (System.Drawing.PointF)Call(Get(plot, "coord"), "PositionToPointValue", Cur[0].pos);
      Select(3);
      Call(plot, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(low.X), (int)Math.Round(low.Y), 0));
      Assert.Equal(new[] { 0 }, Selected());
      Select(1);
      // Selecting a grid row updates the plot's selPoints to the same point.
      Assert.Equal(new[] { Cur[1] }, Get<List<TrackPoint>>(plot, "selPoints"));
      Call(plot, "OnKeyDown", new KeyEventArgs(Keys.Right));
      Assert.Equal(new[] { 2 }, Selected());
      Call(plot, "OnKeyDown", new KeyEventArgs(Keys.Delete));
      Assert.Equal(7, Cur.Count);
      // The Right key moved the selection to row 2, so Delete removes the point from 20 s and
      // index 2 then holds the one from 30 s.
      Assert.Equal(T0.AddSeconds(30), Cur[2].dateTime);
      Assert.True(Get<bool>(form, "fileSaveNeeded"));
      // The origin the plot starts with restores to its own size, at zoom 100
      CoordSystem coord = new CoordSystem();
      // Maps a 100 × 100 pixel area onto a 1 × 1 degree area at 8° E, 47° N.
      coord.SetOriginUL(new System.Drawing.RectangleF(0, 0, 100, 100), new System.Drawing.RectangleF(8, 47, 1, 1), true);
      coord.Restore();
      Assert.Equal(1f, coord.ValueRect.Width);
    }

    [Fact]
    public void PositionFormatComboChangesGridPlotAndOption()
    {
      Open();
      ToolStripComboBox combo = Get<ToolStripComboBox>(form, "cbPosFormat");
      TrDisplay plot = Get<TrDisplay>(form, "trDisplay");
      int lat = Col(TrackColType.Latitude), lng = Col(TrackColType.Longitude);
      Assert.Equal(Cur[0].pos.LatString(CoordFormat.DegMinSec), Grid[lat, 0].Value);
      // Index 2 is Deg: the choice is stored in the Main posFormat option and both grid columns
      // are redrawn.
      combo.SelectedIndex = 2;
      Assert.Equal(CoordFormat.Deg, OptionManager.GetValEnum("Main", "posFormat", typeof(CoordFormat), CoordFormat.Raw));
      Assert.Equal(Cur[0].pos.LatString(CoordFormat.Deg), Grid[lat, 0].Value);
      Assert.Equal(Cur[0].pos.LngString(CoordFormat.Deg), Grid[lng, 0].Value);
      combo.SelectedIndex = 1;
      Assert.Equal(CoordFormat.DegMin, Get<CoordFormat>(plot, "posFormat"));
      combo.SelectedIndex = 3;
      // With UTM the whole position goes into the latitude column and the longitude column is left
      // empty, while the plot keeps Deg.
      Assert.Equal(new UTM(Cur[0].pos).ToString(UTM.UtmFormat.UTM_Spacy), Grid[lat, 0].Value);
      Assert.Equal("", Grid[lng, 0].Value);
      Assert.Equal(CoordFormat.Deg, Get<CoordFormat>(plot, "posFormat"));
    }

    [Fact]
    public void CloseAsksToSaveUnsavedData()
    {
      Open();
      Get<TextBox>(form, "tbComment").Text = "unsaved";
      string title = null;
      // Cancel in the save warning keeps the form open.
      Modal(() => Click(form, "closeToolStripMenuItem"), dlg => { title = dlg.Text; dlg.DialogResult = DialogResult.Cancel; });
      Assert.Equal("Warning: data need to be saved", title);
      Assert.True(form.Visible);
      // No closes the form without saving.
      Modal(() => Click(form, "closeToolStripMenuItem"), dlg => dlg.DialogResult = DialogResult.No);
      Assert.False(form.Visible);
    }
  }
}
