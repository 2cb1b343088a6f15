namespace FENVERIA
{
    partial class ImportResultForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbErrors = new System.Windows.Forms.TextBox();
            this.gbErrors = new System.Windows.Forms.GroupBox();
            this.gbWarnings = new System.Windows.Forms.GroupBox();
            this.tbWarnings = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.labMessage = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbErrors.SuspendLayout();
            this.gbWarnings.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbErrors
            // 
            this.tbErrors.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbErrors.Location = new System.Drawing.Point(3, 16);
            this.tbErrors.Multiline = true;
            this.tbErrors.Name = "tbErrors";
            this.tbErrors.ReadOnly = true;
            this.tbErrors.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbErrors.Size = new System.Drawing.Size(442, 103);
            this.tbErrors.TabIndex = 0;
            this.tbErrors.WordWrap = false;
            // 
            // gbErrors
            // 
            this.gbErrors.Controls.Add(this.tbErrors);
            this.gbErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbErrors.ForeColor = System.Drawing.Color.Red;
            this.gbErrors.Location = new System.Drawing.Point(0, 0);
            this.gbErrors.Name = "gbErrors";
            this.gbErrors.Size = new System.Drawing.Size(448, 122);
            this.gbErrors.TabIndex = 1;
            this.gbErrors.TabStop = false;
            this.gbErrors.Text = "Import Errors";
            // 
            // gbWarnings
            // 
            this.gbWarnings.Controls.Add(this.tbWarnings);
            this.gbWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbWarnings.Location = new System.Drawing.Point(0, 0);
            this.gbWarnings.Name = "gbWarnings";
            this.gbWarnings.Size = new System.Drawing.Size(448, 114);
            this.gbWarnings.TabIndex = 2;
            this.gbWarnings.TabStop = false;
            this.gbWarnings.Text = "Import Warnings";
            // 
            // tbWarnings
            // 
            this.tbWarnings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tbWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbWarnings.Location = new System.Drawing.Point(3, 16);
            this.tbWarnings.Multiline = true;
            this.tbWarnings.Name = "tbWarnings";
            this.tbWarnings.ReadOnly = true;
            this.tbWarnings.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbWarnings.Size = new System.Drawing.Size(442, 95);
            this.tbWarnings.TabIndex = 0;
            this.tbWarnings.WordWrap = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Location = new System.Drawing.Point(12, 286);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // labMessage
            // 
            this.labMessage.AutoSize = true;
            this.labMessage.Location = new System.Drawing.Point(9, 14);
            this.labMessage.Name = "labMessage";
            this.labMessage.Size = new System.Drawing.Size(50, 13);
            this.labMessage.TabIndex = 4;
            this.labMessage.Text = "Message";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(12, 40);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gbErrors);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gbWarnings);
            this.splitContainer1.Size = new System.Drawing.Size(448, 240);
            this.splitContainer1.SplitterDistance = 122;
            this.splitContainer1.TabIndex = 5;
            // 
            // ImportResultForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 316);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.labMessage);
            this.Controls.Add(this.btnClose);
            this.Name = "ImportResultForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ImportResultForm";
            this.gbErrors.ResumeLayout(false);
            this.gbErrors.PerformLayout();
            this.gbWarnings.ResumeLayout(false);
            this.gbWarnings.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbErrors;
        private System.Windows.Forms.GroupBox gbErrors;
        private System.Windows.Forms.GroupBox gbWarnings;
        private System.Windows.Forms.TextBox tbWarnings;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label labMessage;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
