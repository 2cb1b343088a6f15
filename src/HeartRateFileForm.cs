/*
 * Collects a heart rate file path and the adjust and assign modes, without touching the track.
 * hrData is set only by the Import handler, and only with a non-empty sample list, so
 * HeartRateData stays null unless the dialog closed through a successful import. The mode
 * accessors read the controls at the moment they are called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace FENVERIA
{
  /// <summary>
  /// Modal dialog for the heart rate import. The user picks a text file with one
  /// "[Date];Heartrate" sample per line and the adjust and assign modes. OK reads the file and
  /// keeps the dialog open while it holds no sample; lines that do not parse (such as a header)
  /// are skipped. After OK the caller reads HeartRateData(), sorted by date, and the modes.
  /// </summary>
  public class HeartRateFileForm : Form
  {
    /// <summary>
    /// Stays null until btnImport_Click succeeds.
    /// </summary>
    private List<HeartRateElem> hrData = null;

    private IContainer components;
    private Label label1;
    private TextBox tbFile;
    private Button btnBrowse;
    private GroupBox gbAdjust;
    private RadioButton rbAdjustNone;
    private RadioButton rbAdjustStart;
    private RadioButton rbAdjustTrackpoint;
    private NumericUpDown nudTrackpoint;
    private GroupBox gbAssign;
    private RadioButton rbNearest;
    private RadioButton rbInterpolate;
    private Label labStatus;
    private Button btnImport;
    private Button btnCancel;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.label1 = new System.Windows.Forms.Label();
      this.tbFile = new System.Windows.Forms.TextBox();
      this.btnBrowse = new System.Windows.Forms.Button();
      this.gbAdjust = new System.Windows.Forms.GroupBox();
      this.rbAdjustNone = new System.Windows.Forms.RadioButton();
      this.rbAdjustStart = new System.Windows.Forms.RadioButton();
      this.rbAdjustTrackpoint = new System.Windows.Forms.RadioButton();
      this.nudTrackpoint = new System.Windows.Forms.NumericUpDown();
      this.gbAssign = new System.Windows.Forms.GroupBox();
      this.rbNearest = new System.Windows.Forms.RadioButton();
      this.rbInterpolate = new System.Windows.Forms.RadioButton();
      this.labStatus = new System.Windows.Forms.Label();
      this.btnImport = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.gbAdjust.SuspendLayout();
      this.gbAssign.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudTrackpoint)).BeginInit();
      this.SuspendLayout();
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(250, 13);
      this.label1.TabIndex = 6;
      this.label1.Text = "Heart rate file (one \"Date;Heartrate\" per line)";
      //
      // tbFile
      //
      this.tbFile.Location = new System.Drawing.Point(12, 27);
      this.tbFile.Name = "tbFile";
      this.tbFile.Size = new System.Drawing.Size(262, 20);
      this.tbFile.TabIndex = 0;
      //
      // btnBrowse
      //
      this.btnBrowse.Location = new System.Drawing.Point(280, 25);
      this.btnBrowse.Name = "btnBrowse";
      this.btnBrowse.Size = new System.Drawing.Size(30, 23);
      this.btnBrowse.TabIndex = 1;
      this.btnBrowse.Text = "...";
      this.btnBrowse.UseVisualStyleBackColor = true;
      this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
      //
      // gbAdjust
      //
      this.gbAdjust.Controls.Add(this.rbAdjustNone);
      this.gbAdjust.Controls.Add(this.rbAdjustStart);
      this.gbAdjust.Controls.Add(this.rbAdjustTrackpoint);
      this.gbAdjust.Controls.Add(this.nudTrackpoint);
      this.gbAdjust.Location = new System.Drawing.Point(12, 56);
      this.gbAdjust.Name = "gbAdjust";
      this.gbAdjust.Size = new System.Drawing.Size(298, 92);
      this.gbAdjust.TabIndex = 2;
      this.gbAdjust.TabStop = false;
      this.gbAdjust.Text = "Time of the first sample";
      //
      // rbAdjustNone
      //
      this.rbAdjustNone.AutoSize = true;
      this.rbAdjustNone.Checked = true;
      this.rbAdjustNone.Location = new System.Drawing.Point(10, 19);
      this.rbAdjustNone.Name = "rbAdjustNone";
      this.rbAdjustNone.Size = new System.Drawing.Size(200, 17);
      this.rbAdjustNone.TabIndex = 0;
      this.rbAdjustNone.TabStop = true;
      this.rbAdjustNone.Text = "As in the file (UTC)";
      this.rbAdjustNone.UseVisualStyleBackColor = true;
      //
      // rbAdjustStart
      //
      this.rbAdjustStart.AutoSize = true;
      this.rbAdjustStart.Location = new System.Drawing.Point(10, 42);
      this.rbAdjustStart.Name = "rbAdjustStart";
      this.rbAdjustStart.Size = new System.Drawing.Size(200, 17);
      this.rbAdjustStart.TabIndex = 1;
      this.rbAdjustStart.Text = "At the start of the track";
      this.rbAdjustStart.UseVisualStyleBackColor = true;
      //
      // rbAdjustTrackpoint
      //
      this.rbAdjustTrackpoint.AutoSize = true;
      this.rbAdjustTrackpoint.Location = new System.Drawing.Point(10, 65);
      this.rbAdjustTrackpoint.Name = "rbAdjustTrackpoint";
      this.rbAdjustTrackpoint.Size = new System.Drawing.Size(160, 17);
      this.rbAdjustTrackpoint.TabIndex = 2;
      this.rbAdjustTrackpoint.Text = "At track point (index)";
      this.rbAdjustTrackpoint.UseVisualStyleBackColor = true;
      //
      // nudTrackpoint
      //
      this.nudTrackpoint.Location = new System.Drawing.Point(200, 64);
      this.nudTrackpoint.Name = "nudTrackpoint";
      this.nudTrackpoint.Size = new System.Drawing.Size(80, 20);
      this.nudTrackpoint.TabIndex = 3;
      //
      // gbAssign
      //
      this.gbAssign.Controls.Add(this.rbNearest);
      this.gbAssign.Controls.Add(this.rbInterpolate);
      this.gbAssign.Location = new System.Drawing.Point(12, 154);
      this.gbAssign.Name = "gbAssign";
      this.gbAssign.Size = new System.Drawing.Size(298, 68);
      this.gbAssign.TabIndex = 3;
      this.gbAssign.TabStop = false;
      this.gbAssign.Text = "Heart rate of a track point";
      //
      // rbNearest
      //
      this.rbNearest.AutoSize = true;
      this.rbNearest.Checked = true;
      this.rbNearest.Location = new System.Drawing.Point(10, 19);
      this.rbNearest.Name = "rbNearest";
      this.rbNearest.Size = new System.Drawing.Size(200, 17);
      this.rbNearest.TabIndex = 0;
      this.rbNearest.TabStop = true;
      this.rbNearest.Text = "Nearest sample";
      this.rbNearest.UseVisualStyleBackColor = true;
      //
      // rbInterpolate
      //
      this.rbInterpolate.AutoSize = true;
      this.rbInterpolate.Location = new System.Drawing.Point(10, 42);
      this.rbInterpolate.Name = "rbInterpolate";
      this.rbInterpolate.Size = new System.Drawing.Size(200, 17);
      this.rbInterpolate.TabIndex = 1;
      this.rbInterpolate.Text = "Interpolated between two samples";
      this.rbInterpolate.UseVisualStyleBackColor = true;
      //
      // labStatus
      //
      this.labStatus.ForeColor = System.Drawing.Color.Red;
      this.labStatus.Location = new System.Drawing.Point(12, 228);
      this.labStatus.Name = "labStatus";
      this.labStatus.Size = new System.Drawing.Size(298, 13);
      this.labStatus.TabIndex = 7;
      //
      // btnImport
      //
      this.btnImport.Location = new System.Drawing.Point(12, 248);
      this.btnImport.Name = "btnImport";
      this.btnImport.Size = new System.Drawing.Size(75, 23);
      this.btnImport.TabIndex = 4;
      this.btnImport.Text = "Import";
      this.btnImport.UseVisualStyleBackColor = true;
      this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
      //
      // btnCancel
      //
      this.btnCancel.Location = new System.Drawing.Point(235, 248);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 5;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      //
      // HeartRateFileForm
      //
      this.AcceptButton = this.btnImport;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(322, 283);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnImport);
      this.Controls.Add(this.labStatus);
      this.Controls.Add(this.gbAssign);
      this.Controls.Add(this.gbAdjust);
      this.Controls.Add(this.btnBrowse);
      this.Controls.Add(this.tbFile);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "HeartRateFileForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Import Heart Rate Data";
      this.gbAdjust.ResumeLayout(false);
      this.gbAdjust.PerformLayout();
      this.gbAssign.ResumeLayout(false);
      this.gbAssign.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudTrackpoint)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    public HeartRateFileForm(Track track)
    {
      InitializeComponent();
      // The Maximum is the last point index; Math.Max keeps it at 0 for an empty track, where
      // Count - 1 would be -1.
      nudTrackpoint.Maximum = Math.Max(0, track.Count - 1);
    }

    /// <summary>
    /// The samples sorted by date, or null when the dialog was not accepted.
    /// </summary>
    public List<HeartRateElem> HeartRateData()
    {
      return hrData;
    }

    /// <summary>
    /// Start is checked before TrackPoint; when neither button is checked, the mode is None.
    /// </summary>
    public HeartRateAdjustMode AdjustMode()
    {
      if (rbAdjustStart.Checked)
      {
        return HeartRateAdjustMode.Start;
      }
      return rbAdjustTrackpoint.Checked ? HeartRateAdjustMode.TrackPoint : HeartRateAdjustMode.None;
    }

    public int AdjustModeTrackpoint()
    {
      // This is an index of 0..Count-1, cut from the decimal Value.
      return (int)nudTrackpoint.Value;
    }

    public HeartRateAssignMode AssignMode()
    {
      // "Nearest sample" maps to None.
      return rbInterpolate.Checked ? HeartRateAssignMode.Interpolate : HeartRateAssignMode.None;
    }

    // Reads the "Date;Heartrate" lines; the date may be in brackets, and a date without a zone is
    // taken as UTC like the track times. Returns null if the file cannot be read.
    private static List<HeartRateElem> ReadFile(string fileName)
    {
      // For example, "[2010-05-01 10:00:00];120" has its brackets trimmed, is parsed in the
      // current culture and kept as UTC, and gives the sample (10:00 UTC, 120). A header such as
      // "Date;Heartrate" fails the date parse and is skipped, and any fields after the second are
      // ignored.
      List<HeartRateElem> ret = new List<HeartRateElem>();
      try
      {
        foreach (string line in File.ReadAllLines(fileName))
        {
          string[] items = line.Split(';');
          DateTime date;
          int heartRate;
          // Both fields must parse, or the whole line is dropped; int.TryParse here also uses the
          // current culture.
          if (items.Length >= 2
            && DateTime.TryParse(items[0].Trim().Trim('[', ']'), CultureInfo.CurrentCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out date)
            && int.TryParse(items[1].Trim(), out heartRate))
          {
            HeartRateElem hrElem = new HeartRateElem();
            hrElem.date = date;
            hrElem.heartRate = heartRate;
            ret.Add(hrElem);
          }
        }
      }
      catch
      {
        // Any exception, such as an empty path or a missing file, returns null, so the caller can
        // tell an unreadable file from one with no samples.
        return null;
      }
      // List.Sort is not stable, so samples with equal dates may swap places.
      ret.Sort(delegate(HeartRateElem a, HeartRateElem b) { return a.date.CompareTo(b.date); });
      return ret;
    }

    private void btnBrowse_Click(object sender, EventArgs e)
    {
      OpenFileDialog dlgOpen = new OpenFileDialog();
      dlgOpen.Filter = "Heart rate files (*.csv;*.txt)|*.csv;*.txt|All files (*.*)|*.*";
      dlgOpen.Title = "Open Heart Rate File...";
      if (dlgOpen.ShowDialog(this) == DialogResult.OK)
      {
        tbFile.Text = dlgOpen.FileName;
      }
    }

    private void btnImport_Click(object sender, EventArgs e)
    {
      List<HeartRateElem> data = ReadFile(tbFile.Text);
      if (data == null || data.Count == 0)
      {
        // The dialog stays open, so the user can choose another file.
        labStatus.Text = data == null ? "The file cannot be read." : "The file holds no heart rate data.";
        return;
      }
      // hrData is stored before DialogResult closes the form, so it is ready when ShowDialog
      // returns OK.
      hrData = data;
      DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
  }
}
