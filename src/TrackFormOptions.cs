/*
 * Maps one TrackStatOpts onto the controls and back again. The constructor fills the controls from
 * the stored options. TrackFormOpts() builds a new TrackStatOpts from whatever the controls show
 * at that moment. btnOk_Click stores exactly that result before ending with OK, while Cancel
 * stores nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA
{
  /// <summary>
  /// Modal dialog for the track statistics options. It starts from the stored options, and OK
  /// stores the edited ones in the shared OptionManager (section TrackStatOpts.OmSectionName), where
  /// TrackStatOpts.FromOptions reads them. The caller reads TrackFormOpts() after OK.
  /// </summary>
  public class TrackFormOptions : Form
  {
    private IContainer components;
    private GroupBox gbAltitude;
    private RadioButton rbNoGrid;
    private RadioButton rbDistGrid;
    private NumericUpDown nudDistGrid;
    private RadioButton rbTimeGrid;
    private NumericUpDown nudTimeGrid;
    private Label label1;
    private NumericUpDown nudAltThreshold;
    private CheckBox cbUseEachPoint;
    private GroupBox gbPause;
    private Label label2;
    private NumericUpDown nudPauseSpeed;
    private Label label3;
    private NumericUpDown nudPauseMinutes;
    private Button btnOk;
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
      this.gbAltitude = new System.Windows.Forms.GroupBox();
      this.rbNoGrid = new System.Windows.Forms.RadioButton();
      this.rbDistGrid = new System.Windows.Forms.RadioButton();
      this.nudDistGrid = new System.Windows.Forms.NumericUpDown();
      this.rbTimeGrid = new System.Windows.Forms.RadioButton();
      this.nudTimeGrid = new System.Windows.Forms.NumericUpDown();
      this.label1 = new System.Windows.Forms.Label();
      this.nudAltThreshold = new System.Windows.Forms.NumericUpDown();
      this.cbUseEachPoint = new System.Windows.Forms.CheckBox();
      this.gbPause = new System.Windows.Forms.GroupBox();
      this.label2 = new System.Windows.Forms.Label();
      this.nudPauseSpeed = new System.Windows.Forms.NumericUpDown();
      this.label3 = new System.Windows.Forms.Label();
      this.nudPauseMinutes = new System.Windows.Forms.NumericUpDown();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.gbAltitude.SuspendLayout();
      this.gbPause.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudDistGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudTimeGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudAltThreshold)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudPauseSpeed)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudPauseMinutes)).BeginInit();
      this.SuspendLayout();
      //
      // gbAltitude
      //
      this.gbAltitude.Controls.Add(this.rbNoGrid);
      this.gbAltitude.Controls.Add(this.rbDistGrid);
      this.gbAltitude.Controls.Add(this.nudDistGrid);
      this.gbAltitude.Controls.Add(this.rbTimeGrid);
      this.gbAltitude.Controls.Add(this.nudTimeGrid);
      this.gbAltitude.Controls.Add(this.label1);
      this.gbAltitude.Controls.Add(this.nudAltThreshold);
      this.gbAltitude.Controls.Add(this.cbUseEachPoint);
      this.gbAltitude.Location = new System.Drawing.Point(12, 12);
      this.gbAltitude.Name = "gbAltitude";
      this.gbAltitude.Size = new System.Drawing.Size(290, 150);
      this.gbAltitude.TabIndex = 0;
      this.gbAltitude.TabStop = false;
      this.gbAltitude.Text = "Altitude up/down";
      //
      // rbNoGrid
      //
      this.rbNoGrid.AutoSize = true;
      this.rbNoGrid.Checked = true;
      this.rbNoGrid.Location = new System.Drawing.Point(10, 20);
      this.rbNoGrid.Name = "rbNoGrid";
      this.rbNoGrid.Size = new System.Drawing.Size(150, 17);
      this.rbNoGrid.TabIndex = 0;
      this.rbNoGrid.TabStop = true;
      this.rbNoGrid.Text = "From the track points";
      this.rbNoGrid.UseVisualStyleBackColor = true;
      //
      // rbDistGrid
      //
      this.rbDistGrid.AutoSize = true;
      this.rbDistGrid.Location = new System.Drawing.Point(10, 44);
      this.rbDistGrid.Name = "rbDistGrid";
      this.rbDistGrid.Size = new System.Drawing.Size(150, 17);
      this.rbDistGrid.TabIndex = 1;
      this.rbDistGrid.Text = "Sampled every ... [m]";
      this.rbDistGrid.UseVisualStyleBackColor = true;
      //
      // nudDistGrid
      //
      this.nudDistGrid.Location = new System.Drawing.Point(190, 43);
      this.nudDistGrid.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
      this.nudDistGrid.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.nudDistGrid.Name = "nudDistGrid";
      this.nudDistGrid.Size = new System.Drawing.Size(80, 20);
      this.nudDistGrid.TabIndex = 2;
      this.nudDistGrid.Value = new decimal(new int[] { 1, 0, 0, 0 });
      //
      // rbTimeGrid
      //
      this.rbTimeGrid.AutoSize = true;
      this.rbTimeGrid.Location = new System.Drawing.Point(10, 68);
      this.rbTimeGrid.Name = "rbTimeGrid";
      this.rbTimeGrid.Size = new System.Drawing.Size(150, 17);
      this.rbTimeGrid.TabIndex = 3;
      this.rbTimeGrid.Text = "Sampled every ... [s]";
      this.rbTimeGrid.UseVisualStyleBackColor = true;
      //
      // nudTimeGrid
      //
      this.nudTimeGrid.Location = new System.Drawing.Point(190, 67);
      this.nudTimeGrid.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
      this.nudTimeGrid.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.nudTimeGrid.Name = "nudTimeGrid";
      this.nudTimeGrid.Size = new System.Drawing.Size(80, 20);
      this.nudTimeGrid.TabIndex = 4;
      this.nudTimeGrid.Value = new decimal(new int[] { 1, 0, 0, 0 });
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(10, 96);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(150, 13);
      this.label1.TabIndex = 7;
      this.label1.Text = "Count steps of at least [m]";
      //
      // nudAltThreshold
      //
      this.nudAltThreshold.Location = new System.Drawing.Point(190, 94);
      this.nudAltThreshold.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
      this.nudAltThreshold.Name = "nudAltThreshold";
      this.nudAltThreshold.Size = new System.Drawing.Size(80, 20);
      this.nudAltThreshold.TabIndex = 5;
      //
      // cbUseEachPoint
      //
      this.cbUseEachPoint.AutoSize = true;
      this.cbUseEachPoint.Location = new System.Drawing.Point(10, 122);
      this.cbUseEachPoint.Name = "cbUseEachPoint";
      this.cbUseEachPoint.Size = new System.Drawing.Size(260, 17);
      this.cbUseEachPoint.TabIndex = 6;
      this.cbUseEachPoint.Text = "Use each point (smaller steps do not add up)";
      this.cbUseEachPoint.UseVisualStyleBackColor = true;
      //
      // gbPause
      //
      this.gbPause.Controls.Add(this.label2);
      this.gbPause.Controls.Add(this.nudPauseSpeed);
      this.gbPause.Controls.Add(this.label3);
      this.gbPause.Controls.Add(this.nudPauseMinutes);
      this.gbPause.Location = new System.Drawing.Point(12, 168);
      this.gbPause.Name = "gbPause";
      this.gbPause.Size = new System.Drawing.Size(290, 75);
      this.gbPause.TabIndex = 1;
      this.gbPause.TabStop = false;
      this.gbPause.Text = "Pause";
      //
      // label2
      //
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(10, 22);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(150, 13);
      this.label2.TabIndex = 2;
      this.label2.Text = "Speed at most [km/h]";
      //
      // nudPauseSpeed
      //
      this.nudPauseSpeed.DecimalPlaces = 1;
      this.nudPauseSpeed.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
      this.nudPauseSpeed.Location = new System.Drawing.Point(190, 20);
      this.nudPauseSpeed.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      this.nudPauseSpeed.Name = "nudPauseSpeed";
      this.nudPauseSpeed.Size = new System.Drawing.Size(80, 20);
      this.nudPauseSpeed.TabIndex = 0;
      //
      // label3
      //
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(10, 48);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(150, 13);
      this.label3.TabIndex = 3;
      this.label3.Text = "For at least [min]";
      //
      // nudPauseMinutes
      //
      this.nudPauseMinutes.Location = new System.Drawing.Point(190, 46);
      this.nudPauseMinutes.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
      this.nudPauseMinutes.Name = "nudPauseMinutes";
      this.nudPauseMinutes.Size = new System.Drawing.Size(80, 20);
      this.nudPauseMinutes.TabIndex = 1;
      //
      // btnOk
      //
      this.btnOk.Location = new System.Drawing.Point(12, 252);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 2;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      //
      // btnCancel
      //
      this.btnCancel.Location = new System.Drawing.Point(227, 252);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      //
      // TrackFormOptions
      //
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(314, 287);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.gbPause);
      this.Controls.Add(this.gbAltitude);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "TrackFormOptions";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Track Statistics Options";
      this.gbAltitude.ResumeLayout(false);
      this.gbAltitude.PerformLayout();
      this.gbPause.ResumeLayout(false);
      this.gbPause.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudDistGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudTimeGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudAltThreshold)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudPauseSpeed)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudPauseMinutes)).EndInit();
      this.ResumeLayout(false);
    }

    public TrackFormOptions()
    {
      InitializeComponent();

      TrackStatOpts opts = new TrackStatOpts(true);
      opts.FromOptions(OptionManager.Opts());
      // If the stored mode is NoGrid, both lines set false and rbNoGrid keeps its designer default
      // of checked.
      rbDistGrid.Checked = opts.gridMode == TrackStatGridMode.DistGrid;
      rbTimeGrid.Checked = opts.gridMode == TrackStatGridMode.TimeGrid;
      // Setting Value outside Minimum..Maximum throws, so stored values must lie in the designer
      // ranges, for example distGrid 1..100000 and timeGrid 1..86400.
      nudDistGrid.Value = opts.distGrid;
      nudTimeGrid.Value = opts.timeGrid;
      nudAltThreshold.Value = opts.altThreshold;
      cbUseEachPoint.Checked = opts.useEachPoint;
      nudPauseSpeed.Value = (decimal)opts.pauseSpeed;
      nudPauseMinutes.Value = opts.pauseMinutes;
    }

    public TrackFormOpts TrackFormOpts()
    {
      // The three radio buttons share gbAltitude and so are exclusive; NoGrid is the fallback when
      // neither grid button is checked.
      TrackStatGridMode gridMode = rbDistGrid.Checked ? TrackStatGridMode.DistGrid : (rbTimeGrid.Checked ? TrackStatGridMode.TimeGrid : TrackStatGridMode.NoGrid);
      // The uint casts drop fractions; only nudPauseSpeed shows a decimal, and it keeps it as a
      // double, e.g. 2.5 km/h. Both grid sizes are passed whatever the mode.
      return new TrackFormOpts(new TrackStatOpts(gridMode, cbUseEachPoint.Checked, (uint)nudAltThreshold.Value, (uint)nudDistGrid.Value,
        (uint)nudTimeGrid.Value, (double)nudPauseSpeed.Value, (uint)nudPauseMinutes.Value));
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      // Stored, so that tracks loaded later (TrackStatOpts.FromOptions) get the same options
      OptionManager.AddOptions(TrackFormOpts().trackStatOpts.ToOptions());
      DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
  }
}
