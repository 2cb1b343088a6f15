/*
 * Chains a standard open-file dialog and this preview form in one loop inside ShowDialog. The loop
 * shows msDialog, then picks a preview reader by file extension in GetInfo. ShowInfo fills labInfo
 * and lbTracks, and then this form runs modally. Its three buttons end that run with OK, Retry or
 * Cancel, and Retry restarts the loop at the file dialog. The chosen path stays in msDialog,
 * reachable through MSDialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FENVERIA
{
  /// <summary>
  /// The track open dialog used off Linux: an OpenFileDialog (MSDialog), set up through the
  /// FileDlg* properties, followed by a small preview of the chosen file (type, tracks with start
  /// time and comment, waypoints) for the formats with a GetInfo (TK1/2/3, GPX). The preview opens
  /// the file, goes back to the file dialog or cancels. Other files open without a preview.
  /// </summary>
  public class TrackOpenFileDialog : Form
  {
    private OpenFileDialog msDialog;

    private IContainer components;
    private Label labInfo;
    private ListBox lbTracks;
    private Button btnOpen;
    private Button btnBack;
    private Button btnCancel;

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // msDialog is not registered in components, so it needs its own Dispose.
        msDialog.Dispose();
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.msDialog = new System.Windows.Forms.OpenFileDialog();
      this.labInfo = new System.Windows.Forms.Label();
      this.lbTracks = new System.Windows.Forms.ListBox();
      this.btnOpen = new System.Windows.Forms.Button();
      this.btnBack = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // labInfo
      //
      this.labInfo.Location = new System.Drawing.Point(12, 9);
      this.labInfo.Name = "labInfo";
      this.labInfo.Size = new System.Drawing.Size(360, 40);
      this.labInfo.TabIndex = 4;
      //
      // lbTracks
      //
      this.lbTracks.FormattingEnabled = true;
      this.lbTracks.Location = new System.Drawing.Point(12, 52);
      this.lbTracks.Name = "lbTracks";
      this.lbTracks.Size = new System.Drawing.Size(360, 147);
      this.lbTracks.TabIndex = 3;
      //
      // btnOpen
      //
      this.btnOpen.Location = new System.Drawing.Point(12, 208);
      this.btnOpen.Name = "btnOpen";
      this.btnOpen.Size = new System.Drawing.Size(75, 23);
      this.btnOpen.TabIndex = 0;
      this.btnOpen.Text = "Open";
      this.btnOpen.UseVisualStyleBackColor = true;
      this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
      //
      // btnBack
      //
      this.btnBack.Location = new System.Drawing.Point(93, 208);
      this.btnBack.Name = "btnBack";
      this.btnBack.Size = new System.Drawing.Size(90, 23);
      this.btnBack.TabIndex = 1;
      this.btnBack.Text = "Other file...";
      this.btnBack.UseVisualStyleBackColor = true;
      this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
      //
      // btnCancel
      //
      this.btnCancel.Location = new System.Drawing.Point(297, 208);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 2;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      //
      // TrackOpenFileDialog
      //
      this.AcceptButton = this.btnOpen;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(384, 243);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnBack);
      this.Controls.Add(this.btnOpen);
      this.Controls.Add(this.lbTracks);
      this.Controls.Add(this.labInfo);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "TrackOpenFileDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Track File";
      this.ResumeLayout(false);
    }

    public TrackOpenFileDialog()
    {
      InitializeComponent();
    }

    public string FileDlgInitialDirectory
    {
      get { return msDialog.InitialDirectory; }
      set { msDialog.InitialDirectory = value; }
    }

    public string FileDlgFilter
    {
      get { return msDialog.Filter; }
      set { msDialog.Filter = value; }
    }

    public int FileDlgFilterIndex
    {
      get { return msDialog.FilterIndex; }
      set { msDialog.FilterIndex = value; }
    }

    public bool FileDlgCheckFileExists
    {
      get { return msDialog.CheckFileExists; }
      set { msDialog.CheckFileExists = value; }
    }

    public string FileDlgCaption
    {
      get { return msDialog.Title; }
      set { msDialog.Title = value; }
    }

    public FileDialog MSDialog
    {
      get { return msDialog; }
    }

    /// <summary>
    /// Declared with new, not override: only calls through a TrackOpenFileDialog reference get the
    /// file dialog and preview, while a Form reference reaches the plain preview form.
    /// </summary>
    public new DialogResult ShowDialog(IWin32Window owner)
    {
      // Retry as the start value makes the loop run at least once; the preview's Other file button
      // returns Retry to go round again.
      DialogResult res = DialogResult.Retry;
      while (res == DialogResult.Retry)
      {
        // Cancelling the file dialog, even after a Retry, ends the whole dialog with Cancel.
        if (msDialog.ShowDialog(owner) != DialogResult.OK)
        {
          return DialogResult.Cancel;
        }
        TrackFileInfo info = GetInfo(msDialog.FileName);
        if (info == null)
        {
          // No preview exists for this extension, so the chosen file is accepted directly.
          return DialogResult.OK;
        }
        ShowInfo(info);
        // Returns what a button handler set; closing the preview with the title bar gives Cancel.
        res = base.ShowDialog(owner);
      }
      return res;
    }

    private static TrackFileInfo GetInfo(string fileName)
    {
      // Lowercasing lets .GPX and .gpx both match.
      switch (Path.GetExtension(fileName).ToLowerInvariant())
      {
        case ".gpx":
          return FileGPX.GetInfo(fileName);
        case ".tk1":
          return FileTK1.GetInfo(fileName);
        case ".tk2":
          return FileTK2.GetInfo(fileName);
        case ".tk3":
          return FileTK3.GetInfo(fileName);
      }
      return null;
    }

    private void ShowInfo(TrackFileInfo info)
    {
      // A negative waypoint count prints as ? rather than a number.
      labInfo.Text = String.Format("{0}\n{1}: {2} track(s), {3} waypoint(s)", Path.GetFileName(msDialog.FileName),
        info.fileType, info.trackCount, info.waypoints < 0 ? "?" : info.waypoints.ToString());
      lbTracks.Items.Clear();
      for (int i = 0; i < info.trackInfo.Count; i++)
      {
        // Tracks are numbered from 1 for display, so list row 0 reads "1: ...".
        lbTracks.Items.Add(String.Format("{0}: {1:yyyy-MM-dd HH:mm:ss}  {2}", i + 1, info.trackInfo[i].startTime, info.trackInfo[i].comment));
      }
    }

    private void btnOpen_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void btnBack_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Retry;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
  }
}
