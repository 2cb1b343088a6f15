/*
 * Displays the ReleaseNotes string resource read-only in a scrolling, resizable text box with a
 * single Close button, which both Enter and Escape trigger.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA
{
    /// <summary>
    /// Shows the release notes of this build, kept as the string resource ReleaseNotes.
    /// </summary>
    public class ReleaseNotesForm : Form
    {
        // designer stuff
        private System.ComponentModel.IContainer components = null;
        private TextBox tbNotes;
        private Button btnClose;

        public ReleaseNotesForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates tbNotes.
            this.tbNotes.Text = Properties.Resources.ReleaseNotes;
            // Nothing selected, so the text does not open highlighted.
            this.tbNotes.Select(0, 0);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close also ends the form when it is shown without ShowDialog, where the button's
            // DialogResult alone would not close it.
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
            this.tbNotes = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbNotes
            // 
            this.tbNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNotes.BackColor = System.Drawing.SystemColors.Window;
            this.tbNotes.Location = new System.Drawing.Point(12, 12);
            this.tbNotes.Multiline = true;
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.ReadOnly = true;
            this.tbNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNotes.Size = new System.Drawing.Size(460, 300);
            this.tbNotes.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(397, 322);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // ReleaseNotesForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(484, 357);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tbNotes);
            this.MinimizeBox = false;
            this.Name = "ReleaseNotesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Release Notes";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
