/*
 * Edits a time gap as hours, minutes and seconds in three spin boxes, plus an all-tracks flag, and
 * converts the gap to and from a TimeSpan. Split and Cancel only set DialogResult, which closes
 * the modal dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA
{
  /// <summary>
  /// Modal dialog for the auto-split: a track is split wherever two points lie more than DeltaTime
  /// apart. The caller sets DeltaTime and AllTracks, and after OK reads both back.
  /// </summary>
  public class AutoSplitForm : Form
  {
    private IContainer components;
    private Label label1;
    private NumericUpDown nudHours;
    private Label label2;
    private NumericUpDown nudMinutes;
    private Label label3;
    private NumericUpDown nudSeconds;
    private CheckBox cbAllTracks;
    private Button btnSplit;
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
      this.nudHours = new System.Windows.Forms.NumericUpDown();
      this.label2 = new System.Windows.Forms.Label();
      this.nudMinutes = new System.Windows.Forms.NumericUpDown();
      this.label3 = new System.Windows.Forms.Label();
      this.nudSeconds = new System.Windows.Forms.NumericUpDown();
      this.cbAllTracks = new System.Windows.Forms.CheckBox();
      this.btnSplit = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.nudHours)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).BeginInit();
      this.SuspendLayout();
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(200, 13);
      this.label1.TabIndex = 7;
      this.label1.Text = "Split where the time gap is longer than";
      //
      // nudHours
      //
      this.nudHours.Location = new System.Drawing.Point(12, 30);
      this.nudHours.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
      this.nudHours.Name = "nudHours";
      this.nudHours.Size = new System.Drawing.Size(50, 20);
      this.nudHours.TabIndex = 0;
      //
      // label2
      //
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(64, 32);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(13, 13);
      this.label2.TabIndex = 8;
      this.label2.Text = "h";
      //
      // nudMinutes
      //
      this.nudMinutes.Location = new System.Drawing.Point(84, 30);
      this.nudMinutes.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
      this.nudMinutes.Name = "nudMinutes";
      this.nudMinutes.Size = new System.Drawing.Size(40, 20);
      this.nudMinutes.TabIndex = 1;
      //
      // label3
      //
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(126, 32);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(23, 13);
      this.label3.TabIndex = 9;
      this.label3.Text = "min";
      //
      // nudSeconds
      //
      this.nudSeconds.Location = new System.Drawing.Point(154, 30);
      this.nudSeconds.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
      this.nudSeconds.Name = "nudSeconds";
      this.nudSeconds.Size = new System.Drawing.Size(40, 20);
      this.nudSeconds.TabIndex = 2;
      //
      // cbAllTracks
      //
      this.cbAllTracks.AutoSize = true;
      this.cbAllTracks.Location = new System.Drawing.Point(12, 60);
      this.cbAllTracks.Name = "cbAllTracks";
      this.cbAllTracks.Size = new System.Drawing.Size(180, 17);
      this.cbAllTracks.TabIndex = 3;
      this.cbAllTracks.Text = "Split all tracks, not only the current one";
      this.cbAllTracks.UseVisualStyleBackColor = true;
      //
      // btnSplit
      //
      this.btnSplit.Location = new System.Drawing.Point(12, 88);
      this.btnSplit.Name = "btnSplit";
      this.btnSplit.Size = new System.Drawing.Size(75, 23);
      this.btnSplit.TabIndex = 4;
      this.btnSplit.Text = "Split";
      this.btnSplit.UseVisualStyleBackColor = true;
      this.btnSplit.Click += new System.EventHandler(this.btnSplit_Click);
      //
      // btnCancel
      //
      this.btnCancel.Location = new System.Drawing.Point(137, 88);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 5;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      //
      // AutoSplitForm
      //
      this.AcceptButton = this.btnSplit;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(224, 123);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnSplit);
      this.Controls.Add(this.cbAllTracks);
      this.Controls.Add(this.nudSeconds);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.nudMinutes);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.nudHours);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "AutoSplitForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Auto-Split Track(s)";
      ((System.ComponentModel.ISupportInitialize)(this.nudHours)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    public AutoSplitForm()
    {
      InitializeComponent();
    }

    public TimeSpan DeltaTime
    {
      get
      {
        // Example: boxes 26, 30 and 15 give the TimeSpan 1.02:30:15.
        return new TimeSpan((int)nudHours.Value, (int)nudMinutes.Value, (int)nudSeconds.Value);
      }
      // The boxes allow at most 9999 hours and 59 minutes or seconds, and no negative value;
      // NumericUpDown throws ArgumentOutOfRangeException beyond these, so a span of 10000 hours or
      // more, or a negative one, fails here. Example: 1.02:30:15.7 sets 26, 30, 15.
      set
      {
        // Days are shown as hours; fractions of a second are dropped.
        nudHours.Value = (int)value.TotalHours;
        nudMinutes.Value = value.Minutes;
        nudSeconds.Value = value.Seconds;
      }
    }

    public bool AllTracks
    {
      get { return cbAllTracks.Checked; }
      set { cbAllTracks.Checked = value; }
    }

    private void btnSplit_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
  }
}
