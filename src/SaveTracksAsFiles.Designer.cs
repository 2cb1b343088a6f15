namespace FENVERIA
{
	partial class SaveTracksAsFiles
	{
		private System.ComponentModel.IContainer components = null;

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
			this.tbDestDir = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnSetDestDir = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rbTK1 = new System.Windows.Forms.RadioButton();
			this.rbTK2 = new System.Windows.Forms.RadioButton();
			this.rbGPX = new System.Windows.Forms.RadioButton();
			this.rbNMEA = new System.Windows.Forms.RadioButton();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbDestDir
			// 
			this.tbDestDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbDestDir.Location = new System.Drawing.Point(6, 19);
			this.tbDestDir.Name = "tbDestDir";
			this.tbDestDir.Size = new System.Drawing.Size(492, 20);
			this.tbDestDir.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.btnSetDestDir);
			this.groupBox1.Controls.Add(this.tbDestDir);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(543, 52);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Destination Directory";
			// 
			// btnSetDestDir
			// 
			this.btnSetDestDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSetDestDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetDestDir.Location = new System.Drawing.Point(504, 17);
			this.btnSetDestDir.Name = "btnSetDestDir";
			this.btnSetDestDir.Size = new System.Drawing.Size(33, 23);
			this.btnSetDestDir.TabIndex = 1;
			this.btnSetDestDir.Text = "...";
			this.btnSetDestDir.UseVisualStyleBackColor = true;
			this.btnSetDestDir.Click += new System.EventHandler(this.btnSetDestDir_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.rbNMEA);
			this.groupBox2.Controls.Add(this.rbGPX);
			this.groupBox2.Controls.Add(this.rbTK2);
			this.groupBox2.Controls.Add(this.rbTK1);
			this.groupBox2.Location = new System.Drawing.Point(12, 70);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(543, 113);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "File Format";
			// 
			// rbTK1
			// 
			this.rbTK1.AutoSize = true;
			this.rbTK1.Location = new System.Drawing.Point(6, 19);
			this.rbTK1.Name = "rbTK1";
			this.rbTK1.Size = new System.Drawing.Size(82, 17);
			this.rbTK1.TabIndex = 0;
			this.rbTK1.Text = "Evmetix TK1";
			this.rbTK1.UseVisualStyleBackColor = true;
			// 
			// rbTK2
			// 
			this.rbTK2.AutoSize = true;
			this.rbTK2.Checked = true;
			this.rbTK2.Location = new System.Drawing.Point(6, 42);
			this.rbTK2.Name = "rbTK2";
			this.rbTK2.Size = new System.Drawing.Size(82, 17);
			this.rbTK2.TabIndex = 1;
			this.rbTK2.TabStop = true;
			this.rbTK2.Text = "Evmetix TK2";
			this.rbTK2.UseVisualStyleBackColor = true;
			// 
			// rbGPX
			// 
			this.rbGPX.AutoSize = true;
			this.rbGPX.Location = new System.Drawing.Point(6, 65);
			this.rbGPX.Name = "rbGPX";
			this.rbGPX.Size = new System.Drawing.Size(47, 17);
			this.rbGPX.TabIndex = 2;
			this.rbGPX.Text = "GPX";
			this.rbGPX.UseVisualStyleBackColor = true;
			// 
			// rbNMEA
			// 
			this.rbNMEA.AutoSize = true;
			this.rbNMEA.Location = new System.Drawing.Point(6, 88);
			this.rbNMEA.Name = "rbNMEA";
			this.rbNMEA.Size = new System.Drawing.Size(56, 17);
			this.rbNMEA.TabIndex = 3;
			this.rbNMEA.Text = "NMEA";
			this.rbNMEA.UseVisualStyleBackColor = true;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(12, 189);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(110, 189);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SaveTracksAsFiles
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(567, 218);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "SaveTracksAsFiles";
			this.ShowIcon = false;
			this.Text = "Save Tracks as Files...";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.TextBox tbDestDir;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnSetDestDir;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rbNMEA;
		private System.Windows.Forms.RadioButton rbGPX;
		private System.Windows.Forms.RadioButton rbTK2;
		private System.Windows.Forms.RadioButton rbTK1;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
	}
}
