namespace FENVERIA
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbComSpeed;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbInfoDevice;
        private System.Windows.Forms.TextBox tbInfoInfo;
        private System.Windows.Forms.TextBox tbInfoSerial;
        private System.Windows.Forms.TextBox tbInfoLogStart;
        private System.Windows.Forms.TextBox tbInfoLogEnd;
        private System.Windows.Forms.TextBox tbInfoAreaEnd;
        private System.Windows.Forms.TextBox tbInfoAreaStart;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbInfoCapacity;
        private System.Windows.Forms.TextBox tbInfoHwVersion;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbInfoSwVersion;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbInfoLogVersion;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbInfoMemoryID;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbInfoUsed;
        private System.Windows.Forms.ContextMenuStrip cmNMEA;
        private System.Windows.Forms.ToolStripMenuItem EnablePermanent;
        private System.Windows.Forms.ToolStripMenuItem EnableTemporary;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem DisablePermanent;
        private System.Windows.Forms.ToolStripMenuItem DisableTemporary;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tbInfoTrackpointsFree;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trackToolToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem waypointToolToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem screenDumpTooToolStripMenuItem;
        private System.Windows.Forms.Button btnSetDeviceInfo;
        private System.Windows.Forms.ToolStripMenuItem internalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commandModeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nMEAModeToolStripMenuItem;
        private System.Windows.Forms.Button btnSetDeviceName;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TsBtnAbout;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userLogSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem navigationSettingsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem sBASSettingsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem commandToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem uTMTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem btnReleaseNotes;
        private System.Windows.Forms.ToolStripStatusLabel labStatus;
        private System.Windows.Forms.ComboBox cbComPort;
        private System.Windows.Forms.ToolStripMenuItem btnFirmwareUpgrade;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.Button btnRefreshComPorts;
        private System.Windows.Forms.Button btnGuessComPort;
        private System.Windows.Forms.ToolStripMenuItem Poll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TreeView tvNmea;
        private NmeaRMC nmeaRMC1;
        private System.Windows.Forms.ToolStripMenuItem OwnWindow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.PictureBox pbLog;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbInfoTrackpointsUsed;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label labLogOverflow;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;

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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbComSpeed = new System.Windows.Forms.ComboBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbInfoDevice = new System.Windows.Forms.TextBox();
            this.tbInfoInfo = new System.Windows.Forms.TextBox();
            this.tbInfoSerial = new System.Windows.Forms.TextBox();
            this.tbInfoLogStart = new System.Windows.Forms.TextBox();
            this.tbInfoLogEnd = new System.Windows.Forms.TextBox();
            this.tbInfoAreaEnd = new System.Windows.Forms.TextBox();
            this.tbInfoAreaStart = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbInfoCapacity = new System.Windows.Forms.TextBox();
            this.tbInfoHwVersion = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbInfoSwVersion = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbInfoLogVersion = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbInfoMemoryID = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbInfoUsed = new System.Windows.Forms.TextBox();
            this.cmNMEA = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OwnWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.Poll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.EnableTemporary = new System.Windows.Forms.ToolStripMenuItem();
            this.DisableTemporary = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.EnablePermanent = new System.Windows.Forms.ToolStripMenuItem();
            this.DisablePermanent = new System.Windows.Forms.ToolStripMenuItem();
            this.label16 = new System.Windows.Forms.Label();
            this.tbInfoTrackpointsFree = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trackToolToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.waypointToolToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.screenDumpTooToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userLogSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.navigationSettingsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sBASSettingsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFirmwareUpgrade = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.commandToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.internalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commandModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nMEAModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.uTMTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnReleaseNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.TsBtnAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labLogOverflow = new System.Windows.Forms.Label();
            this.tbInfoTrackpointsUsed = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pbLog = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnSetDeviceName = new System.Windows.Forms.Button();
            this.btnSetDeviceInfo = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnGuessComPort = new System.Windows.Forms.Button();
            this.btnRefreshComPorts = new System.Windows.Forms.Button();
            this.cbComPort = new System.Windows.Forms.ComboBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tvNmea = new System.Windows.Forms.TreeView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.nmeaRMC1 = new FENVERIA.NmeaRMC();
            this.cmNMEA.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLog)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "COM Port";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 89);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "COM Speed";
            // 
            // cbComSpeed
            // 
            this.cbComSpeed.FormattingEnabled = true;
            this.cbComSpeed.Items.AddRange(new object[] {
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "230400"});
            this.cbComSpeed.Location = new System.Drawing.Point(77, 86);
            this.cbComSpeed.Name = "cbComSpeed";
            this.cbComSpeed.Size = new System.Drawing.Size(124, 21);
            this.cbComSpeed.TabIndex = 3;
            // 
            // btnOpen
            // 
            this.btnOpen.ForeColor = System.Drawing.Color.Green;
            this.btnOpen.Location = new System.Drawing.Point(9, 132);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(78, 29);
            this.btnOpen.TabIndex = 4;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.BtnOpen_Click);
            // 
            // btnClose
            // 
            this.btnClose.Enabled = false;
            this.btnClose.ForeColor = System.Drawing.Color.Red;
            this.btnClose.Location = new System.Drawing.Point(125, 132);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(78, 29);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Name";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 68);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(25, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Info";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Serial";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 65);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(25, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Log";
            // 
            // tbInfoDevice
            // 
            this.tbInfoDevice.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbInfoDevice.Location = new System.Drawing.Point(48, 7);
            this.tbInfoDevice.MaxLength = 19;
            this.tbInfoDevice.Name = "tbInfoDevice";
            this.tbInfoDevice.Size = new System.Drawing.Size(143, 20);
            this.tbInfoDevice.TabIndex = 15;
            // 
            // tbInfoInfo
            // 
            this.tbInfoInfo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbInfoInfo.Location = new System.Drawing.Point(48, 65);
            this.tbInfoInfo.MaxLength = 19;
            this.tbInfoInfo.Name = "tbInfoInfo";
            this.tbInfoInfo.Size = new System.Drawing.Size(143, 20);
            this.tbInfoInfo.TabIndex = 16;
            // 
            // tbInfoSerial
            // 
            this.tbInfoSerial.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoSerial.Location = new System.Drawing.Point(100, 6);
            this.tbInfoSerial.Name = "tbInfoSerial";
            this.tbInfoSerial.ReadOnly = true;
            this.tbInfoSerial.Size = new System.Drawing.Size(91, 20);
            this.tbInfoSerial.TabIndex = 17;
            // 
            // tbInfoLogStart
            // 
            this.tbInfoLogStart.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoLogStart.Location = new System.Drawing.Point(75, 62);
            this.tbInfoLogStart.Name = "tbInfoLogStart";
            this.tbInfoLogStart.ReadOnly = true;
            this.tbInfoLogStart.Size = new System.Drawing.Size(74, 20);
            this.tbInfoLogStart.TabIndex = 18;
            this.tbInfoLogStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbInfoLogEnd
            // 
            this.tbInfoLogEnd.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoLogEnd.Location = new System.Drawing.Point(151, 62);
            this.tbInfoLogEnd.Name = "tbInfoLogEnd";
            this.tbInfoLogEnd.ReadOnly = true;
            this.tbInfoLogEnd.Size = new System.Drawing.Size(74, 20);
            this.tbInfoLogEnd.TabIndex = 19;
            this.tbInfoLogEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbInfoAreaEnd
            // 
            this.tbInfoAreaEnd.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoAreaEnd.Location = new System.Drawing.Point(151, 40);
            this.tbInfoAreaEnd.Name = "tbInfoAreaEnd";
            this.tbInfoAreaEnd.ReadOnly = true;
            this.tbInfoAreaEnd.Size = new System.Drawing.Size(74, 20);
            this.tbInfoAreaEnd.TabIndex = 23;
            this.tbInfoAreaEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbInfoAreaStart
            // 
            this.tbInfoAreaStart.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoAreaStart.Location = new System.Drawing.Point(75, 40);
            this.tbInfoAreaStart.Name = "tbInfoAreaStart";
            this.tbInfoAreaStart.ReadOnly = true;
            this.tbInfoAreaStart.Size = new System.Drawing.Size(74, 20);
            this.tbInfoAreaStart.TabIndex = 22;
            this.tbInfoAreaStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 43);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(44, 13);
            this.label9.TabIndex = 20;
            this.label9.Text = "Memory";
            // 
            // tbInfoCapacity
            // 
            this.tbInfoCapacity.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoCapacity.Location = new System.Drawing.Point(227, 40);
            this.tbInfoCapacity.Name = "tbInfoCapacity";
            this.tbInfoCapacity.ReadOnly = true;
            this.tbInfoCapacity.Size = new System.Drawing.Size(74, 20);
            this.tbInfoCapacity.TabIndex = 25;
            this.tbInfoCapacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbInfoHwVersion
            // 
            this.tbInfoHwVersion.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoHwVersion.Location = new System.Drawing.Point(100, 28);
            this.tbInfoHwVersion.Name = "tbInfoHwVersion";
            this.tbInfoHwVersion.ReadOnly = true;
            this.tbInfoHwVersion.Size = new System.Drawing.Size(91, 20);
            this.tbInfoHwVersion.TabIndex = 27;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 31);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 13);
            this.label11.TabIndex = 26;
            this.label11.Text = "HW Version";
            // 
            // tbInfoSwVersion
            // 
            this.tbInfoSwVersion.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoSwVersion.Location = new System.Drawing.Point(100, 50);
            this.tbInfoSwVersion.Name = "tbInfoSwVersion";
            this.tbInfoSwVersion.ReadOnly = true;
            this.tbInfoSwVersion.Size = new System.Drawing.Size(91, 20);
            this.tbInfoSwVersion.TabIndex = 29;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(10, 53);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(63, 13);
            this.label12.TabIndex = 28;
            this.label12.Text = "SW Version";
            // 
            // tbInfoLogVersion
            // 
            this.tbInfoLogVersion.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoLogVersion.Location = new System.Drawing.Point(100, 72);
            this.tbInfoLogVersion.Name = "tbInfoLogVersion";
            this.tbInfoLogVersion.ReadOnly = true;
            this.tbInfoLogVersion.Size = new System.Drawing.Size(91, 20);
            this.tbInfoLogVersion.TabIndex = 31;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 75);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(63, 13);
            this.label13.TabIndex = 30;
            this.label13.Text = "Log Version";
            // 
            // tbInfoMemoryID
            // 
            this.tbInfoMemoryID.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoMemoryID.Location = new System.Drawing.Point(100, 94);
            this.tbInfoMemoryID.Name = "tbInfoMemoryID";
            this.tbInfoMemoryID.ReadOnly = true;
            this.tbInfoMemoryID.Size = new System.Drawing.Size(91, 20);
            this.tbInfoMemoryID.TabIndex = 33;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(10, 97);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(58, 13);
            this.label14.TabIndex = 32;
            this.label14.Text = "Memory ID";
            // 
            // tbInfoUsed
            // 
            this.tbInfoUsed.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoUsed.Location = new System.Drawing.Point(227, 62);
            this.tbInfoUsed.Name = "tbInfoUsed";
            this.tbInfoUsed.ReadOnly = true;
            this.tbInfoUsed.Size = new System.Drawing.Size(74, 20);
            this.tbInfoUsed.TabIndex = 35;
            this.tbInfoUsed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cmNMEA
            // 
            this.cmNMEA.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OwnWindow,
            this.toolStripSeparator6,
            this.Poll,
            this.toolStripSeparator5,
            this.EnableTemporary,
            this.DisableTemporary,
            this.toolStripSeparator1,
            this.EnablePermanent,
            this.DisablePermanent});
            this.cmNMEA.Name = "cmNMEA";
            this.cmNMEA.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmNMEA.ShowImageMargin = false;
            this.cmNMEA.Size = new System.Drawing.Size(147, 154);
            // 
            // OwnWindow
            // 
            this.OwnWindow.Name = "OwnWindow";
            this.OwnWindow.Size = new System.Drawing.Size(146, 22);
            this.OwnWindow.Text = "Own window";
            this.OwnWindow.Click += new System.EventHandler(this.OwnWindow_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(143, 6);
            // 
            // Poll
            // 
            this.Poll.Name = "Poll";
            this.Poll.Size = new System.Drawing.Size(146, 22);
            this.Poll.Text = "Poll";
            this.Poll.Click += new System.EventHandler(this.PollNMEA_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(143, 6);
            // 
            // EnableTemporary
            // 
            this.EnableTemporary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EnableTemporary.Name = "EnableTemporary";
            this.EnableTemporary.Size = new System.Drawing.Size(146, 22);
            this.EnableTemporary.Text = "Enable (temporary)";
            this.EnableTemporary.Click += new System.EventHandler(this.EnableTemporary_Click);
            // 
            // DisableTemporary
            // 
            this.DisableTemporary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DisableTemporary.Name = "DisableTemporary";
            this.DisableTemporary.Size = new System.Drawing.Size(146, 22);
            this.DisableTemporary.Text = "Disable (temporary)";
            this.DisableTemporary.Click += new System.EventHandler(this.DisableTemporary_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // EnablePermanent
            // 
            this.EnablePermanent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EnablePermanent.Name = "EnablePermanent";
            this.EnablePermanent.Size = new System.Drawing.Size(146, 22);
            this.EnablePermanent.Text = "Enable (permanent)";
            this.EnablePermanent.Click += new System.EventHandler(this.EnablePermanent_Click);
            // 
            // DisablePermanent
            // 
            this.DisablePermanent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DisablePermanent.Name = "DisablePermanent";
            this.DisablePermanent.Size = new System.Drawing.Size(146, 22);
            this.DisablePermanent.Text = "Disable (permanent)";
            this.DisablePermanent.Click += new System.EventHandler(this.DisablePermanent_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label16.Location = new System.Drawing.Point(176, 96);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(45, 13);
            this.label16.TabIndex = 78;
            this.label16.Text = "Free [%]";
            // 
            // tbInfoTrackpointsFree
            // 
            this.tbInfoTrackpointsFree.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoTrackpointsFree.Location = new System.Drawing.Point(227, 93);
            this.tbInfoTrackpointsFree.Name = "tbInfoTrackpointsFree";
            this.tbInfoTrackpointsFree.ReadOnly = true;
            this.tbInfoTrackpointsFree.Size = new System.Drawing.Size(74, 20);
            this.tbInfoTrackpointsFree.TabIndex = 79;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.internalToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(767, 24);
            this.menuStrip1.TabIndex = 85;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.trackToolToolStripMenuItem1,
            this.waypointToolToolStripMenuItem1,
            this.screenDumpTooToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // trackToolToolStripMenuItem1
            // 
            this.trackToolToolStripMenuItem1.Name = "trackToolToolStripMenuItem1";
            this.trackToolToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.trackToolToolStripMenuItem1.Text = "Track Tool...";
            this.trackToolToolStripMenuItem1.Click += new System.EventHandler(this.trackToolToolStripMenuItem_Click);
            // 
            // waypointToolToolStripMenuItem1
            // 
            this.waypointToolToolStripMenuItem1.Name = "waypointToolToolStripMenuItem1";
            this.waypointToolToolStripMenuItem1.Size = new System.Drawing.Size(172, 22);
            this.waypointToolToolStripMenuItem1.Text = "Waypoint Tool...";
            this.waypointToolToolStripMenuItem1.Click += new System.EventHandler(this.BtnPoiForm_Click);
            // 
            // screenDumpTooToolStripMenuItem
            // 
            this.screenDumpTooToolStripMenuItem.Name = "screenDumpTooToolStripMenuItem";
            this.screenDumpTooToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.screenDumpTooToolStripMenuItem.Text = "Screen Dump Tool...";
            this.screenDumpTooToolStripMenuItem.Click += new System.EventHandler(this.screenDumpToolToolStripMenuItem_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userLogSettingsToolStripMenuItem,
            this.navigationSettingsToolStripMenuItem1,
            this.sBASSettingsToolStripMenuItem1,
            this.toolStripSeparator2,
            this.btnFirmwareUpgrade,
            this.toolStripSeparator4,
            this.commandToolToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.deviceToolStripMenuItem.Text = "Device";
            // 
            // userLogSettingsToolStripMenuItem
            // 
            this.userLogSettingsToolStripMenuItem.Name = "userLogSettingsToolStripMenuItem";
            this.userLogSettingsToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.userLogSettingsToolStripMenuItem.Text = "User Log Settings...";
            this.userLogSettingsToolStripMenuItem.Click += new System.EventHandler(this.BtnLogForm_Click);
            // 
            // navigationSettingsToolStripMenuItem1
            // 
            this.navigationSettingsToolStripMenuItem1.Name = "navigationSettingsToolStripMenuItem1";
            this.navigationSettingsToolStripMenuItem1.Size = new System.Drawing.Size(179, 22);
            this.navigationSettingsToolStripMenuItem1.Text = "Navigation Settings...";
            this.navigationSettingsToolStripMenuItem1.Click += new System.EventHandler(this.navigationSettingsToolStripMenuItem_Click);
            // 
            // sBASSettingsToolStripMenuItem1
            // 
            this.sBASSettingsToolStripMenuItem1.Name = "sBASSettingsToolStripMenuItem1";
            this.sBASSettingsToolStripMenuItem1.Size = new System.Drawing.Size(179, 22);
            this.sBASSettingsToolStripMenuItem1.Text = "SBAS Settings...";
            this.sBASSettingsToolStripMenuItem1.Click += new System.EventHandler(this.sBASSettingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(176, 6);
            // 
            // btnFirmwareUpgrade
            // 
            this.btnFirmwareUpgrade.Name = "btnFirmwareUpgrade";
            this.btnFirmwareUpgrade.Size = new System.Drawing.Size(179, 22);
            this.btnFirmwareUpgrade.Text = "Firmware Upgrade...";
            this.btnFirmwareUpgrade.Click += new System.EventHandler(this.btnFirmwareUpgrade_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(176, 6);
            // 
            // commandToolToolStripMenuItem
            // 
            this.commandToolToolStripMenuItem.Name = "commandToolToolStripMenuItem";
            this.commandToolToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.commandToolToolStripMenuItem.Text = "Command Tool...";
            this.commandToolToolStripMenuItem.Click += new System.EventHandler(this.commandToolToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // internalToolStripMenuItem
            // 
            this.internalToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.commandModeToolStripMenuItem,
            this.nMEAModeToolStripMenuItem,
            this.toolStripSeparator3,
            this.uTMTestToolStripMenuItem});
            this.internalToolStripMenuItem.Name = "internalToolStripMenuItem";
            this.internalToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.internalToolStripMenuItem.Text = "Internal";
            // 
            // commandModeToolStripMenuItem
            // 
            this.commandModeToolStripMenuItem.Name = "commandModeToolStripMenuItem";
            this.commandModeToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.commandModeToolStripMenuItem.Text = "Command Mode";
            this.commandModeToolStripMenuItem.Click += new System.EventHandler(this.BtnCommandMode_Click);
            // 
            // nMEAModeToolStripMenuItem
            // 
            this.nMEAModeToolStripMenuItem.Name = "nMEAModeToolStripMenuItem";
            this.nMEAModeToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.nMEAModeToolStripMenuItem.Text = "NMEA Mode";
            this.nMEAModeToolStripMenuItem.Click += new System.EventHandler(this.BtnGpsMode_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(147, 6);
            // 
            // uTMTestToolStripMenuItem
            // 
            this.uTMTestToolStripMenuItem.Name = "uTMTestToolStripMenuItem";
            this.uTMTestToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.uTMTestToolStripMenuItem.Text = "UTM Test...";
            this.uTMTestToolStripMenuItem.Click += new System.EventHandler(this.UTMTest_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnReleaseNotes,
            this.TsBtnAbout});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // btnReleaseNotes
            // 
            this.btnReleaseNotes.Name = "btnReleaseNotes";
            this.btnReleaseNotes.Size = new System.Drawing.Size(143, 22);
            this.btnReleaseNotes.Text = "Release Notes";
            this.btnReleaseNotes.Click += new System.EventHandler(this.btnReleaseNotes_Click);
            // 
            // TsBtnAbout
            // 
            this.TsBtnAbout.Name = "TsBtnAbout";
            this.TsBtnAbout.Size = new System.Drawing.Size(143, 22);
            this.TsBtnAbout.Text = "About...";
            this.TsBtnAbout.Click += new System.EventHandler(this.TsBtnAbout_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(12, 20);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.labLogOverflow);
            this.groupBox1.Controls.Add(this.tbInfoTrackpointsUsed);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.pbLog);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.tbInfoUsed);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.tbInfoLogEnd);
            this.groupBox1.Controls.Add(this.tbInfoLogStart);
            this.groupBox1.Controls.Add(this.tbInfoAreaStart);
            this.groupBox1.Controls.Add(this.tbInfoAreaEnd);
            this.groupBox1.Controls.Add(this.tbInfoCapacity);
            this.groupBox1.Controls.Add(this.tbInfoTrackpointsFree);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Location = new System.Drawing.Point(447, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(308, 167);
            this.groupBox1.TabIndex = 86;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Log On Device";
            // 
            // labLogOverflow
            // 
            this.labLogOverflow.AutoSize = true;
            this.labLogOverflow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labLogOverflow.ForeColor = System.Drawing.Color.Red;
            this.labLogOverflow.Location = new System.Drawing.Point(6, 126);
            this.labLogOverflow.Name = "labLogOverflow";
            this.labLogOverflow.Size = new System.Drawing.Size(68, 13);
            this.labLogOverflow.TabIndex = 85;
            this.labLogOverflow.Text = "OVERFLOW";
            // 
            // tbInfoTrackpointsUsed
            // 
            this.tbInfoTrackpointsUsed.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbInfoTrackpointsUsed.Location = new System.Drawing.Point(75, 93);
            this.tbInfoTrackpointsUsed.Name = "tbInfoTrackpointsUsed";
            this.tbInfoTrackpointsUsed.ReadOnly = true;
            this.tbInfoTrackpointsUsed.Size = new System.Drawing.Size(74, 20);
            this.tbInfoTrackpointsUsed.TabIndex = 84;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label15.Location = new System.Drawing.Point(6, 96);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(49, 13);
            this.label15.TabIndex = 83;
            this.label15.Text = "Used [%]";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(224, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(63, 13);
            this.label10.TabIndex = 82;
            this.label10.Text = "Trackpoints";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(148, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 13);
            this.label8.TabIndex = 81;
            this.label8.Text = "End Address";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(72, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 13);
            this.label7.TabIndex = 80;
            this.label7.Text = "Start Address";
            // 
            // pbLog
            // 
            this.pbLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pbLog.Location = new System.Drawing.Point(6, 142);
            this.pbLog.Name = "pbLog";
            this.pbLog.Size = new System.Drawing.Size(296, 19);
            this.pbLog.TabIndex = 36;
            this.pbLog.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tabControl1);
            this.groupBox3.Location = new System.Drawing.Point(227, 27);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(214, 167);
            this.groupBox3.TabIndex = 88;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Device Information";
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(6, 19);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(205, 147);
            this.tabControl1.TabIndex = 36;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.btnSetDeviceName);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.btnSetDeviceInfo);
            this.tabPage1.Controls.Add(this.tbInfoInfo);
            this.tabPage1.Controls.Add(this.tbInfoDevice);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(197, 118);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Name";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnSetDeviceName
            // 
            this.btnSetDeviceName.Location = new System.Drawing.Point(48, 29);
            this.btnSetDeviceName.Name = "btnSetDeviceName";
            this.btnSetDeviceName.Size = new System.Drawing.Size(75, 23);
            this.btnSetDeviceName.TabIndex = 35;
            this.btnSetDeviceName.Text = "Set Name";
            this.btnSetDeviceName.UseVisualStyleBackColor = true;
            this.btnSetDeviceName.Click += new System.EventHandler(this.BtnSetDeviceName_Click);
            // 
            // btnSetDeviceInfo
            // 
            this.btnSetDeviceInfo.Location = new System.Drawing.Point(48, 87);
            this.btnSetDeviceInfo.Name = "btnSetDeviceInfo";
            this.btnSetDeviceInfo.Size = new System.Drawing.Size(75, 23);
            this.btnSetDeviceInfo.TabIndex = 34;
            this.btnSetDeviceInfo.Text = "Set Info";
            this.btnSetDeviceInfo.UseVisualStyleBackColor = true;
            this.btnSetDeviceInfo.Click += new System.EventHandler(this.BtnSetDeviceInfo_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tbInfoSerial);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.tbInfoLogVersion);
            this.tabPage2.Controls.Add(this.tbInfoHwVersion);
            this.tabPage2.Controls.Add(this.tbInfoMemoryID);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.tbInfoSwVersion);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(197, 118);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Infos";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnGuessComPort);
            this.groupBox4.Controls.Add(this.btnRefreshComPorts);
            this.groupBox4.Controls.Add(this.cbComPort);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.cbComSpeed);
            this.groupBox4.Controls.Add(this.btnOpen);
            this.groupBox4.Controls.Add(this.btnClose);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Location = new System.Drawing.Point(12, 27);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(209, 167);
            this.groupBox4.TabIndex = 89;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Serial Port Parameters";
            // 
            // btnGuessComPort
            // 
            this.btnGuessComPort.Location = new System.Drawing.Point(71, 19);
            this.btnGuessComPort.Name = "btnGuessComPort";
            this.btnGuessComPort.Size = new System.Drawing.Size(59, 23);
            this.btnGuessComPort.TabIndex = 11;
            this.btnGuessComPort.Text = "Guess";
            this.btnGuessComPort.UseVisualStyleBackColor = true;
            this.btnGuessComPort.Click += new System.EventHandler(this.btnGuessComPort_Click);
            // 
            // btnRefreshComPorts
            // 
            this.btnRefreshComPorts.Location = new System.Drawing.Point(6, 19);
            this.btnRefreshComPorts.Name = "btnRefreshComPorts";
            this.btnRefreshComPorts.Size = new System.Drawing.Size(59, 23);
            this.btnRefreshComPorts.TabIndex = 10;
            this.btnRefreshComPorts.Text = "Refresh";
            this.btnRefreshComPorts.UseVisualStyleBackColor = true;
            this.btnRefreshComPorts.Click += new System.EventHandler(this.btnRefreshComPorts_Click);
            // 
            // cbComPort
            // 
            this.cbComPort.FormattingEnabled = true;
            this.cbComPort.Location = new System.Drawing.Point(77, 54);
            this.cbComPort.Name = "cbComPort";
            this.cbComPort.Size = new System.Drawing.Size(124, 21);
            this.cbComPort.TabIndex = 7;
            this.cbComPort.SelectedIndexChanged += new System.EventHandler(this.cbComPort_SelectedIndexChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.splitContainer2);
            this.groupBox6.Location = new System.Drawing.Point(12, 200);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(743, 301);
            this.groupBox6.TabIndex = 91;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "NMEA Sentences";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(3, 16);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.tvNmea);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.nmeaRMC1);
            this.splitContainer2.Size = new System.Drawing.Size(737, 282);
            this.splitContainer2.SplitterDistance = 139;
            this.splitContainer2.TabIndex = 94;
            // 
            // tvNmea
            // 
            this.tvNmea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvNmea.FullRowSelect = true;
            this.tvNmea.HideSelection = false;
            this.tvNmea.Location = new System.Drawing.Point(0, 0);
            this.tvNmea.Name = "tvNmea";
            this.tvNmea.Size = new System.Drawing.Size(139, 282);
            this.tvNmea.TabIndex = 91;
            this.tvNmea.DoubleClick += new System.EventHandler(this.tvNmea_DoubleClick);
            this.tvNmea.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TvNmeaSelectedIndexChanged);
            this.tvNmea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TvNmea_MouseDown);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 504);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(767, 22);
            this.statusStrip1.TabIndex = 90;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // labStatus
            // 
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // nmeaRMC1
            // 
            this.nmeaRMC1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.nmeaRMC1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nmeaRMC1.Location = new System.Drawing.Point(0, 0);
            this.nmeaRMC1.Name = "nmeaRMC1";
            this.nmeaRMC1.Size = new System.Drawing.Size(594, 282);
            this.nmeaRMC1.TabIndex = 93;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(767, 526);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.Text = "FENVERIA - WSG-1000 Tool";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.cmNMEA.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLog)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
