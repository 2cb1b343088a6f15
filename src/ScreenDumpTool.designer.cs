namespace FENVERIA
{
  partial class ScreenDumpTool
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
      this.pbScreenDump = new System.Windows.Forms.PictureBox();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.readFromWGS1000ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pasteToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.closeToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.tsProgressBar = new System.Windows.Forms.ToolStripProgressBar();
      this.rbOriginalSize = new System.Windows.Forms.RadioButton();
      this.rbManualSize = new System.Windows.Forms.RadioButton();
      this.tbManualWidth = new System.Windows.Forms.MaskedTextBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.rbSize180x240 = new System.Windows.Forms.RadioButton();
      this.rbSize240x320 = new System.Windows.Forms.RadioButton();
      this.rbSize480x640 = new System.Windows.Forms.RadioButton();
      this.labPicInfo = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pbScreenDump)).BeginInit();
      this.menuStrip1.SuspendLayout();
      this.statusStrip1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // pbScreenDump
      // 
      this.pbScreenDump.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pbScreenDump.Location = new System.Drawing.Point(3, 3);
      this.pbScreenDump.MaximumSize = new System.Drawing.Size(1000, 1000);
      this.pbScreenDump.MinimumSize = new System.Drawing.Size(123, 163);
      this.pbScreenDump.Name = "pbScreenDump";
      this.pbScreenDump.Size = new System.Drawing.Size(123, 163);
      this.pbScreenDump.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.pbScreenDump.TabIndex = 86;
      this.pbScreenDump.TabStop = false;
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
      this.menuStrip1.Size = new System.Drawing.Size(257, 24);
      this.menuStrip1.TabIndex = 91;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readFromWGS1000ToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.pasteToClipboardToolStripMenuItem,
            this.toolStripSeparator1,
            this.closeToolToolStripMenuItem});
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
      this.fileToolStripMenuItem.Text = "File";
      // 
      // readFromWGS1000ToolStripMenuItem
      // 
      this.readFromWGS1000ToolStripMenuItem.Name = "readFromWGS1000ToolStripMenuItem";
      this.readFromWGS1000ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
      this.readFromWGS1000ToolStripMenuItem.Text = "Read from WGS-1000";
      this.readFromWGS1000ToolStripMenuItem.Click += new System.EventHandler(this.BtnScreenDump_Click);
      // 
      // saveAsToolStripMenuItem
      // 
      this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
      this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
      this.saveAsToolStripMenuItem.Text = "Save as...";
      this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.BtnScreenDumpSave_Click);
      // 
      // pasteToClipboardToolStripMenuItem
      // 
      this.pasteToClipboardToolStripMenuItem.Name = "pasteToClipboardToolStripMenuItem";
      this.pasteToClipboardToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
      this.pasteToClipboardToolStripMenuItem.Text = "Paste to Clipboard";
      this.pasteToClipboardToolStripMenuItem.Click += new System.EventHandler(this.BtnScreenDumpToClipboard_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
      // 
      // closeToolToolStripMenuItem
      // 
      this.closeToolToolStripMenuItem.Name = "closeToolToolStripMenuItem";
      this.closeToolToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
      this.closeToolToolStripMenuItem.Text = "Close Tool";
      this.closeToolToolStripMenuItem.Click += new System.EventHandler(this.closeToolToolStripMenuItem_Click);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsProgressBar});
      this.statusStrip1.Location = new System.Drawing.Point(0, 225);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(257, 22);
      this.statusStrip1.TabIndex = 92;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // tsProgressBar
      // 
      this.tsProgressBar.Name = "tsProgressBar";
      this.tsProgressBar.Size = new System.Drawing.Size(200, 16);
      // 
      // rbOriginalSize
      // 
      this.rbOriginalSize.AutoSize = true;
      this.rbOriginalSize.Checked = true;
      this.rbOriginalSize.Location = new System.Drawing.Point(12, 30);
      this.rbOriginalSize.Name = "rbOriginalSize";
      this.rbOriginalSize.Size = new System.Drawing.Size(83, 17);
      this.rbOriginalSize.TabIndex = 93;
      this.rbOriginalSize.TabStop = true;
      this.rbOriginalSize.Text = "Original Size";
      this.rbOriginalSize.UseVisualStyleBackColor = true;
      this.rbOriginalSize.CheckedChanged += new System.EventHandler(this.RbCheck);
      // 
      // rbManualSize
      // 
      this.rbManualSize.AutoSize = true;
      this.rbManualSize.Location = new System.Drawing.Point(12, 122);
      this.rbManualSize.Name = "rbManualSize";
      this.rbManualSize.Size = new System.Drawing.Size(91, 17);
      this.rbManualSize.TabIndex = 94;
      this.rbManualSize.Text = "Manual Width";
      this.rbManualSize.UseVisualStyleBackColor = true;
      this.rbManualSize.CheckedChanged += new System.EventHandler(this.RbCheck);
      // 
      // tbManualWidth
      // 
      this.tbManualWidth.Location = new System.Drawing.Point(30, 138);
      this.tbManualWidth.Mask = "09999";
      this.tbManualWidth.Name = "tbManualWidth";
      this.tbManualWidth.PromptChar = ' ';
      this.tbManualWidth.Size = new System.Drawing.Size(73, 20);
      this.tbManualWidth.TabIndex = 95;
      this.tbManualWidth.Text = "60";
      this.tbManualWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbManualWidth_KeyPress);
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.AutoScroll = true;
      this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.panel1.Controls.Add(this.pbScreenDump);
      this.panel1.Location = new System.Drawing.Point(118, 48);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(130, 170);
      this.panel1.TabIndex = 96;
      // 
      // rbSize180x240
      // 
      this.rbSize180x240.AutoSize = true;
      this.rbSize180x240.Location = new System.Drawing.Point(12, 53);
      this.rbSize180x240.Name = "rbSize180x240";
      this.rbSize180x240.Size = new System.Drawing.Size(66, 17);
      this.rbSize180x240.TabIndex = 97;
      this.rbSize180x240.TabStop = true;
      this.rbSize180x240.Text = "180x240";
      this.rbSize180x240.UseVisualStyleBackColor = true;
      this.rbSize180x240.CheckedChanged += new System.EventHandler(this.RbCheck);
      // 
      // rbSize240x320
      // 
      this.rbSize240x320.AutoSize = true;
      this.rbSize240x320.Location = new System.Drawing.Point(12, 76);
      this.rbSize240x320.Name = "rbSize240x320";
      this.rbSize240x320.Size = new System.Drawing.Size(66, 17);
      this.rbSize240x320.TabIndex = 98;
      this.rbSize240x320.TabStop = true;
      this.rbSize240x320.Text = "240x320";
      this.rbSize240x320.UseVisualStyleBackColor = true;
      this.rbSize240x320.CheckedChanged += new System.EventHandler(this.RbCheck);
      // 
      // rbSize480x640
      // 
      this.rbSize480x640.AutoSize = true;
      this.rbSize480x640.Location = new System.Drawing.Point(12, 99);
      this.rbSize480x640.Name = "rbSize480x640";
      this.rbSize480x640.Size = new System.Drawing.Size(66, 17);
      this.rbSize480x640.TabIndex = 99;
      this.rbSize480x640.TabStop = true;
      this.rbSize480x640.Text = "480x640";
      this.rbSize480x640.UseVisualStyleBackColor = true;
      this.rbSize480x640.CheckedChanged += new System.EventHandler(this.RbCheck);
      // 
      // labPicInfo
      // 
      this.labPicInfo.AutoSize = true;
      this.labPicInfo.Location = new System.Drawing.Point(118, 32);
      this.labPicInfo.Name = "labPicInfo";
      this.labPicInfo.Size = new System.Drawing.Size(0, 13);
      this.labPicInfo.TabIndex = 100;
      // 
      // ScreenDumpTool
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(257, 247);
      this.Controls.Add(this.labPicInfo);
      this.Controls.Add(this.rbSize480x640);
      this.Controls.Add(this.rbSize240x320);
      this.Controls.Add(this.rbSize180x240);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.tbManualWidth);
      this.Controls.Add(this.rbManualSize);
      this.Controls.Add(this.rbOriginalSize);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.menuStrip1);
      this.MainMenuStrip = this.menuStrip1;
      this.Name = "ScreenDumpTool";
      this.Text = "Screen Dump Tool";
      ((System.ComponentModel.ISupportInitialize)(this.pbScreenDump)).EndInit();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.PictureBox pbScreenDump;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.StatusStrip statusStrip1;
    private System.Windows.Forms.ToolStripProgressBar tsProgressBar;
    private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem closeToolToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem readFromWGS1000ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pasteToClipboardToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.RadioButton rbOriginalSize;
    private System.Windows.Forms.RadioButton rbManualSize;
    private System.Windows.Forms.MaskedTextBox tbManualWidth;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.RadioButton rbSize180x240;
    private System.Windows.Forms.RadioButton rbSize240x320;
    private System.Windows.Forms.RadioButton rbSize480x640;
    private System.Windows.Forms.Label labPicInfo;
  }
}
