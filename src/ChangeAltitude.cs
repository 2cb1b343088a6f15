/*
 * Modal dialog that shows a point's current altitude read-only and takes a new one in a spinner
 * with two decimals, bounded to ±100000. It also asks whether to change the whole track or only
 * this point. Callers pass the current value to CurrentAltitude before showing it, then read
 * NewAltitude and AdjustWholeTrack once it closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA {
    public class ChangeAltitude : Form {
        private IContainer components;
        private Label label1;
		private TextBox tbCurrentAltitude;
        private Label label2;
		private RadioButton rbAdjustWholeTrack;
		private RadioButton rbAdjustOnlyThis;
        private Button btnChange;
        private Button btnCancel;
		private NumericUpDown nudAltitude;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.tbCurrentAltitude = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.rbAdjustWholeTrack = new System.Windows.Forms.RadioButton();
			this.rbAdjustOnlyThis = new System.Windows.Forms.RadioButton();
			this.btnChange = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.nudAltitude = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.nudAltitude)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Current altitude";
			// 
			// tbCurrentAltitude
			// 
			this.tbCurrentAltitude.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbCurrentAltitude.Location = new System.Drawing.Point(96, 6);
			this.tbCurrentAltitude.Name = "tbCurrentAltitude";
			this.tbCurrentAltitude.ReadOnly = true;
			this.tbCurrentAltitude.Size = new System.Drawing.Size(100, 20);
			this.tbCurrentAltitude.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "New altitude";
			// 
			// rbAdjustWholeTrack
			// 
			this.rbAdjustWholeTrack.AutoSize = true;
			this.rbAdjustWholeTrack.Checked = true;
			this.rbAdjustWholeTrack.Location = new System.Drawing.Point(12, 58);
			this.rbAdjustWholeTrack.Name = "rbAdjustWholeTrack";
			this.rbAdjustWholeTrack.Size = new System.Drawing.Size(112, 17);
			this.rbAdjustWholeTrack.TabIndex = 1;
			this.rbAdjustWholeTrack.TabStop = true;
			this.rbAdjustWholeTrack.Text = "Adjust whole track";
			this.rbAdjustWholeTrack.UseVisualStyleBackColor = true;
			// 
			// rbAdjustOnlyThis
			// 
			this.rbAdjustOnlyThis.AutoSize = true;
			this.rbAdjustOnlyThis.Location = new System.Drawing.Point(12, 81);
			this.rbAdjustOnlyThis.Name = "rbAdjustOnlyThis";
			this.rbAdjustOnlyThis.Size = new System.Drawing.Size(129, 17);
			this.rbAdjustOnlyThis.TabIndex = 2;
			this.rbAdjustOnlyThis.Text = "Change only this point";
			this.rbAdjustOnlyThis.UseVisualStyleBackColor = true;
			// 
			// btnChange
			// 
			this.btnChange.Location = new System.Drawing.Point(13, 114);
			this.btnChange.Name = "btnChange";
			this.btnChange.Size = new System.Drawing.Size(75, 23);
			this.btnChange.TabIndex = 3;
			this.btnChange.Text = "Change";
			this.btnChange.UseVisualStyleBackColor = true;
			this.btnChange.Click += new System.EventHandler(this.btnChange_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(112, 114);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// nudAltitude
			// 
			this.nudAltitude.DecimalPlaces = 2;
			this.nudAltitude.Location = new System.Drawing.Point(96, 33);
			this.nudAltitude.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
			this.nudAltitude.Minimum = new decimal(new int[] {
            100000,
            0,
            0,
            -2147483648});
			this.nudAltitude.Name = "nudAltitude";
			this.nudAltitude.Size = new System.Drawing.Size(100, 20);
			this.nudAltitude.TabIndex = 0;
			// 
			// ChangeAltitude
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(203, 147);
			this.Controls.Add(this.nudAltitude);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.rbAdjustOnlyThis);
			this.Controls.Add(this.rbAdjustWholeTrack);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbCurrentAltitude);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ChangeAltitude";
			this.Text = "Change Altitude";
			((System.ComponentModel.ISupportInitialize)(this.nudAltitude)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        public ChangeAltitude() {
            InitializeComponent();
        }

        public double NewAltitude() {
            return (double)nudAltitude.Value;
        }

        public void CurrentAltitude(double alt) {
            // double.MinValue marks an unknown altitude: the box shows n/a and the spinner starts
            // at 0 instead.
            tbCurrentAltitude.Text = alt == double.MinValue ? "n/a" : alt.ToString("f2");
            nudAltitude.Value = (decimal)(alt == double.MinValue ? 0 : alt);
        }

        public bool AdjustWholeTrack() {
            return rbAdjustWholeTrack.Checked;
        }

        private void btnChange_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;   
        }
    }
}
