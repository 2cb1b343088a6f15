using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace FENVERIA
{
    public partial class TrackForm : Form
    {
        /// <summary>
        /// Open and add-file items share BtnOpenFile_Click, so it must tell them apart by sender.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmsRightButton = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmdDeleteSelectedPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdSplitTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.photoToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.trDisplay = new FENVERIA.TrDisplay();
            this.btnTimestampCorrection = new System.Windows.Forms.Button();
            this.btnFilter = new System.Windows.Forms.Button();
            this.btnAddItpBefore = new System.Windows.Forms.Button();
            this.dgvTrack = new System.Windows.Forms.DataGridView();
            this.btnAddItpAfter = new System.Windows.Forms.Button();
            this.btnDeleteSelectedPoints = new System.Windows.Forms.Button();
            this.btnSelectWaypoints = new System.Windows.Forms.Button();
            this.btnDeselectAll = new System.Windows.Forms.Button();
            this.tbSelectedPoints = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tsStatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.tbPushPoints = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbMovingTime = new System.Windows.Forms.TextBox();
            this.tbDuration = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbRestingTime = new System.Windows.Forms.TextBox();
            this.tbAltDown = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbAltMin = new System.Windows.Forms.TextBox();
            this.tbAltUp = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbAltMax = new System.Windows.Forms.TextBox();
            this.tbDistance = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbSpeedMin = new System.Windows.Forms.TextBox();
            this.tbEndDate = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbSpeedMax = new System.Windows.Forms.TextBox();
            this.tbStartDate = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbExportDate = new System.Windows.Forms.TextBox();
            this.tbPoints = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbTrackNo = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tbTempMin = new System.Windows.Forms.TextBox();
            this.tbTempMax = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tbSpeedNetto = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.tbSpeedBrutto = new System.Windows.Forms.TextBox();
            this.tbPressureMin = new System.Windows.Forms.TextBox();
            this.tbPressureMax = new System.Windows.Forms.TextBox();
            this.tbFormat = new System.Windows.Forms.TextBox();
            this.labFormat = new System.Windows.Forms.Label();
            this.tbFile = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.tbNumTracks = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.tbVelocityMin = new System.Windows.Forms.TextBox();
            this.tbVelocityMax = new System.Windows.Forms.TextBox();
            this.tbIntervalMin = new System.Windows.Forms.TextBox();
            this.tbIntervalMax = new System.Windows.Forms.TextBox();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.tbCommentRemaining = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.tbTZ = new System.Windows.Forms.MaskedTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label32 = new System.Windows.Forms.Label();
            this.tbHeartRateMax = new System.Windows.Forms.TextBox();
            this.tbHeartRateMin = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tbVertVelocityMax = new System.Windows.Forms.TextBox();
            this.tbVertVelocityMin = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.tbVertSpeedMax = new System.Windows.Forms.TextBox();
            this.tbVertSpeedMin = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.tbVertDistMax = new System.Windows.Forms.TextBox();
            this.tbVertDistMin = new System.Windows.Forms.TextBox();
            this.tbVdopMax = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.tbSivMax = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.tbSivMin = new System.Windows.Forms.TextBox();
            this.tbVdopMin = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tbHdopMax = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbHdopMin = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.tbPauseCount = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.tbAltCalcMethod = new System.Windows.Forms.TextBox();
            this.tbPdopMax = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tbPdopMin = new System.Windows.Forms.TextBox();
            this.tbEndPoint = new System.Windows.Forms.TextBox();
            this.tbStartPoint = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.avGMControl1 = new FENVERIA.AvGMControl();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.zg1 = new AvZedGraphControl();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnReadFromDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.btnReadTrackFile = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAddTrackFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClearDataOnDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mbDeleteCurrentTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSaveTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSaveAsTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFileSaveAsAllTracks = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mbSaveAllTracksAsFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cbPosFormat = new System.Windows.Forms.ToolStripComboBox();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mbAutoSplit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mbSelectAllWaypoints = new System.Windows.Forms.ToolStripMenuItem();
            this.mbDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mbDeleteSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mbFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mbAddITPBefore = new System.Windows.Forms.ToolStripMenuItem();
            this.mbAddITPAfter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mbTimestampCorrection = new System.Windows.Forms.ToolStripMenuItem();
            this.photoToolToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.createKMZFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createKMZFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnGuessTimezoneForTrack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mbChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.mbShowGoogleMaps = new System.Windows.Forms.ToolStripMenuItem();
            this.dataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mbAddHeartRateData = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsRightButton.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrack)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();

            // 
            // cmsRightButton
            // 
            this.cmsRightButton.Items.AddRange(new ToolStripItem[] {
												this.cmdDeleteSelectedPoints,
												this.toolStripSeparator5,
												this.cmdSplitTrack});
            this.cmsRightButton.Name = "cmsRightButton";
            this.cmsRightButton.RenderMode = ToolStripRenderMode.System;
            this.cmsRightButton.ShowImageMargin = false;
            this.cmsRightButton.Size = new System.Drawing.Size(156, 54);
            this.cmsRightButton.Text = "Track actions";
            // 
            // cmdDeleteSelectedPoints
            // 
            this.cmdDeleteSelectedPoints.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.cmdDeleteSelectedPoints.Name = "cmdDeleteSelectedPoints";
            this.cmdDeleteSelectedPoints.Size = new System.Drawing.Size(155, 22);
            this.cmdDeleteSelectedPoints.Text = "Delete selected points";
            this.cmdDeleteSelectedPoints.ToolTipText = "Delete selected track points";
            this.cmdDeleteSelectedPoints.Click += new System.EventHandler(this.BtnDeleteSelectedPoints_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(152, 6);
            // 
            // cmdSplitTrack
            // 
            this.cmdSplitTrack.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.cmdSplitTrack.Name = "cmdSplitTrack";
            this.cmdSplitTrack.Size = new System.Drawing.Size(155, 22);
            this.cmdSplitTrack.Text = "Split track";
            this.cmdSplitTrack.ToolTipText = "Split track (current point is first point of new track)";
            this.cmdSplitTrack.Click += new System.EventHandler(this.BtnSplitTrack_Click);
            // 
            // photoToolToolStripMenuItem
            // 
            this.photoToolToolStripMenuItem.Name = "photoToolToolStripMenuItem";
            this.photoToolToolStripMenuItem.Size = new System.Drawing.Size(82, 21);
            this.photoToolToolStripMenuItem.Text = "Photo Tool...";
            this.photoToolToolStripMenuItem.Click += new System.EventHandler(this.BtnPhotoTool_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) |
                                                            AnchorStyles.Left)
                                                           | AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.trDisplay);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnTimestampCorrection);
            this.splitContainer1.Panel2.Controls.Add(this.btnFilter);
            this.splitContainer1.Panel2.Controls.Add(this.btnAddItpBefore);
            this.splitContainer1.Panel2.Controls.Add(this.dgvTrack);
            this.splitContainer1.Panel2.Controls.Add(this.btnAddItpAfter);
            this.splitContainer1.Panel2.Controls.Add(this.btnDeleteSelectedPoints);
            this.splitContainer1.Panel2.Controls.Add(this.btnSelectWaypoints);
            this.splitContainer1.Panel2.Controls.Add(this.btnDeselectAll);
            this.splitContainer1.Panel2.Controls.Add(this.tbSelectedPoints);
            this.splitContainer1.Panel2.Controls.Add(this.label34);
            this.splitContainer1.Size = new System.Drawing.Size(902, 472);
            this.splitContainer1.SplitterDistance = 260;
            this.splitContainer1.TabIndex = 36;
            // 
            // trDisplay
            // 
            this.trDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trDisplay.Location = new System.Drawing.Point(0, 0);
            this.trDisplay.Name = "trDisplay";
            this.trDisplay.Size = new System.Drawing.Size(902, 260);
            this.trDisplay.TabIndex = 36;
            this.trDisplay.Text = "trDisplay1";
            // 
            // btnTimestampCorrection
            // 
            this.btnTimestampCorrection.Location = new System.Drawing.Point(416, 3);
            this.btnTimestampCorrection.Name = "btnTimestampCorrection";
            this.btnTimestampCorrection.Size = new System.Drawing.Size(98, 23);
            this.btnTimestampCorrection.TabIndex = 105;
            this.btnTimestampCorrection.Text = "Timestamp Corr.";
            this.btnTimestampCorrection.UseVisualStyleBackColor = true;
            this.btnTimestampCorrection.Click += new System.EventHandler(this.btnTimestampCorrection_Click);
            // 
            // btnFilter
            // 
            this.btnFilter.Location = new System.Drawing.Point(199, 3);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(75, 23);
            this.btnFilter.TabIndex = 104;
            this.btnFilter.Text = "Filter...";
            this.btnFilter.UseVisualStyleBackColor = true;
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnAddItpBefore
            // 
            this.btnAddItpBefore.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnAddItpBefore.Location = new System.Drawing.Point(628, 3);
            this.btnAddItpBefore.Name = "btnAddItpBefore";
            this.btnAddItpBefore.Size = new System.Drawing.Size(91, 23);
            this.btnAddItpBefore.TabIndex = 85;
            this.btnAddItpBefore.Text = "Add ITP Before";
            this.btnAddItpBefore.UseVisualStyleBackColor = true;
            this.btnAddItpBefore.Click += new System.EventHandler(this.BtnAddItpBefore_Click);
            // 
            // dgvTrack
            // 
            this.dgvTrack.AllowUserToAddRows = false;
            this.dgvTrack.AllowUserToOrderColumns = true;
            this.dgvTrack.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) |
                                                     AnchorStyles.Left)
                                                    | AnchorStyles.Right)));
            this.dgvTrack.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTrack.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvTrack.Location = new System.Drawing.Point(0, 31);
            this.dgvTrack.Name = "dgvTrack";
            this.dgvTrack.RowTemplate.Height = 24;
            this.dgvTrack.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTrack.Size = new System.Drawing.Size(902, 177);
            this.dgvTrack.TabIndex = 97;
            this.dgvTrack.CellValueChanged += new DataGridViewCellEventHandler(this.dgvTrack_CellValueChanged);
            this.dgvTrack.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dgvTrack_CellMouseClick);
            this.dgvTrack.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvTrack_CellDoubleClick);
            this.dgvTrack.ColumnHeaderMouseClick +=
                new DataGridViewCellMouseEventHandler(this.dgvTrack_ColumnHeaderMouseClick);
            this.dgvTrack.PreviewKeyDown += new PreviewKeyDownEventHandler(this.dgvTrack_PreviewKeyDown);
            this.dgvTrack.ColumnDisplayIndexChanged +=
                new DataGridViewColumnEventHandler(this.dgvTrack_ColumnDisplayIndexChanged);
            this.dgvTrack.CellClick += new DataGridViewCellEventHandler(this.dgvTrack_CellClick);
            this.dgvTrack.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvTrack_KeyDown);
            this.dgvTrack.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvTrack_KeyPress);
            this.dgvTrack.SelectionChanged += new System.EventHandler(this.dgvTrack_SelectionChanged);
            this.dgvTrack.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgvTrack_KeyUp);

            // 
            // btnAddItpAfter
            // 
            this.btnAddItpAfter.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnAddItpAfter.Location = new System.Drawing.Point(532, 3);
            this.btnAddItpAfter.Name = "btnAddItpAfter";
            this.btnAddItpAfter.Size = new System.Drawing.Size(91, 23);
            this.btnAddItpAfter.TabIndex = 84;
            this.btnAddItpAfter.Text = "Add ITP After";
            this.btnAddItpAfter.UseVisualStyleBackColor = true;
            this.btnAddItpAfter.Click += new System.EventHandler(this.BtnAddItpAfter_Click);
            // 
            // btnDeleteSelectedPoints
            // 
            this.btnDeleteSelectedPoints.Location = new System.Drawing.Point(290, 3);
            this.btnDeleteSelectedPoints.Name = "btnDeleteSelectedPoints";
            this.btnDeleteSelectedPoints.Size = new System.Drawing.Size(103, 23);
            this.btnDeleteSelectedPoints.TabIndex = 83;
            this.btnDeleteSelectedPoints.Text = "Delete Selected";
            this.btnDeleteSelectedPoints.UseVisualStyleBackColor = true;
            this.btnDeleteSelectedPoints.Click += new System.EventHandler(this.BtnDeleteSelectedPoints_Click);
            // 
            // btnSelectWaypoints
            // 
            this.btnSelectWaypoints.Location = new System.Drawing.Point(3, 3);
            this.btnSelectWaypoints.Name = "btnSelectWaypoints";
            this.btnSelectWaypoints.Size = new System.Drawing.Size(88, 23);
            this.btnSelectWaypoints.TabIndex = 54;
            this.btnSelectWaypoints.Text = "Select all WPs";
            this.btnSelectWaypoints.UseVisualStyleBackColor = true;
            this.btnSelectWaypoints.Click += new System.EventHandler(this.BtnSelectWaypoints_Click);
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.Location = new System.Drawing.Point(97, 3);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new System.Drawing.Size(88, 23);
            this.btnDeselectAll.TabIndex = 70;
            this.btnDeselectAll.Text = "Deselect All";
            this.btnDeselectAll.UseVisualStyleBackColor = true;
            this.btnDeselectAll.Click += new System.EventHandler(this.BtnDeselectAll_Click);
            // 
            // tbSelectedPoints
            // 
            this.tbSelectedPoints.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.tbSelectedPoints.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbSelectedPoints.Location = new System.Drawing.Point(838, 5);
            this.tbSelectedPoints.Name = "tbSelectedPoints";
            this.tbSelectedPoints.ReadOnly = true;
            this.tbSelectedPoints.Size = new System.Drawing.Size(60, 20);
            this.tbSelectedPoints.TabIndex = 82;
            // 
            // label34
            // 
            this.label34.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(752, 8);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(81, 13);
            this.label34.TabIndex = 81;
            this.label34.Text = "Selected Points";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
															   this.tsProgressBar,
															   this.tsStatusText});
            this.statusStrip1.Location = new System.Drawing.Point(0, 778);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1349, 22);
            this.statusStrip1.TabIndex = 37;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsProgressBar
            // 
            this.tsProgressBar.Name = "tsProgressBar";
            this.tsProgressBar.Size = new System.Drawing.Size(300, 16);
            // 
            // tsStatusText
            // 
            this.tsStatusText.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tsStatusText.Name = "tsStatusText";
            this.tsStatusText.Size = new System.Drawing.Size(0, 17);
            this.tsStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPushPoints
            // 
            this.tbPushPoints.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbPushPoints.Location = new System.Drawing.Point(196, 79);
            this.tbPushPoints.Name = "tbPushPoints";
            this.tbPushPoints.ReadOnly = true;
            this.tbPushPoints.Size = new System.Drawing.Size(48, 20);
            this.tbPushPoints.TabIndex = 16;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 42);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(68, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "Moving Time";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(137, 82);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Waypoints";
            // 
            // tbMovingTime
            // 
            this.tbMovingTime.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbMovingTime.Location = new System.Drawing.Point(72, 39);
            this.tbMovingTime.Name = "tbMovingTime";
            this.tbMovingTime.ReadOnly = true;
            this.tbMovingTime.Size = new System.Drawing.Size(86, 20);
            this.tbMovingTime.TabIndex = 18;
            // 
            // tbDuration
            // 
            this.tbDuration.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbDuration.Location = new System.Drawing.Point(536, 57);
            this.tbDuration.Name = "tbDuration";
            this.tbDuration.ReadOnly = true;
            this.tbDuration.Size = new System.Drawing.Size(95, 20);
            this.tbDuration.TabIndex = 14;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 64);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(63, 13);
            this.label10.TabIndex = 19;
            this.label10.Text = "Pause Time";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(486, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Duration";
            // 
            // tbRestingTime
            // 
            this.tbRestingTime.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbRestingTime.Location = new System.Drawing.Point(72, 61);
            this.tbRestingTime.Name = "tbRestingTime";
            this.tbRestingTime.ReadOnly = true;
            this.tbRestingTime.Size = new System.Drawing.Size(86, 20);
            this.tbRestingTime.TabIndex = 20;
            // 
            // tbAltDown
            // 
            this.tbAltDown.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbAltDown.Location = new System.Drawing.Point(700, 57);
            this.tbAltDown.Name = "tbAltDown";
            this.tbAltDown.ReadOnly = true;
            this.tbAltDown.Size = new System.Drawing.Size(86, 20);
            this.tbAltDown.TabIndex = 12;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(210, 38);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(42, 13);
            this.label11.TabIndex = 21;
            this.label11.Text = "Altitude";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(632, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Alt. Down";
            // 
            // tbAltMin
            // 
            this.tbAltMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbAltMin.Location = new System.Drawing.Point(283, 35);
            this.tbAltMin.Name = "tbAltMin";
            this.tbAltMin.ReadOnly = true;
            this.tbAltMin.Size = new System.Drawing.Size(86, 20);
            this.tbAltMin.TabIndex = 22;
            // 
            // tbAltUp
            // 
            this.tbAltUp.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbAltUp.Location = new System.Drawing.Point(700, 35);
            this.tbAltUp.Name = "tbAltUp";
            this.tbAltUp.ReadOnly = true;
            this.tbAltUp.Size = new System.Drawing.Size(86, 20);
            this.tbAltUp.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(632, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(39, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Alt. Up";
            // 
            // tbAltMax
            // 
            this.tbAltMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbAltMax.Location = new System.Drawing.Point(375, 35);
            this.tbAltMax.Name = "tbAltMax";
            this.tbAltMax.ReadOnly = true;
            this.tbAltMax.Size = new System.Drawing.Size(86, 20);
            this.tbAltMax.TabIndex = 24;
            // 
            // tbDistance
            // 
            this.tbDistance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbDistance.Location = new System.Drawing.Point(536, 35);
            this.tbDistance.Name = "tbDistance";
            this.tbDistance.ReadOnly = true;
            this.tbDistance.Size = new System.Drawing.Size(95, 20);
            this.tbDistance.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(486, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Distance";
            // 
            // tbSpeedMin
            // 
            this.tbSpeedMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbSpeedMin.Location = new System.Drawing.Point(283, 57);
            this.tbSpeedMin.Name = "tbSpeedMin";
            this.tbSpeedMin.ReadOnly = true;
            this.tbSpeedMin.Size = new System.Drawing.Size(86, 20);
            this.tbSpeedMin.TabIndex = 26;
            // 
            // tbEndDate
            // 
            this.tbEndDate.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbEndDate.Location = new System.Drawing.Point(314, 57);
            this.tbEndDate.Name = "tbEndDate";
            this.tbEndDate.ReadOnly = true;
            this.tbEndDate.Size = new System.Drawing.Size(169, 20);
            this.tbEndDate.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(250, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "End Date";
            // 
            // tbSpeedMax
            // 
            this.tbSpeedMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbSpeedMax.Location = new System.Drawing.Point(375, 57);
            this.tbSpeedMax.Name = "tbSpeedMax";
            this.tbSpeedMax.ReadOnly = true;
            this.tbSpeedMax.Size = new System.Drawing.Size(86, 20);
            this.tbSpeedMax.TabIndex = 28;
            // 
            // tbStartDate
            // 
            this.tbStartDate.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbStartDate.Location = new System.Drawing.Point(314, 35);
            this.tbStartDate.Name = "tbStartDate";
            this.tbStartDate.ReadOnly = true;
            this.tbStartDate.Size = new System.Drawing.Size(169, 20);
            this.tbStartDate.TabIndex = 4;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(250, 82);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(63, 13);
            this.label15.TabIndex = 29;
            this.label15.Text = "Export Date";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(250, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Start Date";
            // 
            // tbExportDate
            // 
            this.tbExportDate.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbExportDate.Location = new System.Drawing.Point(314, 79);
            this.tbExportDate.Name = "tbExportDate";
            this.tbExportDate.ReadOnly = true;
            this.tbExportDate.Size = new System.Drawing.Size(169, 20);
            this.tbExportDate.TabIndex = 30;
            // 
            // tbPoints
            // 
            this.tbPoints.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbPoints.Location = new System.Drawing.Point(72, 79);
            this.tbPoints.Name = "tbPoints";
            this.tbPoints.ReadOnly = true;
            this.tbPoints.Size = new System.Drawing.Size(59, 20);
            this.tbPoints.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 82);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Trackpoints";
            // 
            // cbTrackNo
            // 
            this.cbTrackNo.FormattingEnabled = true;
            this.cbTrackNo.Location = new System.Drawing.Point(72, 57);
            this.cbTrackNo.Name = "cbTrackNo";
            this.cbTrackNo.Size = new System.Drawing.Size(87, 21);
            this.cbTrackNo.TabIndex = 32;
            this.cbTrackNo.SelectedIndexChanged += new System.EventHandler(this.cbTrackNo_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(3, 60);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(45, 13);
            this.label16.TabIndex = 31;
            this.label16.Text = "Track #";
            // 
            // tbTempMin
            // 
            this.tbTempMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbTempMin.Location = new System.Drawing.Point(283, 101);
            this.tbTempMin.Name = "tbTempMin";
            this.tbTempMin.ReadOnly = true;
            this.tbTempMin.Size = new System.Drawing.Size(86, 20);
            this.tbTempMin.TabIndex = 34;
            // 
            // tbTempMax
            // 
            this.tbTempMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbTempMax.Location = new System.Drawing.Point(375, 101);
            this.tbTempMax.Name = "tbTempMax";
            this.tbTempMax.ReadOnly = true;
            this.tbTempMax.Size = new System.Drawing.Size(86, 20);
            this.tbTempMax.TabIndex = 36;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(3, 90);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(67, 13);
            this.label20.TabIndex = 37;
            this.label20.Text = "Speed Netto";
            // 
            // tbSpeedNetto
            // 
            this.tbSpeedNetto.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbSpeedNetto.Location = new System.Drawing.Point(72, 87);
            this.tbSpeedNetto.Name = "tbSpeedNetto";
            this.tbSpeedNetto.ReadOnly = true;
            this.tbSpeedNetto.Size = new System.Drawing.Size(86, 20);
            this.tbSpeedNetto.TabIndex = 38;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(3, 112);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(69, 13);
            this.label19.TabIndex = 39;
            this.label19.Text = "Speed Brutto";
            // 
            // tbSpeedBrutto
            // 
            this.tbSpeedBrutto.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbSpeedBrutto.Location = new System.Drawing.Point(72, 109);
            this.tbSpeedBrutto.Name = "tbSpeedBrutto";
            this.tbSpeedBrutto.ReadOnly = true;
            this.tbSpeedBrutto.Size = new System.Drawing.Size(86, 20);
            this.tbSpeedBrutto.TabIndex = 40;
            // 
            // tbPressureMin
            // 
            this.tbPressureMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbPressureMin.Location = new System.Drawing.Point(283, 123);
            this.tbPressureMin.Name = "tbPressureMin";
            this.tbPressureMin.ReadOnly = true;
            this.tbPressureMin.Size = new System.Drawing.Size(86, 20);
            this.tbPressureMin.TabIndex = 42;
            // 
            // tbPressureMax
            // 
            this.tbPressureMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbPressureMax.Location = new System.Drawing.Point(375, 123);
            this.tbPressureMax.Name = "tbPressureMax";
            this.tbPressureMax.ReadOnly = true;
            this.tbPressureMax.Size = new System.Drawing.Size(86, 20);
            this.tbPressureMax.TabIndex = 44;

            // 
            // tbFormat
            // 
            this.tbFormat.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbFormat.Location = new System.Drawing.Point(72, 35);
            this.tbFormat.Name = "tbFormat";
            this.tbFormat.ReadOnly = true;
            this.tbFormat.Size = new System.Drawing.Size(87, 20);
            this.tbFormat.TabIndex = 51;
            // 
            // labFormat
            // 
            this.labFormat.AutoSize = true;
            this.labFormat.Location = new System.Drawing.Point(3, 38);
            this.labFormat.Name = "labFormat";
            this.labFormat.Size = new System.Drawing.Size(39, 13);
            this.labFormat.TabIndex = 50;
            this.labFormat.Text = "Format";
            // 
            // tbFile
            // 
            this.tbFile.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbFile.Location = new System.Drawing.Point(72, 13);
            this.tbFile.Name = "tbFile";
            this.tbFile.ReadOnly = true;
            this.tbFile.Size = new System.Drawing.Size(559, 20);
            this.tbFile.TabIndex = 53;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(3, 16);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(23, 13);
            this.label24.TabIndex = 52;
            this.label24.Text = "File";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(165, 60);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(16, 13);
            this.label29.TabIndex = 71;
            this.label29.Text = "of";
            // 
            // tbNumTracks
            // 
            this.tbNumTracks.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbNumTracks.Location = new System.Drawing.Point(187, 57);
            this.tbNumTracks.Name = "tbNumTracks";
            this.tbNumTracks.ReadOnly = true;
            this.tbNumTracks.Size = new System.Drawing.Size(57, 20);
            this.tbNumTracks.TabIndex = 72;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(210, 82);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(44, 13);
            this.label31.TabIndex = 73;
            this.label31.Text = "Velocity";
            // 
            // tbVelocityMin
            // 
            this.tbVelocityMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVelocityMin.Location = new System.Drawing.Point(283, 79);
            this.tbVelocityMin.Name = "tbVelocityMin";
            this.tbVelocityMin.ReadOnly = true;
            this.tbVelocityMin.Size = new System.Drawing.Size(86, 20);
            this.tbVelocityMin.TabIndex = 74;
            // 
            // tbVelocityMax
            // 
            this.tbVelocityMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVelocityMax.Location = new System.Drawing.Point(375, 79);
            this.tbVelocityMax.Name = "tbVelocityMax";
            this.tbVelocityMax.ReadOnly = true;
            this.tbVelocityMax.Size = new System.Drawing.Size(86, 20);
            this.tbVelocityMax.TabIndex = 76;
            // 
            // tbIntervalMin
            // 
            this.tbIntervalMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbIntervalMin.Location = new System.Drawing.Point(283, 13);
            this.tbIntervalMin.Name = "tbIntervalMin";
            this.tbIntervalMin.ReadOnly = true;
            this.tbIntervalMin.Size = new System.Drawing.Size(86, 20);
            this.tbIntervalMin.TabIndex = 78;
            // 
            // tbIntervalMax
            // 
            this.tbIntervalMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbIntervalMax.Location = new System.Drawing.Point(375, 13);
            this.tbIntervalMax.Name = "tbIntervalMax";
            this.tbIntervalMax.ReadOnly = true;
            this.tbIntervalMax.Size = new System.Drawing.Size(86, 20);
            this.tbIntervalMax.TabIndex = 80;
            // 
            // tbComment
            // 
            this.tbComment.AllowDrop = true;
            this.tbComment.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                                                      | AnchorStyles.Right))));
            this.tbComment.Location = new System.Drawing.Point(690, 13);
            this.tbComment.Multiline = true;
            this.tbComment.Name = "tbComment";
            this.tbComment.ScrollBars = ScrollBars.Vertical;
            this.tbComment.Size = new System.Drawing.Size(209, 88);
            this.tbComment.TabIndex = 86;
            this.tbComment.TextChanged += new System.EventHandler(this.tbComment_TextChanged);
            this.tbComment.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbComment_KeyDown);
            this.tbComment.Leave += new System.EventHandler(this.tbComment_Leave);
            this.tbComment.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbComment_KeyPress);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(637, 15);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(51, 13);
            this.label35.TabIndex = 87;
            this.label35.Text = "Comment";
            // 
            // tbCommentRemaining
            // 
            this.tbCommentRemaining.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbCommentRemaining.Location = new System.Drawing.Point(647, 31);
            this.tbCommentRemaining.Name = "tbCommentRemaining";
            this.tbCommentRemaining.ReadOnly = true;
            this.tbCommentRemaining.Size = new System.Drawing.Size(40, 20);
            this.tbCommentRemaining.TabIndex = 90;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(165, 38);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(21, 13);
            this.label38.TabIndex = 91;
            this.label38.Text = "TZ";
            // 
            // tbTZ
            // 
            this.tbTZ.AsciiOnly = true;
            this.tbTZ.Culture = new System.Globalization.CultureInfo("");
            this.tbTZ.Location = new System.Drawing.Point(187, 35);
            this.tbTZ.Mask = "#00:00";
            this.tbTZ.Name = "tbTZ";
            this.tbTZ.Size = new System.Drawing.Size(57, 20);
            this.tbTZ.TabIndex = 92;
            this.tbTZ.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbTZ_KeyDown);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbTZ);
            this.groupBox1.Controls.Add(this.tbFile);
            this.groupBox1.Controls.Add(this.label38);
            this.groupBox1.Controls.Add(this.tbPushPoints);
            this.groupBox1.Controls.Add(this.tbCommentRemaining);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label35);
            this.groupBox1.Controls.Add(this.tbDuration);
            this.groupBox1.Controls.Add(this.tbComment);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbDistance);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbNumTracks);
            this.groupBox1.Controls.Add(this.label29);
            this.groupBox1.Controls.Add(this.tbEndDate);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbStartDate);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbPoints);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbExportDate);
            this.groupBox1.Controls.Add(this.cbTrackNo);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label24);
            this.groupBox1.Controls.Add(this.labFormat);
            this.groupBox1.Controls.Add(this.tbFormat);
            this.groupBox1.Location = new System.Drawing.Point(12, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(905, 107);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Track Information";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label32);
            this.groupBox3.Controls.Add(this.tbHeartRateMax);
            this.groupBox3.Controls.Add(this.tbHeartRateMin);
            this.groupBox3.Controls.Add(this.label28);
            this.groupBox3.Controls.Add(this.tbVertVelocityMax);
            this.groupBox3.Controls.Add(this.tbVertVelocityMin);
            this.groupBox3.Controls.Add(this.label27);
            this.groupBox3.Controls.Add(this.tbVertSpeedMax);
            this.groupBox3.Controls.Add(this.tbVertSpeedMin);
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.tbVertDistMax);
            this.groupBox3.Controls.Add(this.tbVertDistMin);
            this.groupBox3.Controls.Add(this.tbVdopMax);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.tbSivMax);
            this.groupBox3.Controls.Add(this.label30);
            this.groupBox3.Controls.Add(this.tbSivMin);
            this.groupBox3.Controls.Add(this.tbVdopMin);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.tbHdopMax);
            this.groupBox3.Controls.Add(this.tbTempMin);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.tbHdopMin);
            this.groupBox3.Controls.Add(this.tbPressureMax);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.tbPressureMin);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.tbTempMax);
            this.groupBox3.Controls.Add(this.tbPauseCount);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.tbAltCalcMethod);
            this.groupBox3.Controls.Add(this.tbPdopMax);
            this.groupBox3.Controls.Add(this.label25);
            this.groupBox3.Controls.Add(this.tbPdopMin);
            this.groupBox3.Controls.Add(this.tbEndPoint);
            this.groupBox3.Controls.Add(this.tbStartPoint);
            this.groupBox3.Controls.Add(this.label39);
            this.groupBox3.Controls.Add(this.tbMovingTime);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.tbSpeedBrutto);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.tbSpeedNetto);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.tbSpeedMax);
            this.groupBox3.Controls.Add(this.tbRestingTime);
            this.groupBox3.Controls.Add(this.tbAltDown);
            this.groupBox3.Controls.Add(this.tbSpeedMin);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label31);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.tbIntervalMax);
            this.groupBox3.Controls.Add(this.tbVelocityMin);
            this.groupBox3.Controls.Add(this.tbAltMin);
            this.groupBox3.Controls.Add(this.tbAltMax);
            this.groupBox3.Controls.Add(this.tbAltUp);
            this.groupBox3.Controls.Add(this.tbVelocityMax);
            this.groupBox3.Controls.Add(this.tbIntervalMin);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label26);
            this.groupBox3.Location = new System.Drawing.Point(12, 140);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(905, 151);
            this.groupBox3.TabIndex = 94;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Track Calculated Values";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(468, 104);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(59, 13);
            this.label32.TabIndex = 113;
            this.label32.Text = "Heart Rate";
            // 
            // tbHeartRateMax
            // 
            this.tbHeartRateMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbHeartRateMax.Location = new System.Drawing.Point(586, 101);
            this.tbHeartRateMax.Name = "tbHeartRateMax";
            this.tbHeartRateMax.ReadOnly = true;
            this.tbHeartRateMax.Size = new System.Drawing.Size(40, 20);
            this.tbHeartRateMax.TabIndex = 115;
            // 
            // tbHeartRateMin
            // 
            this.tbHeartRateMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbHeartRateMin.Location = new System.Drawing.Point(540, 101);
            this.tbHeartRateMin.Name = "tbHeartRateMin";
            this.tbHeartRateMin.ReadOnly = true;
            this.tbHeartRateMin.Size = new System.Drawing.Size(40, 20);
            this.tbHeartRateMin.TabIndex = 114;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(632, 126);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(50, 13);
            this.label28.TabIndex = 112;
            this.label28.Text = "Vert. Vel.";
            // 
            // tbVertVelocityMax
            // 
            this.tbVertVelocityMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVertVelocityMax.Location = new System.Drawing.Point(792, 123);
            this.tbVertVelocityMax.Name = "tbVertVelocityMax";
            this.tbVertVelocityMax.ReadOnly = true;
            this.tbVertVelocityMax.Size = new System.Drawing.Size(86, 20);
            this.tbVertVelocityMax.TabIndex = 111;
            // 
            // tbVertVelocityMin
            // 
            this.tbVertVelocityMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVertVelocityMin.Location = new System.Drawing.Point(700, 123);
            this.tbVertVelocityMin.Name = "tbVertVelocityMin";
            this.tbVertVelocityMin.ReadOnly = true;
            this.tbVertVelocityMin.Size = new System.Drawing.Size(86, 20);
            this.tbVertVelocityMin.TabIndex = 110;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(632, 104);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(63, 13);
            this.label27.TabIndex = 109;
            this.label27.Text = "Vert. Speed";
            // 
            // tbVertSpeedMax
            // 
            this.tbVertSpeedMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVertSpeedMax.Location = new System.Drawing.Point(792, 101);
            this.tbVertSpeedMax.Name = "tbVertSpeedMax";
            this.tbVertSpeedMax.ReadOnly = true;
            this.tbVertSpeedMax.Size = new System.Drawing.Size(86, 20);
            this.tbVertSpeedMax.TabIndex = 108;
            // 
            // tbVertSpeedMin
            // 
            this.tbVertSpeedMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVertSpeedMin.Location = new System.Drawing.Point(700, 101);
            this.tbVertSpeedMin.Name = "tbVertSpeedMin";
            this.tbVertSpeedMin.ReadOnly = true;
            this.tbVertSpeedMin.Size = new System.Drawing.Size(86, 20);
            this.tbVertSpeedMin.TabIndex = 107;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(632, 82);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(51, 13);
            this.label23.TabIndex = 106;
            this.label23.Text = "Vert. Diff.";
            // 
            // tbVertDistMax
            // 
            this.tbVertDistMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVertDistMax.Location = new System.Drawing.Point(792, 79);
            this.tbVertDistMax.Name = "tbVertDistMax";
            this.tbVertDistMax.ReadOnly = true;
            this.tbVertDistMax.Size = new System.Drawing.Size(86, 20);
            this.tbVertDistMax.TabIndex = 105;
            // 
            // tbVertDistMin
            // 
            this.tbVertDistMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVertDistMin.Location = new System.Drawing.Point(700, 79);
            this.tbVertDistMin.Name = "tbVertDistMin";
            this.tbVertDistMin.ReadOnly = true;
            this.tbVertDistMin.Size = new System.Drawing.Size(86, 20);
            this.tbVertDistMin.TabIndex = 104;
            // 
            // tbVdopMax
            // 
            this.tbVdopMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVdopMax.Location = new System.Drawing.Point(586, 57);
            this.tbVdopMax.Name = "tbVdopMax";
            this.tbVdopMax.ReadOnly = true;
            this.tbVdopMax.Size = new System.Drawing.Size(40, 20);
            this.tbVdopMax.TabIndex = 103;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(468, 82);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(66, 13);
            this.label17.TabIndex = 93;
            this.label17.Text = "Sats In View";
            // 
            // tbSivMax
            // 
            this.tbSivMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbSivMax.Location = new System.Drawing.Point(586, 79);
            this.tbSivMax.Name = "tbSivMax";
            this.tbSivMax.ReadOnly = true;
            this.tbSivMax.Size = new System.Drawing.Size(40, 20);
            this.tbSivMax.TabIndex = 99;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(210, 16);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(42, 13);
            this.label30.TabIndex = 92;
            this.label30.Text = "Interval";
            // 
            // tbSivMin
            // 
            this.tbSivMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbSivMin.Location = new System.Drawing.Point(540, 79);
            this.tbSivMin.Name = "tbSivMin";
            this.tbSivMin.ReadOnly = true;
            this.tbSivMin.Size = new System.Drawing.Size(40, 20);
            this.tbSivMin.TabIndex = 98;
            // 
            // tbVdopMin
            // 
            this.tbVdopMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbVdopMin.Location = new System.Drawing.Point(540, 57);
            this.tbVdopMin.Name = "tbVdopMin";
            this.tbVdopMin.ReadOnly = true;
            this.tbVdopMin.Size = new System.Drawing.Size(40, 20);
            this.tbVdopMin.TabIndex = 102;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(210, 126);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 13);
            this.label14.TabIndex = 91;
            this.label14.Text = "Pressure";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(210, 104);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(67, 13);
            this.label13.TabIndex = 90;
            this.label13.Text = "Temperature";
            // 
            // tbHdopMax
            // 
            this.tbHdopMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbHdopMax.Location = new System.Drawing.Point(586, 35);
            this.tbHdopMax.Name = "tbHdopMax";
            this.tbHdopMax.ReadOnly = true;
            this.tbHdopMax.Size = new System.Drawing.Size(40, 20);
            this.tbHdopMax.TabIndex = 101;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(210, 60);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(38, 13);
            this.label12.TabIndex = 89;
            this.label12.Text = "Speed";
            // 
            // tbHdopMin
            // 
            this.tbHdopMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbHdopMin.Location = new System.Drawing.Point(540, 35);
            this.tbHdopMin.Name = "tbHdopMin";
            this.tbHdopMin.ReadOnly = true;
            this.tbHdopMin.Size = new System.Drawing.Size(40, 20);
            this.tbHdopMin.TabIndex = 100;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(468, 16);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(37, 13);
            this.label18.TabIndex = 94;
            this.label18.Text = "PDOP";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(468, 38);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(38, 13);
            this.label21.TabIndex = 95;
            this.label21.Text = "HDOP";
            // 
            // tbPauseCount
            // 
            this.tbPauseCount.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbPauseCount.Location = new System.Drawing.Point(170, 61);
            this.tbPauseCount.Name = "tbPauseCount";
            this.tbPauseCount.ReadOnly = true;
            this.tbPauseCount.Size = new System.Drawing.Size(32, 20);
            this.tbPauseCount.TabIndex = 88;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(468, 60);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(37, 13);
            this.label22.TabIndex = 96;
            this.label22.Text = "VDOP";
            // 
            // tbAltCalcMethod
            // 
            this.tbAltCalcMethod.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbAltCalcMethod.Location = new System.Drawing.Point(701, 13);
            this.tbAltCalcMethod.Name = "tbAltCalcMethod";
            this.tbAltCalcMethod.ReadOnly = true;
            this.tbAltCalcMethod.Size = new System.Drawing.Size(198, 20);
            this.tbAltCalcMethod.TabIndex = 86;
            // 
            // tbPdopMax
            // 
            this.tbPdopMax.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbPdopMax.Location = new System.Drawing.Point(586, 13);
            this.tbPdopMax.Name = "tbPdopMax";
            this.tbPdopMax.ReadOnly = true;
            this.tbPdopMax.Size = new System.Drawing.Size(40, 20);
            this.tbPdopMax.TabIndex = 97;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(632, 16);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(61, 13);
            this.label25.TabIndex = 85;
            this.label25.Text = "Alt. Method";
            // 
            // tbPdopMin
            // 
            this.tbPdopMin.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbPdopMin.Location = new System.Drawing.Point(540, 13);
            this.tbPdopMin.Name = "tbPdopMin";
            this.tbPdopMin.ReadOnly = true;
            this.tbPdopMin.Size = new System.Drawing.Size(40, 20);
            this.tbPdopMin.TabIndex = 93;
            // 
            // tbEndPoint
            // 
            this.tbEndPoint.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbEndPoint.Location = new System.Drawing.Point(141, 13);
            this.tbEndPoint.Name = "tbEndPoint";
            this.tbEndPoint.ReadOnly = true;
            this.tbEndPoint.Size = new System.Drawing.Size(61, 20);
            this.tbEndPoint.TabIndex = 84;
            // 
            // tbStartPoint
            // 
            this.tbStartPoint.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbStartPoint.Location = new System.Drawing.Point(72, 13);
            this.tbStartPoint.Name = "tbStartPoint";
            this.tbStartPoint.ReadOnly = true;
            this.tbStartPoint.Size = new System.Drawing.Size(63, 20);
            this.tbStartPoint.TabIndex = 82;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(3, 16);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(36, 13);
            this.label39.TabIndex = 81;
            this.label39.Text = "Points";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(157, 64);
            this.label26.Margin = new Padding(0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(14, 13);
            this.label26.TabIndex = 87;
            this.label26.Text = "#";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                                                            | AnchorStyles.Left)
                                                           | AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(12, 297);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.avGMControl1);
            this.splitContainer2.Size = new System.Drawing.Size(1332, 478);
            this.splitContainer2.SplitterDistance = 908;
            this.splitContainer2.TabIndex = 96;
            // 
            // avGMControl1
            // 
            this.avGMControl1.ButtonLabel = "Undock";
            this.avGMControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGMControl1.IsDocked = true;
            this.avGMControl1.Location = new System.Drawing.Point(0, 0);
            this.avGMControl1.Name = "avGMControl1";
            this.avGMControl1.Size = new System.Drawing.Size(420, 478);
            this.avGMControl1.TabIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                                                      | AnchorStyles.Right))));
            this.groupBox5.Controls.Add(this.zg1);
            this.groupBox5.Location = new System.Drawing.Point(924, 27);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(420, 264);
            this.groupBox5.TabIndex = 97;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Track Information Diagrams";
            // 
            // zg1
            // 
            this.zg1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zg1.Location = new System.Drawing.Point(3, 16);
            this.zg1.Name = "zg1";
            this.zg1.ScrollGrace = 0;
            this.zg1.ScrollMaxX = 0;
            this.zg1.ScrollMaxY = 0;
            this.zg1.ScrollMaxY2 = 0;
            this.zg1.ScrollMinX = 0;
            this.zg1.ScrollMinY = 0;
            this.zg1.ScrollMinY2 = 0;
            this.zg1.Size = new System.Drawing.Size(414, 245);
            this.zg1.TabIndex = 99;
            this.zg1.DoubleClick += new System.EventHandler(this.zg1_DoubleClick);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
															this.btnReadFromDevice,
															this.btnReadTrackFile,
															this.btnAddTrackFile,
															this.toolStripSeparator1,
															this.btnClearDataOnDevice,
															this.toolStripSeparator2,
															this.mbDeleteCurrentTrack,
															this.toolStripSeparator12,
															this.btnSaveTrack,
															this.btnSaveAsTrack,
															this.btnFileSaveAsAllTracks,
															this.toolStripSeparator6,
															this.mbSaveAllTracksAsFiles,
															this.toolStripSeparator3,
															this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 21);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // btnReadFromDevice
            // 
            this.btnReadFromDevice.Name = "btnReadFromDevice";
            this.btnReadFromDevice.Size = new System.Drawing.Size(215, 22);
            this.btnReadFromDevice.Text = "Read tracks from GPS device";
            this.btnReadFromDevice.Click += new System.EventHandler(this.BtnReadFromDevice_Click);
            // 
            // btnReadTrackFile
            // 
            this.btnReadTrackFile.Name = "btnReadTrackFile";
            this.btnReadTrackFile.Size = new System.Drawing.Size(215, 22);
            this.btnReadTrackFile.Text = "Open track file...";
            this.btnReadTrackFile.Click += new System.EventHandler(this.BtnOpenFile_Click);
            // 
            // btnAddTrackFile
            // 
            this.btnAddTrackFile.Name = "btnAddTrackFile";
            this.btnAddTrackFile.Size = new System.Drawing.Size(215, 22);
            this.btnAddTrackFile.Text = "Add track file...";
            this.btnAddTrackFile.Click += new System.EventHandler(this.BtnOpenFile_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(212, 6);
            // 
            // btnClearDataOnDevice
            // 
            this.btnClearDataOnDevice.Name = "btnClearDataOnDevice";
            this.btnClearDataOnDevice.Size = new System.Drawing.Size(215, 22);
            this.btnClearDataOnDevice.Text = "Clear tracks on GPS Device...";
            this.btnClearDataOnDevice.Click += new System.EventHandler(this.BtnClearDataOnDevice_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(212, 6);
            // 
            // mbDeleteCurrentTrack
            // 
            this.mbDeleteCurrentTrack.Name = "mbDeleteCurrentTrack";
            this.mbDeleteCurrentTrack.Size = new System.Drawing.Size(215, 22);
            this.mbDeleteCurrentTrack.Text = "Delete current track";
            this.mbDeleteCurrentTrack.Click += new System.EventHandler(this.mbDeleteCurrentTrack_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(212, 6);
            // 
            // btnSaveTrack
            // 
            this.btnSaveTrack.Name = "btnSaveTrack";
            this.btnSaveTrack.Size = new System.Drawing.Size(215, 22);
            this.btnSaveTrack.Text = "Save track(s)";
            this.btnSaveTrack.Click += new System.EventHandler(this.BtnFileSave_Click);
            // 
            // btnSaveAsTrack
            // 
            this.btnSaveAsTrack.Name = "btnSaveAsTrack";
            this.btnSaveAsTrack.Size = new System.Drawing.Size(215, 22);
            this.btnSaveAsTrack.Text = "Save current track as...";
            this.btnSaveAsTrack.Click += new System.EventHandler(this.BtnFileSaveAs_Click);
            // 
            // btnFileSaveAsAllTracks
            // 
            this.btnFileSaveAsAllTracks.Name = "btnFileSaveAsAllTracks";
            this.btnFileSaveAsAllTracks.Size = new System.Drawing.Size(215, 22);
            this.btnFileSaveAsAllTracks.Text = "Save all tracks as...";
            this.btnFileSaveAsAllTracks.Click += new System.EventHandler(this.BtnFileSaveAs_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(212, 6);
            // 
            // mbSaveAllTracksAsFiles
            // 
            this.mbSaveAllTracksAsFiles.Name = "mbSaveAllTracksAsFiles";
            this.mbSaveAllTracksAsFiles.Size = new System.Drawing.Size(215, 22);
            this.mbSaveAllTracksAsFiles.Text = "Save all tracks as files...";
            this.mbSaveAllTracksAsFiles.Click += new System.EventHandler(this.BtnSaveAllTracksAsFiles);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(212, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.closeToolStripMenuItem.Text = "Close tool";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.BtnCloseForm_Click);
            // 
            // cbPosFormat
            // 
            this.cbPosFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPosFormat.DropDownWidth = 140;
            this.cbPosFormat.Items.AddRange(new object[] {
												"Format: dd mm ss.ss",
												"Format: dd mm.mm",
												"Format: dd.dd",
												"Format: UTM",										
												"Format: MGRS/UTMREF"});
            this.cbPosFormat.Name = "cbPosFormat";
            this.cbPosFormat.Size = new System.Drawing.Size(160, 21);
            this.cbPosFormat.SelectedIndexChanged += new System.EventHandler(this.cbPosFormat_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
															 this.mbAutoSplit,
															 this.toolStripSeparator7,
															 this.mbSelectAllWaypoints,
															 this.mbDeselectAll,
															 this.toolStripSeparator10,
															 this.mbDeleteSelected,
															 this.toolStripSeparator8,
															 this.mbFilter,
															 this.toolStripSeparator9,
															 this.mbAddITPBefore,
															 this.mbAddITPAfter,
															 this.toolStripSeparator11,
															 this.mbTimestampCorrection});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 21);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // mbAutoSplit
            // 
            this.mbAutoSplit.Name = "mbAutoSplit";
            this.mbAutoSplit.Size = new System.Drawing.Size(216, 22);
            this.mbAutoSplit.Text = "Auto-Split track(s)...";
            this.mbAutoSplit.Click += new System.EventHandler(this.BtnAutoSplitTrack_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(213, 6);
            // 
            // mbSelectAllWaypoints
            // 
            this.mbSelectAllWaypoints.Name = "mbSelectAllWaypoints";
            this.mbSelectAllWaypoints.Size = new System.Drawing.Size(216, 22);
            this.mbSelectAllWaypoints.Text = "Select all waypoints";
            this.mbSelectAllWaypoints.Click += new System.EventHandler(this.BtnSelectWaypoints_Click);
            // 
            // mbDeselectAll
            // 
            this.mbDeselectAll.Name = "mbDeselectAll";
            this.mbDeselectAll.Size = new System.Drawing.Size(216, 22);
            this.mbDeselectAll.Text = "Deselect all";
            this.mbDeselectAll.Click += new System.EventHandler(this.BtnDeselectAll_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(213, 6);
            // 
            // mbDeleteSelected
            // 
            this.mbDeleteSelected.Name = "mbDeleteSelected";
            this.mbDeleteSelected.Size = new System.Drawing.Size(216, 22);
            this.mbDeleteSelected.Text = "Delete selected trackpoints";
            this.mbDeleteSelected.Click += new System.EventHandler(this.BtnDeleteSelectedPoints_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(213, 6);
            // 
            // mbFilter
            // 
            this.mbFilter.Name = "mbFilter";
            this.mbFilter.Size = new System.Drawing.Size(216, 22);
            this.mbFilter.Text = "Filter...";
            this.mbFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(213, 6);
            // 
            // mbAddITPBefore
            // 
            this.mbAddITPBefore.Name = "mbAddITPBefore";
            this.mbAddITPBefore.Size = new System.Drawing.Size(216, 22);
            this.mbAddITPBefore.Text = "Add interpolated point before";
            this.mbAddITPBefore.Click += new System.EventHandler(this.BtnAddItpBefore_Click);
            // 
            // mbAddITPAfter
            // 
            this.mbAddITPAfter.Name = "mbAddITPAfter";
            this.mbAddITPAfter.Size = new System.Drawing.Size(216, 22);
            this.mbAddITPAfter.Text = "Add interpolated point after";
            this.mbAddITPAfter.Click += new System.EventHandler(this.BtnAddItpAfter_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(213, 6);
            // 
            // mbTimestampCorrection
            // 
            this.mbTimestampCorrection.Name = "mbTimestampCorrection";
            this.mbTimestampCorrection.Size = new System.Drawing.Size(216, 22);
            this.mbTimestampCorrection.Text = "Timestamp correction...";
            this.mbTimestampCorrection.Click += new System.EventHandler(this.btnTimestampCorrection_Click);
            // 
            // photoToolToolStripMenuItem1
            // 
            this.photoToolToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
																this.createKMZFileToolStripMenuItem,
																this.createKMZFileToolStripMenuItem1,
																this.toolStripSeparator4,
																this.btnGuessTimezoneForTrack});
            this.photoToolToolStripMenuItem1.Name = "photoToolToolStripMenuItem1";
            this.photoToolToolStripMenuItem1.Size = new System.Drawing.Size(44, 21);
            this.photoToolToolStripMenuItem1.Text = "Tools";
            // 
            // createKMZFileToolStripMenuItem
            // 
            this.createKMZFileToolStripMenuItem.Name = "createKMZFileToolStripMenuItem";
            this.createKMZFileToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.createKMZFileToolStripMenuItem.Text = "Create Photo KMZ file...";
            this.createKMZFileToolStripMenuItem.Click += new System.EventHandler(this.photoToolToolStripMenuItem1_Click);
            // 
            // createKMZFileToolStripMenuItem1
            // 
            this.createKMZFileToolStripMenuItem1.Name = "createKMZFileToolStripMenuItem1";
            this.createKMZFileToolStripMenuItem1.Size = new System.Drawing.Size(193, 22);
            this.createKMZFileToolStripMenuItem1.Text = "Create KMZ File...";
            this.createKMZFileToolStripMenuItem1.Click += new System.EventHandler(this.createKMZFileToolStripMenuItem1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(190, 6);
            // 
            // btnGuessTimezoneForTrack
            // 
            this.btnGuessTimezoneForTrack.Name = "btnGuessTimezoneForTrack";
            this.btnGuessTimezoneForTrack.Size = new System.Drawing.Size(193, 22);
            this.btnGuessTimezoneForTrack.Text = "Guess timezone for track";
            this.btnGuessTimezoneForTrack.Click += new System.EventHandler(this.BtnGuessTimezoneForTrack_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(68, 21);
            this.toolStripMenuItem1.Text = "Options...";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.BtnOptions_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
													  this.fileToolStripMenuItem,
													  this.editToolStripMenuItem,
													  this.viewToolStripMenuItem,
													  this.dataToolStripMenuItem,
													  this.photoToolToolStripMenuItem1,
													  this.toolStripMenuItem1,
													  this.cbPosFormat});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(1349, 25);
            this.menuStrip1.TabIndex = 34;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
															 this.mbChooseColumns,
															 this.mbShowGoogleMaps});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 21);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // mbChooseColumns
            // 
            this.mbChooseColumns.Name = "mbChooseColumns";
            this.mbChooseColumns.Size = new System.Drawing.Size(164, 22);
            this.mbChooseColumns.Text = "Choose columns...";
            this.mbChooseColumns.Click += new System.EventHandler(this.mbChooseColumns_Click);
            // 
            // mbShowGoogleMaps
            // 
            this.mbShowGoogleMaps.Checked = true;
            this.mbShowGoogleMaps.CheckOnClick = true;
            this.mbShowGoogleMaps.CheckState = CheckState.Checked;
            this.mbShowGoogleMaps.Name = "mbShowGoogleMaps";
            this.mbShowGoogleMaps.Size = new System.Drawing.Size(164, 22);
            this.mbShowGoogleMaps.Text = "Show Google Maps";
            this.mbShowGoogleMaps.CheckedChanged += new System.EventHandler(this.mbShowGoogleMaps_CheckedChanged);
            // 
            // dataToolStripMenuItem
            // 
            this.dataToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
							 this.mbAddHeartRateData
							 });
            this.dataToolStripMenuItem.Name = "dataToolStripMenuItem";
            this.dataToolStripMenuItem.Size = new System.Drawing.Size(42, 21);
            this.dataToolStripMenuItem.Text = "Data";
            // 
            // mbAddHeartRateData
            // 
            this.mbAddHeartRateData.Name = "mbAddHeartRateData";
            this.mbAddHeartRateData.Size = new System.Drawing.Size(199, 22);
            this.mbAddHeartRateData.Text = "Import Heart Rate data...";
            this.mbAddHeartRateData.Click += new System.EventHandler(this.mbAddHeartRateData_Click);
            // 
            // TrackForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1349, 800);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupBox1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "TrackForm";
            this.Text = "Track Tool";
            this.Load += new System.EventHandler(this.TrackForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TrackForm_FormClosing);
            this.cmsRightButton.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrack)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
