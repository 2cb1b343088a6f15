using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA
{
  /// <summary>
  /// Modal dialog choosing how runs of equal timestamps are corrected. After OK the caller reads
  /// Value() and passes it to Track.CorrectTimestamps.
  /// </summary>
  public class TsCorrectForm : Form
  {
    private IContainer components;
    private Label label1;
    private RadioButton rbSpread;
    private RadioButton rbRemove;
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
      this.label1 = new System.Windows.Forms.Label();
      this.rbSpread = new System.Windows.Forms.RadioButton();
      this.rbRemove = new System.Windows.Forms.RadioButton();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(230, 13);
      this.label1.TabIndex = 4;
      this.label1.Text = "Track points with the same timestamp:";
      //
      // rbSpread
      //
      this.rbSpread.AutoSize = true;
      this.rbSpread.Checked = true;
      this.rbSpread.Location = new System.Drawing.Point(12, 32);
      this.rbSpread.Name = "rbSpread";
      this.rbSpread.Size = new System.Drawing.Size(250, 17);
      this.rbSpread.TabIndex = 0;
      this.rbSpread.TabStop = true;
      this.rbSpread.Text = "Spread the timestamps evenly over the second";
      this.rbSpread.UseVisualStyleBackColor = true;
      //
      // rbRemove
      //
      this.rbRemove.AutoSize = true;
      this.rbRemove.Location = new System.Drawing.Point(12, 55);
      this.rbRemove.Name = "rbRemove";
      this.rbRemove.Size = new System.Drawing.Size(250, 17);
      this.rbRemove.TabIndex = 1;
      this.rbRemove.Text = "Remove all but the first point";
      this.rbRemove.UseVisualStyleBackColor = true;
      //
      // btnOk
      //
      this.btnOk.Location = new System.Drawing.Point(12, 86);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 2;
      this.btnOk.Text = "Correct";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      //
      // btnCancel
      //
      this.btnCancel.Location = new System.Drawing.Point(187, 86);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      //
      // TsCorrectForm
      //
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(274, 121);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.rbRemove);
      this.Controls.Add(this.rbSpread);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "TsCorrectForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Timestamp Correction";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    public TsCorrectForm()
    {
      InitializeComponent();
    }

    public TrackTsCorrection Value()
    {
      // rbSpread starts checked, so this gives True unless Remove was chosen.
      return rbSpread.Checked ? TrackTsCorrection.True : TrackTsCorrection.Remove;
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
  }
}
