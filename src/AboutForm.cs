/*
 * Displays a fixed-size About dialog with the program name, a one-line description and the
 * assembly's version number. The constructor builds the controls and then replaces the version
 * label's placeholder text. The single OK button is both accept and cancel button, so Return,
 * Escape and a click all dismiss it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FENVERIA
{
    /// <summary>
    /// Shows the program name and the version of this build.
    /// </summary>
    public class AboutForm : Form
    {
        // designer stuff
        private System.ComponentModel.IContainer components = null;
        private Label labName;
        private Label labVersion;
        private Label labDescription;
        private Button btnOK;

        public AboutForm()
        {
            // Must come first, because labVersion is created here and is null before this call.
            InitializeComponent();
            // The version is the one the assembly was built with, e.g. "Version 1.0.0.0".
            this.labVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labName = new System.Windows.Forms.Label();
            this.labVersion = new System.Windows.Forms.Label();
            this.labDescription = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labName
            // 
            this.labName.AutoSize = true;
            this.labName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.labName.Location = new System.Drawing.Point(12, 12);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(110, 24);
            this.labName.TabIndex = 0;
            this.labName.Text = "FENVERIA";
            // 
            // labVersion
            // 
            this.labVersion.AutoSize = true;
            this.labVersion.Location = new System.Drawing.Point(14, 44);
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size(45, 13);
            this.labVersion.TabIndex = 1;
            this.labVersion.Text = "Version";
            // 
            // labDescription
            // 
            this.labDescription.AutoSize = true;
            this.labDescription.Location = new System.Drawing.Point(14, 66);
            this.labDescription.Name = "labDescription";
            this.labDescription.Size = new System.Drawing.Size(200, 13);
            this.labDescription.TabIndex = 2;
            this.labDescription.Text = "Tool for the WSG-1000 GPS data logger";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(197, 96);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(284, 131);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labDescription);
            this.Controls.Add(this.labVersion);
            this.Controls.Add(this.labName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About FENVERIA";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
