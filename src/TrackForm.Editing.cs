/*
 * Keeps the track grid, statistics boxes, buttons, chart, track display and map in step with
 * `curTrack`, the track chosen from the track set `ts`. Device reads, combo selection, splitting,
 * filtering and point deletion change `curTrack` or `ts`, then mostly pass through ReLoadTrack.
 * ReLoadTrack calls UpdateFields for enable states, resets the chart, display and grid, and then
 * ShowTrackInfo, which ends in ShowTrackStat. The flag `fileSaveNeeded` is set by edits and
 * checked when the form is closed. The flags `actionFromGoogle` and `actionFromTrDisplay` mark
 * where an action started.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.IO;
using System.Text;
using System.Resources;
using System.Collections.Generic;
using System.Security.Permissions;
using Microsoft.Win32;

namespace FENVERIA {
  public partial class TrackForm : Form {

    /// <summary>
    /// Recomputes every button, menu enable state and summary box from `curTrack`, `ts`, the grid
    /// selection and whether the device is open; it is called from ShowTrackStat, ReLoadTrack and
    /// the comment handlers.
    /// </summary>
    void UpdateFields() {
      // With no current track the grid is shrunk to zero rows.
      int rowCount = (curTrack != null) ? curTrack.Count : 0;
      // Mono raises SelectionChanged inside the RowCount setter for a selected row that is cut off,
      // and this method, run again from there, breaks the setter; such rows are unselected first.
      foreach (DataGridViewRow row in dgvTrack.SelectedRows) { if (row.Index >= rowCount) row.Selected = false; }
      dgvTrack.RowCount = rowCount;
      int selectedRows = dgvTrack.SelectedRows.Count;
      // With exactly one selected row this is that row; the insert-before and insert-after checks
      // use it so that each needs a neighbour, e.g. in a 5-point track row 4 allows before but not
      // after.
      int startRow = (selectedRows > 0) ? dgvTrack.SelectedRows[0].Index : 0;
      btnReadTrackFile         .Enabled = true; // mand.
      btnAddTrackFile          .Enabled = (ts != null) && (ts.Count > 0);
      btnReadFromDevice        .Enabled = evmetix.IsOpen();
      btnClearDataOnDevice     .Enabled = evmetix.IsOpen();
      btnSaveAsTrack           .Enabled = curTrack != null;
      btnFileSaveAsAllTracks   .Enabled = (ts != null) && (ts.Count > 1);
      // Saving in place needs a known format, a non-empty filename and pending changes; otherwise
      // only the save-as buttons apply.
      btnSaveTrack             .Enabled = (ts != null) && (ts.Format != TrackFormat.Unset) && (ts.Filename.Length > 0) && fileSaveNeeded;
      btnGuessTimezoneForTrack .Enabled = curTrack != null;
      mbAutoSplit.Enabled       = (ts != null) && (ts.Count > 0);
      mbShowGoogleMaps.Checked  = (googleMaps != null);
      btnFilter                .Enabled = (curTrack != null);
      mbFilter.Enabled          = btnFilter.Enabled;
      btnAddItpBefore          .Enabled = (curTrack != null) && (selectedRows == 1) && (startRow > 0);
      mbAddITPBefore.Enabled    = btnAddItpBefore.Enabled;
      btnAddItpAfter           .Enabled = (curTrack != null) && (selectedRows == 1) && (startRow < curTrack.Count-1);
      mbAddITPAfter.Enabled     = btnAddItpAfter.Enabled;
      btnDeselectAll           .Enabled = (selectedRows > 0);
      mbDeselectAll.Enabled     = btnDeselectAll.Enabled;
      btnDeleteSelectedPoints  .Enabled = (selectedRows > 0);
      mbDeleteSelected.Enabled  = btnDeleteSelectedPoints.Enabled;
      btnSelectWaypoints       .Enabled = (curTrack != null);
      mbSelectAllWaypoints.Enabled = btnSelectWaypoints.Enabled;
      mbDeleteCurrentTrack.Enabled = (curTrack != null) && (ts != null) && (ts.Count > 1);
      mbSaveAllTracksAsFiles.Enabled = (ts != null) && (ts.Count > 0);
      mbAddHeartRateData.Enabled = (curTrack != null);
      // Checked ends up reflecting the stored UseGoogleMaps option, default true, since this
      // assignment follows the earlier one from `googleMaps`.
      mbShowGoogleMaps.Checked = OptionManager.GetVal("Main", "UseGoogleMaps", true);
      // Timestamp correction is offered only when the track's minimum interval is exactly zero
      // seconds; it is then shown in red, together with the interval box, as a warning.
      btnTimestampCorrection.Enabled = (curTrack != null) && (curTrack.IntervalMin.TotalSeconds == 0.0);
      btnTimestampCorrection.ForeColor = btnTimestampCorrection.Enabled ? Color.Red : Color.Black;
      mbTimestampCorrection.Enabled  = btnTimestampCorrection.Enabled;
      mbTimestampCorrection.ForeColor = btnTimestampCorrection.ForeColor;
      tbIntervalMin.ForeColor = btnTimestampCorrection.Enabled ? Color.Red : Color.Black;
      tbSelectedPoints         .Text = dgvTrack.SelectedRows.Count.ToString();
      tbComment                .Enabled = (curTrack != null);
      tbNumTracks              .Text = (ts != null) ? ts.Count.ToString() : "0";
      tbFile                   .Text = (ts != null) ? ts.Filename : "";
      tbFormat                 .Text = (ts != null) ? ts.Format.ToString() : "";
      if (ts != null) {
        // Items are 1-based track numbers and only missing ones are appended, e.g. 2 items and 4
        // tracks add 3 and 4; items beyond ts.Count are not removed here.
        for (int i=cbTrackNo.Items.Count+1; i<=ts.Count; i++) {
          cbTrackNo.Items.Add(i);
        }
        // The entry is found by reference to `curTrack`; changing SelectedIndex raises
        // cbTrackNo_SelectedIndexChanged, whose reload calls back here with the index already
        // equal, so it does not recurse further.
        for (int i=0; i<ts.Count; i++) {
          if (ts[i] == curTrack) {
            cbTrackNo.SelectedIndex = i;
            break;
          }
        }
      } else {
        cbTrackNo.Items.Clear();
        cbTrackNo.SelectedIndex = -1;
      }
    }

    /// <summary>
    /// Scrolls to a point while keeping the first displayed column.
    /// </summary>
    void SetPositionToTP(int tpIdx) {
      SetPositionToTP(tpIdx, -1);
    }

    /// <summary>
    /// Scrolls so the point sits about mid-view: half the fully visible row count is subtracted,
    /// e.g. point 100 with 20 visible rows makes row 90 the first shown. The index is clamped to
    /// the last point and to 0, and a negative index only focuses the grid; `curTrack` must be set
    /// when the index is 0 or more.
    /// </summary>
    void SetPositionToTP(int tpIdx, int column) {
      if (tpIdx >= 0) {
        tpIdx = Math.Min(tpIdx, curTrack.Count-1);
        int col = (column >= 0) ? column : dgvTrack.FirstDisplayedScrollingColumnIndex;
        col = Math.Min(col, dgvTrack.Columns.Count-1);
        tpIdx -= (dgvTrack.DisplayedRowCount(false) / 2);
        tpIdx = Math.Max(tpIdx, 0);
        dgvTrack.FirstDisplayedScrollingRowIndex = tpIdx;
        dgvTrack.FirstDisplayedScrollingColumnIndex = col;
      }
      dgvTrack.Focus();
    }
    /// <summary>
    /// Selects one point while keeping the first displayed column.
    /// </summary>
    void SetSelectedTP(int tpIdx) {
      SetSelectedTP(tpIdx, -1);
    }
    /// <summary>
    /// Makes one point the only selection in the grid, track display, map and chart, then scrolls
    /// to it; negative indices are ignored.
    /// </summary>
    void SetSelectedTP(int tpIdx, int column) {
      if (tpIdx < 0) {
        return;
      }
      // For an empty track Min yields -1, so the second check returns before any row is touched.
      tpIdx = Math.Min(tpIdx, curTrack.Count-1);
      if (tpIdx < 0) {
        return;
      }
      dgvTrack.ClearSelection();
      trDisplay.SetSelectedPoint(tpIdx);
      // The map is not told about a selection that it started itself, which prevents a selection
      // echo.
      if ((googleMaps != null) && (googleMaps.Document != null) && !actionFromGoogle) {
        googleMaps.Document.InvokeScript("GMAPI_SelectMark", new String[] {tpIdx.ToString()});
      }
      dgvTrack.Rows[tpIdx].Selected = true;
      List<int> selRows = new List<int>();
      selRows.Add(tpIdx);
      ZgShowPoints(curTrack[tpIdx]);
      SetPositionToTP(tpIdx, column);
    }

    /// <summary>
    /// Removes points from the current track and rebuilds every view. The list is sorted in place,
    /// so the caller's list is reordered, and it is sorted descending, so its last element has the
    /// lowest idx. For example, deleting idx 7, 3 and 5 sorts them to 7, 5, 3, and point 3 is then
    /// selected; SetSelectedTP clamps this if it now lies past the end.
    /// </summary>
    void DeletePoints(List<TrackPoint> tpList) {
      tpList.Sort(delegate(TrackPoint tp1, TrackPoint tp2) {
        return tp2.idx.CompareTo(tp1.idx); // sorting descending
      });
      int curIdx = (tpList.Count > 0) ? tpList[tpList.Count-1].idx : -1;
      DgvBeginUpdate();
      curTrack.DelPoints(tpList);
      fileSaveNeeded = true;
      // Rows are dropped and recreated at the new count inside the update bracket, so the grid
      // reads the shortened track afresh.
      dgvTrack.Rows.Clear();
      dgvTrack.RowCount = curTrack.Count;
      DgvEndUpdate();
      dgvTrack.Invalidate();
      ZgSetTrack(curTrack);
      trDisplay.SetTrack(curTrack);
      ShowTrackInfo(curTrack);
      if ((googleMaps != null) && (googleMaps.Document != null) && !actionFromGoogle) {
        StringBuilder tpIdxList = new StringBuilder();
        foreach (TrackPoint tp in tpList) {
          // Builds a semicolon list for the map script, e.g. "7;5;3", in the descending order set
          // above.
          tpIdxList.AppendFormat("{0}{1}", tpIdxList.Length==0 ? "" : ";", tp.idx);
        }
        googleMaps.Document.InvokeScript("GMAPI_DeleteMarks", new String[] {tpIdxList.ToString()});
      }
      // An empty deletion list leaves curIdx at -1, which SetSelectedTP ignores.
      SetSelectedTP(curIdx);
    }

    /// <summary>
    /// Deletes the points chosen in the track display; the flag is raised only for the duration of
    /// DeletePoints, so code running inside it can tell where the deletion started.
    /// </summary>
    private void trDisplay_TrackChanged(
        object source, TrDisplay.TrDisplayEventArgs args) 
    {
      if (curTrack == null) {
        return;
      }
      actionFromTrDisplay = true;
      DeletePoints(args.SelectedPoints);
      actionFromTrDisplay = false;
    }
    
    /// <summary>
    /// Shows statistics for the selection only when it has two or more rows forming one contiguous
    /// block; otherwise it shows them for the whole track. For example, rows 4, 5 and 6 give 6-4+1
    /// = 3, which equals the count, so GetStat(4,6) is used; rows 4 and 6 give 3 against 2, so the
    /// whole track is used.
    /// </summary>
    void ShowTrackStat(Track curTrack) {
      if (curTrack == null) {
        return;
      }
      if (dgvTrack.SelectedRows.Count >= 2) {
        // Starting the minimum at Rows.Count and the maximum at 0 lets any selected index replace
        // both.
        int firstSelectedRow = dgvTrack.Rows.Count;
        int lastSelectedRow = 0;
        foreach (DataGridViewRow row in dgvTrack.SelectedRows) {
          firstSelectedRow = Math.Min(firstSelectedRow, row.Index);
          lastSelectedRow = Math.Max(lastSelectedRow, row.Index);
        }
        if (lastSelectedRow - firstSelectedRow + 1 == dgvTrack.SelectedRows.Count) {
          ShowTrackStat(curTrack.GetStat(firstSelectedRow, lastSelectedRow)); 
        } else {
          ShowTrackStat(curTrack.GetStat()); 
        }
      } else {
        ShowTrackStat(curTrack.GetStat()); 
      }
    }
    
    /// <summary>
    /// Refreshes UpdateFields first, then writes every statistic box; the options line reads for
    /// instance "DistGrid=... Thres=... AllTP=True".
    /// </summary>
    void ShowTrackStat(TrackStat stat) {
      UpdateFields();
      string stroptions = "";
      if (stat.TrackStatOpts.gridMode == TrackStatGridMode.DistGrid) {
        stroptions += String.Format("DistGrid={0}", stat.TrackStatOpts.distGrid);
      } else if (stat.TrackStatOpts.gridMode == TrackStatGridMode.TimeGrid) {
        stroptions += String.Format("TimeGrid={0}", stat.TrackStatOpts.timeGrid);
      } else {
        stroptions += "NoGrid";
      }
      stroptions += String.Format(" Thres={0}", stat.TrackStatOpts.altThreshold);
      stroptions += String.Format(" AllTP={0}", stat.TrackStatOpts.useEachPoint.ToString());
      tbAltCalcMethod          .Text = stroptions;
      
      tbStartPoint             .Text = stat.StartPoint.ToString();
      tbEndPoint               .Text = stat.EndPoint.ToString();
      // Below 1000 the distance is shown in metres without decimals; from 1000 on it is divided
      // into kilometres with three decimals, using culture-dependent separators.
      if (stat.Distance < 1000) {
        tbDistance               .Text = stat.Distance.ToString("#,0") + " m";
      } else {
        tbDistance               .Text = (stat.Distance / 1000).ToString("#,0.000") + " km";
      }
      
      tbAltUp                  .Text = stat.AltUp.ToString("#,0.00") + " m";
      tbAltDown                .Text = stat.AltDown.ToString("#,0.00") + " m";
      tbMovingTime             .Text = TimeSpanStr(stat.MovingTime);
      tbRestingTime            .Text = TimeSpanStr(stat.RestingTime);
      
      tbVertDistMin            .Text = stat.VertDistMin.ToString("#,0.00") + " m";
      tbVertDistMax            .Text = stat.VertDistMax.ToString("#,0.00") + " m";

      // Double.MinValue marks missing altitude, temperature and pressure, which are shown as
      // "n/a"; heart rate, DOP and satellite counts below use negative values instead.
      tbAltMin                 .Text = (stat.AltMin == Double.MinValue) ? "n/a" : stat.AltMin.ToString("#,0.00") + " m";
      tbAltMax                 .Text = (stat.AltMax == Double.MinValue) ? "n/a" : stat.AltMax.ToString("#,0.00") + " m";
      tbSpeedMin               .Text = stat.SpeedMin.ToString("#,0.00") + " km/h";
      tbSpeedMax               .Text = stat.SpeedMax.ToString("#,0.00") + " km/h";
      tbVertSpeedMin           .Text = stat.VertSpeedMin.ToString("#,0.00") + " km/h";
      tbVertSpeedMax           .Text = stat.VertSpeedMax.ToString("#,0.00") + " km/h";
      tbSpeedBrutto            .Text = stat.SpeedBrutto.ToString("#,0.00") + " km/h";
      tbSpeedNetto             .Text = stat.SpeedNetto.ToString("#,0.00") + " km/h";
      tbTempMin                .Text = (stat.TempMin == Double.MinValue) ? "n/a" : stat.TempMin.ToString("0") + " °C";
      tbTempMax                .Text = (stat.TempMax == Double.MinValue) ? "n/a" : stat.TempMax.ToString("0") + " °C";
      tbPressureMin            .Text = (stat.PressureMin == Double.MinValue) ? "n/a" : stat.PressureMin.ToString("0") + " hPa";
      tbPressureMax            .Text = (stat.PressureMax == Double.MinValue) ? "n/a" : stat.PressureMax.ToString("0") + " hPa";

      tbVelocityMin            .Text = stat.VelocityMin.ToString("0.00") + " m/s2";
      tbVelocityMax            .Text = stat.VelocityMax.ToString("0.00") + " m/s2";
      tbVertVelocityMin        .Text = stat.VertVelocityMin.ToString("0.00") + " m/s2";
      tbVertVelocityMax        .Text = stat.VertVelocityMax.ToString("0.00") + " m/s2";
      
      tbIntervalMin            .Text = stat.IntervalMin.TotalSeconds.ToString("#,0.000") + " s";
      tbIntervalMax            .Text = stat.IntervalMax.TotalSeconds.ToString("#,0.000") + " s";

      tbPauseCount             .Text = stat.PauseCount.ToString();
      
      tbHeartRateMin           .Text = (stat.HeartRateMin < 0) ? "n/a" : stat.HeartRateMin.ToString();
      tbHeartRateMax           .Text = (stat.HeartRateMax < 0) ? "n/a" : stat.HeartRateMax.ToString();
      
      tbPdopMin                .Text = (stat.PdopMin < 0.0) ? "n/a" : stat.PdopMin.ToString("0.00");
      tbPdopMax                .Text = (stat.PdopMax < 0.0) ? "n/a" : stat.PdopMax.ToString("0.00");
      tbHdopMin                .Text = (stat.HdopMin < 0.0) ? "n/a" : stat.HdopMin.ToString("0.00");
      tbHdopMax                .Text = (stat.HdopMax < 0.0) ? "n/a" : stat.HdopMax.ToString("0.00");
      tbVdopMin                .Text = (stat.VdopMin < 0.0) ? "n/a" : stat.VdopMin.ToString("0.00");
      tbVdopMax                .Text = (stat.VdopMax < 0.0) ? "n/a" : stat.VdopMax.ToString("0.00");
      tbSivMin                 .Text = (stat.SivMin < 0) ? "n/a" : stat.SivMin.ToString();
      tbSivMax                 .Text = (stat.SivMax < 0) ? "n/a" : stat.SivMax.ToString();
    }

    /// <summary>
    /// The day part appears only for whole days above zero: 1 day 2 h 3 min 4.005 s gives
    /// "1.02:03:04.005", while 2 h 3 min 4.005 s gives "02:03:04.005".
    /// </summary>
    string TimeSpanStr(TimeSpan ts) {
      if (ts.Days > 0) {
        return String.Format("{0}.{1:00}:{2:00}:{3:00}.{4:000}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
      }
      return String.Format("{0:00}:{1:00}:{2:00}.{3:000}", ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
    }

    /// <summary>
    /// The sign is taken from the hours and both parts are shown unsigned, e.g. +5:30 gives
    /// "+05:30" and -3:00 gives "-03:00".
    /// </summary>
    string TzOffsetStr(TimeSpan ts) {
      return String.Format("{0}{1:00}:{2:00}", ts.Hours<0 ? "-" : "+", Math.Abs(ts.Hours), Math.Abs(ts.Minutes));
    }

    /// <summary>
    /// Fills the track-level boxes and then the statistics; the track must not be null.
    /// DateTime.MinValue means no time, and the time zone box is left untouched on Linux.
    /// </summary>
    void ShowTrackInfo(Track curTrack) {
      tbPoints                 .Text = curTrack.Count.ToString();
      tbStartDate              .Text = (curTrack.StartTime == DateTime.MinValue) ? "n/a" 
                                  : curTrack.TimeUtcToLocalStr(curTrack.StartTime, false);
      tbEndDate                .Text = (curTrack.EndTime == DateTime.MinValue) ? "n/a" 
                                  : curTrack.TimeUtcToLocalStr(curTrack.EndTime, false);
      if (!IsLinux) {
        tbTZ                     .Text = TzOffsetStr(curTrack.TimeZoneOffset);
      }
      tbPushPoints             .Text = curTrack.WaypointCount.ToString();
      tbExportDate             .Text = curTrack.TimeStr(curTrack.ExportTime, false);
      tbDuration               .Text = TimeSpanStr(curTrack.Duration);
      tbComment                .Text = curTrack.Comment;
      // The remaining comment budget is 300 UTF-16 bytes, 2 per char, so "abc" uses 6 bytes and
      // shows 294.
      UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
      int n = encoding.GetByteCount(tbComment.Text);
      tbCommentRemaining       .Text = (300-n).ToString();
      ShowTrackStat(curTrack);
    }

    /// <summary>
    /// UTM and MGRS are single grid strings, so the whole text goes into latStr and lngStr is
    /// empty; other formats are split into latitude and longitude.
    /// </summary>
    private void GetPosString(Position pos, out string latStr, out string lngStr) {
      if ((posFormat == CoordFormat.UTM) || (posFormat == CoordFormat.MGRS)) {
        if (posFormat == CoordFormat.UTM) {
          latStr = (new UTM(pos)).ToString(UTM.UtmFormat.UTM_Spacy);
        } else {
          latStr = (new UTM(pos)).ToString(UTM.UtmFormat.MGRS_Spacy);
        }
        lngStr = "";
      } else {
        latStr = pos.LatString(posFormat);
        lngStr = pos.LngString(posFormat);
      }
    }

    /// <summary>
    /// Refreshes the controls, chart, display and grid columns, which also accept a null track;
    /// with null it returns before the info boxes, so they keep their previous text.
    /// </summary>
    void ReLoadTrack(Track track) {
      UpdateFields();
      ZgSetTrack(track);
      trDisplay.SetTrack(track); 
      DgvUpdateColumns();
      dgvTrack.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders);
      dgvTrack.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
      dgvTrack.Invalidate();
      if (track == null) {
        return;
      }
      ShowTrackInfo(track);
    }

    /// <summary>
    /// Items hold 1-based track numbers, hence the -1. Statistic options are reloaded from the
    /// stored options before the track is shown. The selection is cleared and the selection logic
    /// is then run explicitly.
    /// </summary>
    void cbTrackNo_SelectedIndexChanged(object sender, EventArgs e) {
      curTrack = ts[(int)cbTrackNo.SelectedItem-1];
      curTrack.TrackStatOpts.FromOptions(OptionManager.Opts());
      ReLoadTrack(curTrack);
      UpdateGoogle();
      dgvTrack.ClearSelection();
      DgvSelectionChanged();
    }

    /// <summary>
    /// Reads the device log while progress is reported through DeviceReadCallback; removing a new
    /// delegate for the same method and target detaches the handler added before. An empty result
    /// clears the view. Otherwise the data can be written to a .tk1 file, and the first track is
    /// then shown and marked unsaved.
    /// </summary>
    void BtnReadFromDevice_Click(object sender, EventArgs e) {
      evmetix.readLogCallback += new EventHandler<WSG100Device.ReadLogEventArg>(DeviceReadCallback);
      // Stored option in seconds, 5 if unset.
      int timeoutSec = OptionManager.GetVal("TrackForm", "DeviceReadTimeout", 5);
      byte[] rawData;
      ts = evmetix.ReadLog(out rawData, timeoutSec);
      evmetix.readLogCallback -= new EventHandler<WSG100Device.ReadLogEventArg>(DeviceReadCallback);

      cbTrackNo.Items.Clear();
      cbTrackNo.SelectedIndex = -1;
      tbFile.Text = "";
      tbFormat.Text = "";
      
      if ((ts == null) || (ts.Count <= 0)) {
        curTrack = null;
        ReLoadTrack(curTrack);
        MessageBox.Show("No log data available on device!");
        return;
      }
      if (OptionManager.GetVal("TrackForm", "AutoSaveDeviceData", true)) {
        string fileName = ts.DefaultFileBaseName() + ".tk1";
        // The folder falls back to the user's Personal folder when the DirTK1 option is unset.
        string saveDir = OptionManager.GetVal("Main", "DirTK1", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
        fileName = saveDir + Path.DirectorySeparatorChar.ToString() + fileName;
        DialogResult dr;
        if (File.Exists(fileName)) {
          // Button2, that is No, is the default, so pressing Enter does not overwrite.
          dr = MessageBox.Show(
            String.Format("Do you want to overwrite the file\n\n{0}\n\n", fileName), 
            "Overwrite file?",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button2);
        } else {
          dr = DialogResult.Yes;
        }
        if (dr == DialogResult.Yes) {
          // FileMode.Create truncates an existing file; errors from encoding or writing are
          // reported in a message box, and the using block disposes the stream.
          using (FileStream fs = new FileStream(fileName, FileMode.Create)) {
            try {
              byte[] bytes = null;
              bytes = FileTK1.Encode(ts, rawData, -1);
              fs.Write(bytes, 0, bytes.Length);
              MessageBox.Show(
                String.Format("Success: saved device data to TK1 file\n\n{0}\n\n", fileName),
                "Success saving device data to file!",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information
              );
            } catch {
              MessageBox.Show(
                String.Format("Error: couldn't save device data to TK1 file\n\n{0}\n\n", fileName),
                "Error saving TK1 file!",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error
              );
            }
          }
        }
      }

      for (int n=1; n<=ts.Count; n++) {
        cbTrackNo.Items.Add(n);
      }
      // Setting the index from -1 to 0 raises cbTrackNo_SelectedIndexChanged; the lines below also
      // mark the data unsaved and reload the first track.
      cbTrackNo.SelectedIndex = 0;
      curTrack = ts[(int)cbTrackNo.SelectedItem-1];
      fileSaveNeeded = true;
      curTrack.TrackStatOpts.FromOptions(OptionManager.Opts());
      ReLoadTrack(curTrack);
      UpdateGoogle();
      dgvTrack.ClearSelection();
      DgvSelectionChanged();
    }

    /// <summary>
    /// Progress handler: a negative curItem starts the bar with totalItems as its maximum, curItem
    /// at or above totalItems resets it, and anything else shows progress, e.g. 250 of 1000 gives
    /// 25 %. DoEvents lets the form repaint while ReadLog blocks.
    /// </summary>
    private void DeviceReadCallback(object sender, WSG100Device.ReadLogEventArg e) {
      if (e.curItem < 0) {
        tsProgressBar.Minimum = 0;
        tsProgressBar.Maximum = e.totalItems;
        tsProgressBar.Value = 0;
        float percent = 0.0f;
        tsStatusText.Text = String.Format("Read {0} of {1} trackpoints: {2:0} %", 0, e.totalItems, percent);
      } else if (e.curItem >= e.totalItems) {
        tsProgressBar.Value = 0;
        tsStatusText.Text = "";
      } else {
        tsProgressBar.Value = e.curItem;
        float percent = 100.0f*e.curItem/e.totalItems;
        tsStatusText.Text = String.Format("Read {0} of {1} trackpoints: {2:0} %", e.curItem, e.totalItems, percent);
      }
      Application.DoEvents();
    }

    /// <summary>
    /// Selects every waypoint row and scrolls to the first; the button is enabled only when
    /// `curTrack` is set.
    /// </summary>
    private void BtnSelectWaypoints_Click(object sender, EventArgs e) {
      int firstWaypoint = -1;
      DgvBeginUpdate();
      dgvTrack.ClearSelection();
      for (int n = 0; n < curTrack.Count; n++) {
        if (curTrack.TrackPoints[n].isWaypoint) {
          dgvTrack.Rows[n].Selected = true;
          if (firstWaypoint < 0) firstWaypoint = n;
        }
      }
      DgvEndUpdate();
      if (firstWaypoint >= 0) {
        SetPositionToTP(firstWaypoint);
      }
    }

    /// <summary>
    /// Each active criterion adds one result; a criterion is active when either bound is set, with
    /// Double.MinValue marking an unset bound for distance, speed and altitude and negative values
    /// for the others. A point matches when it is at or below Min or at or above Max: with speedMin
    /// 2 and speedMax 50, speed 1 and 60 match but 30 does not. Missing altitude, DOP, satellite or
    /// heart-rate values never match. andMode requires all criteria to match, otherwise any one
    /// suffices.
    /// </summary>
    bool FilterMatches(FilterForm.FilterArgs filter, TrackPoint tp) {
      List<bool> matches = new List<bool>();
      if ((filter.distMin != Double.MinValue) || (filter.distMax != Double.MinValue)) {
        matches.Add((filter.distMin != Double.MinValue && tp.relDistance <= filter.distMin) || (filter.distMax != Double.MinValue && tp.relDistance >= filter.distMax));
      }
      if ((filter.speedMin != Double.MinValue) || (filter.speedMax != Double.MinValue)) {
        matches.Add((filter.speedMin != Double.MinValue && tp.relSpeed <= filter.speedMin) || (filter.speedMax != Double.MinValue && tp.relSpeed >= filter.speedMax));
      }
      if ((filter.altMin != Double.MinValue) || (filter.altMax != Double.MinValue)) {
        matches.Add((filter.altMin != Double.MinValue && tp.altitude != Double.MinValue && tp.altitude <= filter.altMin) || (filter.altMax != Double.MinValue && tp.altitude != Double.MinValue && tp.altitude >= filter.altMax));
      }
      if ((filter.pdopMin >= 0.0) || (filter.pdopMax >= 0.0)) {
        matches.Add((filter.pdopMin >= 0.0 && tp.pdop >= 0.0 && tp.pdop <= filter.pdopMin) || (filter.pdopMax >= 0.0 && tp.pdop >= 0.0 && tp.pdop >= filter.pdopMax));
      }
      if ((filter.hdopMin >= 0.0) || (filter.hdopMax >= 0.0)) {
        matches.Add((filter.hdopMin >= 0.0 && tp.hdop >= 0.0 && tp.hdop <= filter.hdopMin) || (filter.hdopMax >= 0.0 && tp.hdop >= 0.0 && tp.hdop >= filter.hdopMax));
      }
      if ((filter.vdopMin >= 0.0) || (filter.vdopMax >= 0.0)) {
        matches.Add((filter.vdopMin >= 0.0 && tp.vdop >= 0.0 && tp.vdop <= filter.vdopMin) || (filter.vdopMax >= 0.0 && tp.vdop >= 0.0 && tp.vdop >= filter.vdopMax));
      }
      if ((filter.sivMin >= 0) || (filter.sivMax >= 0)) {
        matches.Add((filter.sivMin >= 0 && tp.satsInView >= 0 && tp.satsInView <= filter.sivMin) || (filter.sivMax >= 0 && tp.satsInView >= 0 && tp.satsInView >= filter.sivMax));
      }
      if ((filter.heartRateMin >= 0) || (filter.heartRateMax >= 0)) {
        matches.Add((filter.heartRateMin >= 0 && tp.heartRate >= 0 && tp.heartRate <= filter.heartRateMin) || (filter.heartRateMax >= 0 && tp.heartRate >= 0 && tp.heartRate >= filter.heartRateMax));
      }
      // No active criterion means no point is selected.
      if (matches.Count <= 0) {
        return false; // nothing to match
      }
      if (filter.andMode) {
        foreach (bool matchOne in matches) {
          if (!matchOne) {
            return false;
          }
        }
        return true;
      } else {
        foreach (bool matchOne in matches) {
          if (matchOne) {
            return true;
          }
        }
        return false;
      }
    }
    
    /// <summary>
    /// Runs one of three filters and selects the resulting rows. Select scans from index 1, so
    /// point 0 is never chosen, and skips waypoints. Douglas-Peucker only selects the indices the
    /// track proposes, and nothing is deleted here. FindNext selects at most one point.
    /// </summary>
    void CallbackFilter(FilterForm.FilterArgs args) {
      List<int> idxList = new List<int>();
      if (curTrack == null) {
        return;
      }
      try {
        this.Cursor = Cursors.WaitCursor;
        if (args.filterType == FilterForm.FilterType.Select) {
          tsStatusText.Text = "Selecting trackpoints by filter...";
          Application.DoEvents();
          for (int n=1; n<curTrack.Count; n++) {
            TrackPoint tp = curTrack.TrackPoints[n];
            if (tp.isWaypoint) {
              continue;
            }
            if (FilterMatches(args, tp)) {
              idxList.Add(n);
            }
          }
        } else if (args.filterType == FilterForm.FilterType.DouglasPeucker) {
          tsStatusText.Text = "Started trackpoint reduction using Douglas-Peucker...";
          Application.DoEvents();
          idxList = curTrack.TrackIdxDelListByDouglasPeucker(args.dpTolerance, args.dpMode3D);
        } else if (args.filterType == FilterForm.FilterType.FindNext) {
          Application.DoEvents();
          // The search starts after SelectedRows[0], or at 1 with no selection, and wraps around
          // by modulo: with 10 points and row 7 selected it checks 8, 9, 0, 1 … 7.
          int fromIdx = (dgvTrack.SelectedRows.Count > 0) ? dgvTrack.SelectedRows[0].Index + 1 : 1;
          for (int n1 = fromIdx; n1 < fromIdx + curTrack.Count; n1++) {
            int n2 = n1 % curTrack.Count;
            TrackPoint tp = curTrack.TrackPoints[n2];
            if (tp.isWaypoint) {
              continue;
            }
            if (FilterMatches(args, tp)) {
              idxList.Add(n2);
              break;
            }
          }
        }
        DgvBeginUpdate();
        dgvTrack.ClearSelection();
        int firstSelectedIdx = -1;
        foreach (int n in idxList) {
          dgvTrack.Rows[n].Selected = true;
          if (firstSelectedIdx < 0) firstSelectedIdx = n;
        }
        DgvEndUpdate();
        if (firstSelectedIdx >= 0) {
          SetPositionToTP(firstSelectedIdx);
        }
      } finally {
        // FindNext writes no status text, so "Ready." is not appended for it.
        if (args.filterType != FilterForm.FilterType.FindNext) {
          tsStatusText.Text = tsStatusText.Text + " Ready.";
        }
        this.Cursor = Cursors.Default;
      }
    }

    private void BtnDeselectAll_Click(object sender, EventArgs e) {
      try {
        this.Cursor = Cursors.WaitCursor;
        DgvBeginUpdate();
        dgvTrack.ClearSelection();
        DgvEndUpdate();
      } finally {
        this.Cursor = Cursors.Default;
      }
    }

    private void BtnDeleteSelectedPoints_Click(object sender, EventArgs e) {
      DgvDeleteSelectedTP();
    }

    /// <summary>
    /// Asks for the split gap and scope, both pre-filled from the stored options, and stores them
    /// back only when the dialog returns OK. It then splits all tracks or just the current one and
    /// reloads `curTrack`.
    /// </summary>
    void BtnAutoSplitTrack_Click(object sender, EventArgs e) {
      if ((ts == null) || (curTrack == null)) {
        return;
      }
      AutoSplitForm autoSplitForm = new AutoSplitForm();
      string autoSplitDeltaTimeStr = OptionManager.GetVal("TrackForm", "AutoSplitDeltaTime", "04:00:00");
      TimeSpan autoSplitDeltaTime;
      // An unparsable stored value falls back to four hours.
      if (!TimeSpan.TryParse(autoSplitDeltaTimeStr, out autoSplitDeltaTime)) {
        autoSplitDeltaTime = TimeSpan.FromHours(4.0);
      }
      autoSplitForm.DeltaTime = autoSplitDeltaTime;
      autoSplitForm.AllTracks = OptionManager.GetVal("TrackForm", "AutoSplitAllTracks", false);
      if (autoSplitForm.ShowDialog(this) != DialogResult.OK) {
        return;
      }
      OptionManager.SetVal("TrackForm", "AutoSplitDeltaTime", autoSplitForm.DeltaTime.ToString());
      OptionManager.SetVal("TrackForm", "AutoSplitAllTracks", autoSplitForm.AllTracks);
      try {
        this.Cursor = Cursors.WaitCursor;
        dgvTrack.ClearSelection();
        if (autoSplitForm.AllTracks) {
          tsStatusText.Text = String.Format("Auto-splitting all tracks (delta time: {0})...", autoSplitForm.DeltaTime);
          Application.DoEvents();
          ts.AutoSplit(autoSplitForm.DeltaTime);
        } else {
          tsStatusText.Text = String.Format("Auto-splitting current track (delta time: {0})...", autoSplitForm.DeltaTime);
          Application.DoEvents();
          ts.AutoSplit(curTrack, autoSplitForm.DeltaTime);
        }
        Application.DoEvents();
        ReLoadTrack(curTrack);
        UpdateGoogle();
        fileSaveNeeded = true;
      } finally {
        tsStatusText.Text = tsStatusText.Text + " Ready.";
        this.Cursor = Cursors.Default;
      }
    }
    
    /// <summary>
    /// Splits at the single selected row; row 0 is refused because no points would precede it. A
    /// null or empty new track returns early, but the finally block still appends "Ready.".
    /// </summary>
    void BtnSplitTrack_Click(object sender, EventArgs e) {
      if ((curTrack == null) || (dgvTrack.SelectedRows.Count != 1)) {
        return;
      }
      int splitIdx = dgvTrack.SelectedRows[0].Index;
      if (splitIdx <= 0) {
        return;
      }
      try {
        this.Cursor = Cursors.WaitCursor;
        tsStatusText.Text = String.Format("Splitting current track at trackpoint {0}...", splitIdx);
        dgvTrack.ClearSelection();
        Application.DoEvents();
        Track newTrack = curTrack.Split(splitIdx);
        if ((newTrack == null) || (newTrack.Count <= 0)) {
          return;
        }
        ts.AddTrack(newTrack);
        // After sorting, UpdateFields finds `curTrack` by reference, so the combo follows it even
        // if its position in the set changes.
        ts.Sort();
        Application.DoEvents();
        ReLoadTrack(curTrack);
        UpdateGoogle();
        fileSaveNeeded = true;
      } finally {
        tsStatusText.Text = tsStatusText.Text + " Ready.";
        this.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// With unsaved data, Cancel keeps the form open, No discards the changes, and Yes runs save-as
    /// for all tracks. The form closes only if `fileSaveNeeded` is false afterwards.
    /// </summary>
    private void BtnCloseForm_Click(object sender, EventArgs e) {
      if (fileSaveNeeded) {
        DialogResult result = MessageBox.Show( 
            "Warning: current data is not saved to file yet!" +
            "\n\nSave data to file now?\n",
            "Warning: data need to be saved",
            MessageBoxButtons.YesNoCancel,
            MessageBoxIcon.Question);
        if (result == DialogResult.Cancel) {
          return;
        } else if (result == DialogResult.Yes) {
          BtnFileSaveAs_Click(btnFileSaveAsAllTracks, null);
        } else {
          fileSaveNeeded = false;
        }
      }
      if (!fileSaveNeeded) {
        this.Close();
      }
    }

    private void tbComment_Leave(object sender, EventArgs e) {
      // no handling
    }

    /// <summary>
    /// Copies the text into the track, refreshes the byte budget and marks the data unsaved;
    /// setting tbComment.Text in ShowTrackInfo to a different text also raises this handler, so it
    /// also needs `curTrack` set.
    /// </summary>
    private void tbComment_TextChanged(object sender, EventArgs e) {
      curTrack.Comment = tbComment.Text;
      UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
      int n = encoding.GetByteCount(tbComment.Text);
      tbCommentRemaining       .Text = (300-n).ToString();
      fileSaveNeeded = true;
      UpdateFields();
    }
    
    /// <summary>
    /// KeyPress carries no key code, so the last key is kept here to let Backspace pass the length
    /// check.
    /// </summary>
    private void tbComment_KeyDown(object sender, KeyEventArgs e) {
      keyCode = e.KeyCode;
    }
    /// <summary>
    /// The current UTF-16 size plus 1 must not exceed 300: 149 chars give 298+1 = 299, so typing is
    /// allowed, while 150 chars give 301, so the key is swallowed; this allows at most 150 chars.
    /// </summary>
    private void tbComment_KeyPress(object sender, KeyPressEventArgs e) {
      UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
      int n = encoding.GetByteCount(tbComment.Text) + 1;
      if ((n > 300) && (keyCode != Keys.Back)) {
        e.Handled = true;
        fileSaveNeeded = true;
        UpdateFields();
      }
    }
    
    /// <summary>
    /// Enter parses the offset after trimming '+' signs, so "+02:00" becomes "02:00"; a valid value
    /// is applied and the track reloaded. Either way the box is rewritten in canonical form, so
    /// invalid input reverts to the current offset.
    /// </summary>
    private void tbTZ_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Return) {
        string strOffset = tbTZ.Text.Trim(new char[] {'+'});
        TimeSpan tsOffset;
        if (TimeSpan.TryParse(strOffset, out tsOffset)) {
          curTrack.TimeZoneOffset = tsOffset;
          ReLoadTrack(curTrack);
        }
        tbTZ.Text = TzOffsetStr(curTrack.TimeZoneOffset);
        e.Handled = true;
      }
    }

  }
}
