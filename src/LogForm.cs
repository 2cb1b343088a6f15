/*
 * A settings dialog that keeps one UserLogSettings object, cfg, as the single source of the values
 * shown. The constructor loads cfg from the options, and UpdateFields pushes it into the thirteen
 * NumericUpDown controls. Any change to a control makes nud_ValueChanged copy all the controls
 * back into cfg. The device and file menu items replace or persist cfg, and closing the form
 * stores it in the options. Device calls run on the UI thread, and Application.DoEvents lets the
 * status label repaint between steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace FENVERIA
{
    /// <summary>
    /// Edits the device's user log settings (UserLogSettings): read from and written to the
    /// device, to and from a settings file, and kept in the program's options between sessions.
    /// </summary>
    public class LogForm : Form
    {
        /// <summary>
        /// Device handle passed in by the caller; each device handler checks IsOpen again before
        /// any call.
        /// </summary>
        WSG100Device evmetix = null;
        /// <summary>
        /// Replaced as a whole by a successful device read, changed in place by nud_ValueChanged
        /// and by FromFile.
        /// </summary>
        UserLogSettings cfg;
        /// <summary>
        /// True only while UpdateFields is setting the controls.
        /// </summary>
        bool setModeInternal = false;


        // designer stuff

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label labMode;
        private NumericUpDown nudMode;
        private GroupBox groupBox2;
        private Label labSpeedMin;
        private NumericUpDown nudSpeedMin;
        private Label labSpeedLow;
        private NumericUpDown nudSpeedLow;
        private Label labSpeedMid;
        private NumericUpDown nudSpeedMid;
        private Label labSpeedHigh;
        private NumericUpDown nudSpeedHigh;
        private Label labSpeedMax;
        private NumericUpDown nudSpeedMax;
        private GroupBox groupBox3;
        private Label labTimeMinLow;
        private NumericUpDown nudTimeMinLow;
        private Label labTimeLowMid;
        private NumericUpDown nudTimeLowMid;
        private Label labTimeMidHigh;
        private NumericUpDown nudTimeMidHigh;
        private Label labTimeHighMax;
        private NumericUpDown nudTimeHighMax;
        private GroupBox groupBox4;
        private Label labDegrees;
        private NumericUpDown nudDegrees;
        private Label labSeconds;
        private NumericUpDown nudSeconds;
        private Label labMeters;
        private NumericUpDown nudMeters;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem btnReadFromDevice;
        private ToolStripMenuItem btnWriteToDevice;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem btnFileRead;
        private ToolStripMenuItem btnFileWrite;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem btnClose;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel labStatus;


        // initialization
        public LogForm(WSG100Device evmetix)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.evmetix = evmetix;
            // As in SbasForm, the device menu items follow the state of the device at opening.
            this.btnWriteToDevice.Enabled = evmetix.IsOpen();
            this.btnReadFromDevice.Enabled = evmetix.IsOpen();

            // The form starts with the settings kept in the options; missing keys take the
            // defaults of UserLogSettings.FromOptions.
            cfg = new UserLogSettings();
            cfg.FromOptions(OptionManager.Opts());
            // Setting the controls raises ValueChanged; setModeInternal keeps those events from
            // writing back into cfg.
            UpdateFields();
        }

        // file save/read
        private bool SaveToFile(string path)
        {
            // Failure is reported by btnFileWrite_Click in the status bar, and the save directory
            // is then not remembered.
            return cfg.ToFile(path);
        }
        /// <summary>
        /// Returns false and leaves cfg untouched if the file cannot be read.
        /// </summary>
        private bool ReadFromFile(string path)
        {
            if (!cfg.FromFile(path))
                return false;   // failed to read file
            // The file read changes cfg in place, so the controls must be refreshed to show it.
            UpdateFields();
            return true;
        }

        // update
        private void UpdateFields()
        {
            // Keeps nud_ValueChanged from copying half-updated controls back into cfg.
            setModeInternal = true;

            // The designer gives every control the full Int32 range, so any int in cfg fits; a
            // narrower Minimum or Maximum would make the Value setter throw here for an
            // out-of-range value.
            this.nudMode.Value = cfg.mode;

            this.nudSpeedMin.Value = cfg.speedMin;
            this.nudSpeedLow.Value = cfg.speedLow;
            this.nudSpeedMid.Value = cfg.speedMid;
            this.nudSpeedHigh.Value = cfg.speedHigh;
            this.nudSpeedMax.Value = cfg.speedMax;

            this.nudTimeMinLow.Value = cfg.timeMinLow;
            this.nudTimeLowMid.Value = cfg.timeLowMid;
            this.nudTimeMidHigh.Value = cfg.timeMidHigh;
            this.nudTimeHighMax.Value = cfg.timeHighMax;

            this.nudDegrees.Value = cfg.degrees;
            this.nudSeconds.Value = cfg.seconds;
            this.nudMeters.Value = cfg.meters;

            // Cleared only after all thirteen controls hold cfg's values, so later user edits are
            // copied again.
            setModeInternal = false;
        }

        #region event_handler

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shared by all fields: copies every control into cfg.
        /// </summary>
        private void nud_ValueChanged(object sender, EventArgs e)
        {
            // Without this guard, setting nudMode in UpdateFields would copy the still-old
            // controls into cfg. For example, a device read with speedMin 10 while nudSpeedMin
            // shows 5 would set cfg.speedMin back to 5 before nudSpeedMin is set, so 5 would be
            // shown.
            if (setModeInternal) return;

            // The control ranges match Int32, so these casts cannot overflow.
            cfg.mode = (int)this.nudMode.Value;

            cfg.speedMin = (int)this.nudSpeedMin.Value;
            cfg.speedLow = (int)this.nudSpeedLow.Value;
            cfg.speedMid = (int)this.nudSpeedMid.Value;
            cfg.speedHigh = (int)this.nudSpeedHigh.Value;
            cfg.speedMax = (int)this.nudSpeedMax.Value;

            cfg.timeMinLow = (int)this.nudTimeMinLow.Value;
            cfg.timeLowMid = (int)this.nudTimeLowMid.Value;
            cfg.timeMidHigh = (int)this.nudTimeMidHigh.Value;
            cfg.timeHighMax = (int)this.nudTimeHighMax.Value;

            cfg.degrees = (int)this.nudDegrees.Value;
            cfg.seconds = (int)this.nudSeconds.Value;
            cfg.meters = (int)this.nudMeters.Value;
        }

        /// <summary>
        /// The settings shown when the form closes are kept in the options, so the next opening
        /// (also after a restart) shows them again.
        /// </summary>
        private void LogForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs whether the form is closed by the menu item or the window's close box, and
            // stores cfg even if it was never written to the device or a file.
            OptionManager.AddOptions(cfg.ToOptions());
        }

        private void btnReadFromDevice_Click(object sender, EventArgs e)
        {
            // Confirms a typed value (see btnWriteToDevice_Click), so the values read replace its text.
            nud_ValueChanged(null, EventArgs.Empty);
            labStatus.Text = "";
            // Processes queued window messages so the cleared label paints before the blocking
            // device call; queued input is processed too.
            Application.DoEvents();
            // With the device closed, only the cleared status remains, and cfg keeps its values.
            if (!this.evmetix.IsOpen()) return;
            labStatus.Text = "Reading settings from device...";
            Application.DoEvents();
            UserLogSettings l_cfg;
            // l_cfg is used only on success; on failure cfg and the fields stay as they were, and
            // the status reads "Reading settings from device... ERROR!".
            if (this.evmetix.ReadLogModeParams(out l_cfg))
            {
                // cfg now refers to the object filled by ReadLogModeParams.
                cfg = l_cfg;
                UpdateFields();
                labStatus.Text += " Ready.";
            }
            else
                labStatus.Text += " ERROR!";
        }
        private void btnWriteToDevice_Click(object sender, EventArgs e)
        {
            // A menu item takes no focus, so a value typed into a field is not yet confirmed;
            // reading the fields confirms it and copies them into cfg.
            nud_ValueChanged(null, EventArgs.Empty);
            labStatus.Text = "";
            Application.DoEvents();
            if (!this.evmetix.IsOpen()) return;
            labStatus.Text = "Writing settings to device...";
            Application.DoEvents();
            // After a successful write the device is read back, so the form shows what the device
            // actually holds.
            if (this.evmetix.WriteLogModeParams(cfg))
            {
                // The status text grows by appending, for example "Writing settings to device...
                // Re-reading settings from device... Ready."
                labStatus.Text += " Re-reading settings from device...";
                Application.DoEvents();
                UserLogSettings l_cfg;
                // If the write succeeds but the re-read fails, the fields keep the values that
                // were written, and " ERROR!" is appended.
                if (this.evmetix.ReadLogModeParams(out l_cfg))
                {
                    cfg = l_cfg;
                    UpdateFields();
                    labStatus.Text += " Ready.";
                }
                else
                    labStatus.Text += " ERROR!";
            }
            else
                labStatus.Text += " ERROR!";
        }
        private void btnFileRead_Click(object sender, EventArgs e)
        {
            // Confirms a typed value (see btnWriteToDevice_Click), so the values read replace its text.
            nud_ValueChanged(null, EventArgs.Empty);
            // Starting directory: the last directory read from successfully, then Main/BaseDir,
            // then the user's Documents folder.
            string startpath = OptionManager.GetVal("LogForm", "OpenFileDir", "");
            // Because && short-circuits, the BaseDir lookup and assignment run only when the first
            // lookup returned "".
            if ((startpath == "") && ((startpath = OptionManager.GetVal("Main", "BaseDir", "")) == ""))
                startpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // instantiate dialog box
            OpenFileDialog dlgOpen = new OpenFileDialog();
            // configure open dialog box
            dlgOpen.InitialDirectory = startpath;
            dlgOpen.Filter = "User Log Settings Files (*.uls)|*.uls|All files (*.*)|*.*";
            // FilterIndex counts from 1, so the .uls entry is preselected.
            dlgOpen.FilterIndex = 1;
            // Puts the process's current directory back after the dialog closes, so relative paths
            // elsewhere are not affected by browsing.
            dlgOpen.RestoreDirectory = true;
            dlgOpen.CheckFileExists = true;
            dlgOpen.CheckPathExists = true;
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                // The directory is remembered only after a successful read; a successful read
                // leaves the status text unchanged.
                if (ReadFromFile(dlgOpen.FileName))
                    OptionManager.AddVal("LogForm", "OpenFileDir", Path.GetDirectoryName(dlgOpen.FileName), 10);
                else
                    labStatus.Text = "ERROR reading " + dlgOpen.FileName;
            }
        }
        private void btnFileWrite_Click(object sender, EventArgs e)
        {
            // Confirms a typed value, see btnWriteToDevice_Click.
            nud_ValueChanged(null, EventArgs.Empty);
            // Uses its own key, so the save and open dialogs each remember a separate directory,
            // with the same fallback chain.
            string startpath = OptionManager.GetVal("LogForm", "SaveFileDir", "");
            if ((startpath == "") && ((startpath = OptionManager.GetVal("Main", "BaseDir", "")) == ""))
                startpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // instantiate dialog box
            SaveFileDialog dlgSave = new SaveFileDialog();
            // configure save dialog box
            dlgSave.InitialDirectory = startpath;
            dlgSave.Filter = "User Log Settings Files (*.uls)|*.uls";
            dlgSave.FilterIndex = 1;
            dlgSave.RestoreDirectory = true;
            dlgSave.CheckPathExists = true;
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                // Only a successful write updates the remembered save directory.
                if (SaveToFile(dlgSave.FileName))
                    OptionManager.AddVal("LogForm", "SaveFileDir", Path.GetDirectoryName(dlgSave.FileName), 10);
                else
                    labStatus.Text = "ERROR writing " + dlgSave.FileName;
            }
        }

        #endregion //event_handler

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // disposing is true for an explicit Dispose; InitializeComponent never assigns
            // components, so the null check is what prevents a null dereference here.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Wires every NumericUpDown's ValueChanged to the one shared nud_ValueChanged, the menu
        /// items to their handlers, and FormClosed to the save into the options. The BeginInit and
        /// EndInit pairs let each control take its Minimum and Maximum together.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labMode = new System.Windows.Forms.Label();
            this.nudMode = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labSpeedMin = new System.Windows.Forms.Label();
            this.nudSpeedMin = new System.Windows.Forms.NumericUpDown();
            this.labSpeedLow = new System.Windows.Forms.Label();
            this.nudSpeedLow = new System.Windows.Forms.NumericUpDown();
            this.labSpeedMid = new System.Windows.Forms.Label();
            this.nudSpeedMid = new System.Windows.Forms.NumericUpDown();
            this.labSpeedHigh = new System.Windows.Forms.Label();
            this.nudSpeedHigh = new System.Windows.Forms.NumericUpDown();
            this.labSpeedMax = new System.Windows.Forms.Label();
            this.nudSpeedMax = new System.Windows.Forms.NumericUpDown();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labTimeMinLow = new System.Windows.Forms.Label();
            this.nudTimeMinLow = new System.Windows.Forms.NumericUpDown();
            this.labTimeLowMid = new System.Windows.Forms.Label();
            this.nudTimeLowMid = new System.Windows.Forms.NumericUpDown();
            this.labTimeMidHigh = new System.Windows.Forms.Label();
            this.nudTimeMidHigh = new System.Windows.Forms.NumericUpDown();
            this.labTimeHighMax = new System.Windows.Forms.Label();
            this.nudTimeHighMax = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.labDegrees = new System.Windows.Forms.Label();
            this.nudDegrees = new System.Windows.Forms.NumericUpDown();
            this.labSeconds = new System.Windows.Forms.Label();
            this.nudSeconds = new System.Windows.Forms.NumericUpDown();
            this.labMeters = new System.Windows.Forms.Label();
            this.nudMeters = new System.Windows.Forms.NumericUpDown();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnReadFromDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.btnWriteToDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFileRead = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFileWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClose = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeMinLow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeLowMid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeMidHigh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeHighMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDegrees)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMeters)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labMode);
            this.groupBox1.Controls.Add(this.nudMode);
            this.groupBox1.Location = new System.Drawing.Point(12, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(230, 47);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Log mode";
            // 
            // labMode
            // 
            this.labMode.AutoSize = true;
            this.labMode.Location = new System.Drawing.Point(6, 21);
            this.labMode.Name = "labMode";
            this.labMode.Size = new System.Drawing.Size(120, 13);
            this.labMode.TabIndex = 0;
            this.labMode.Text = "Mode:";
            // 
            // nudMode
            // 
            this.nudMode.Location = new System.Drawing.Point(138, 19);
            this.nudMode.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudMode.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudMode.Name = "nudMode";
            this.nudMode.Size = new System.Drawing.Size(80, 20);
            this.nudMode.TabIndex = 1;
            this.nudMode.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labSpeedMin);
            this.groupBox2.Controls.Add(this.nudSpeedMin);
            this.groupBox2.Controls.Add(this.labSpeedLow);
            this.groupBox2.Controls.Add(this.nudSpeedLow);
            this.groupBox2.Controls.Add(this.labSpeedMid);
            this.groupBox2.Controls.Add(this.nudSpeedMid);
            this.groupBox2.Controls.Add(this.labSpeedHigh);
            this.groupBox2.Controls.Add(this.nudSpeedHigh);
            this.groupBox2.Controls.Add(this.labSpeedMax);
            this.groupBox2.Controls.Add(this.nudSpeedMax);
            this.groupBox2.Location = new System.Drawing.Point(12, 83);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(230, 151);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Speed bands";
            // 
            // labSpeedMin
            // 
            this.labSpeedMin.AutoSize = true;
            this.labSpeedMin.Location = new System.Drawing.Point(6, 21);
            this.labSpeedMin.Name = "labSpeedMin";
            this.labSpeedMin.Size = new System.Drawing.Size(120, 13);
            this.labSpeedMin.TabIndex = 2;
            this.labSpeedMin.Text = "Minimum speed:";
            // 
            // nudSpeedMin
            // 
            this.nudSpeedMin.Location = new System.Drawing.Point(138, 19);
            this.nudSpeedMin.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudSpeedMin.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudSpeedMin.Name = "nudSpeedMin";
            this.nudSpeedMin.Size = new System.Drawing.Size(80, 20);
            this.nudSpeedMin.TabIndex = 3;
            this.nudSpeedMin.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // labSpeedLow
            // 
            this.labSpeedLow.AutoSize = true;
            this.labSpeedLow.Location = new System.Drawing.Point(6, 47);
            this.labSpeedLow.Name = "labSpeedLow";
            this.labSpeedLow.Size = new System.Drawing.Size(120, 13);
            this.labSpeedLow.TabIndex = 4;
            this.labSpeedLow.Text = "Low speed:";
            // 
            // nudSpeedLow
            // 
            this.nudSpeedLow.Location = new System.Drawing.Point(138, 45);
            this.nudSpeedLow.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudSpeedLow.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudSpeedLow.Name = "nudSpeedLow";
            this.nudSpeedLow.Size = new System.Drawing.Size(80, 20);
            this.nudSpeedLow.TabIndex = 5;
            this.nudSpeedLow.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // labSpeedMid
            // 
            this.labSpeedMid.AutoSize = true;
            this.labSpeedMid.Location = new System.Drawing.Point(6, 73);
            this.labSpeedMid.Name = "labSpeedMid";
            this.labSpeedMid.Size = new System.Drawing.Size(120, 13);
            this.labSpeedMid.TabIndex = 6;
            this.labSpeedMid.Text = "Medium speed:";
            // 
            // nudSpeedMid
            // 
            this.nudSpeedMid.Location = new System.Drawing.Point(138, 71);
            this.nudSpeedMid.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudSpeedMid.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudSpeedMid.Name = "nudSpeedMid";
            this.nudSpeedMid.Size = new System.Drawing.Size(80, 20);
            this.nudSpeedMid.TabIndex = 7;
            this.nudSpeedMid.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // labSpeedHigh
            // 
            this.labSpeedHigh.AutoSize = true;
            this.labSpeedHigh.Location = new System.Drawing.Point(6, 99);
            this.labSpeedHigh.Name = "labSpeedHigh";
            this.labSpeedHigh.Size = new System.Drawing.Size(120, 13);
            this.labSpeedHigh.TabIndex = 8;
            this.labSpeedHigh.Text = "High speed:";
            // 
            // nudSpeedHigh
            // 
            this.nudSpeedHigh.Location = new System.Drawing.Point(138, 97);
            this.nudSpeedHigh.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudSpeedHigh.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudSpeedHigh.Name = "nudSpeedHigh";
            this.nudSpeedHigh.Size = new System.Drawing.Size(80, 20);
            this.nudSpeedHigh.TabIndex = 9;
            this.nudSpeedHigh.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // labSpeedMax
            // 
            this.labSpeedMax.AutoSize = true;
            this.labSpeedMax.Location = new System.Drawing.Point(6, 125);
            this.labSpeedMax.Name = "labSpeedMax";
            this.labSpeedMax.Size = new System.Drawing.Size(120, 13);
            this.labSpeedMax.TabIndex = 10;
            this.labSpeedMax.Text = "Maximum speed:";
            // 
            // nudSpeedMax
            // 
            this.nudSpeedMax.Location = new System.Drawing.Point(138, 123);
            this.nudSpeedMax.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudSpeedMax.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudSpeedMax.Name = "nudSpeedMax";
            this.nudSpeedMax.Size = new System.Drawing.Size(80, 20);
            this.nudSpeedMax.TabIndex = 11;
            this.nudSpeedMax.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labTimeMinLow);
            this.groupBox3.Controls.Add(this.nudTimeMinLow);
            this.groupBox3.Controls.Add(this.labTimeLowMid);
            this.groupBox3.Controls.Add(this.nudTimeLowMid);
            this.groupBox3.Controls.Add(this.labTimeMidHigh);
            this.groupBox3.Controls.Add(this.nudTimeMidHigh);
            this.groupBox3.Controls.Add(this.labTimeHighMax);
            this.groupBox3.Controls.Add(this.nudTimeHighMax);
            this.groupBox3.Location = new System.Drawing.Point(250, 30);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(230, 125);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Log interval per speed band";
            // 
            // labTimeMinLow
            // 
            this.labTimeMinLow.AutoSize = true;
            this.labTimeMinLow.Location = new System.Drawing.Point(6, 21);
            this.labTimeMinLow.Name = "labTimeMinLow";
            this.labTimeMinLow.Size = new System.Drawing.Size(120, 13);
            this.labTimeMinLow.TabIndex = 12;
            this.labTimeMinLow.Text = "Minimum to low:";
            // 
            // nudTimeMinLow
            // 
            this.nudTimeMinLow.Location = new System.Drawing.Point(138, 19);
            this.nudTimeMinLow.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudTimeMinLow.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudTimeMinLow.Name = "nudTimeMinLow";
            this.nudTimeMinLow.Size = new System.Drawing.Size(80, 20);
            this.nudTimeMinLow.TabIndex = 13;
            this.nudTimeMinLow.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // labTimeLowMid
            // 
            this.labTimeLowMid.AutoSize = true;
            this.labTimeLowMid.Location = new System.Drawing.Point(6, 47);
            this.labTimeLowMid.Name = "labTimeLowMid";
            this.labTimeLowMid.Size = new System.Drawing.Size(120, 13);
            this.labTimeLowMid.TabIndex = 14;
            this.labTimeLowMid.Text = "Low to medium:";
            // 
            // nudTimeLowMid
            // 
            this.nudTimeLowMid.Location = new System.Drawing.Point(138, 45);
            this.nudTimeLowMid.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudTimeLowMid.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudTimeLowMid.Name = "nudTimeLowMid";
            this.nudTimeLowMid.Size = new System.Drawing.Size(80, 20);
            this.nudTimeLowMid.TabIndex = 15;
            this.nudTimeLowMid.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // labTimeMidHigh
            // 
            this.labTimeMidHigh.AutoSize = true;
            this.labTimeMidHigh.Location = new System.Drawing.Point(6, 73);
            this.labTimeMidHigh.Name = "labTimeMidHigh";
            this.labTimeMidHigh.Size = new System.Drawing.Size(120, 13);
            this.labTimeMidHigh.TabIndex = 16;
            this.labTimeMidHigh.Text = "Medium to high:";
            // 
            // nudTimeMidHigh
            // 
            this.nudTimeMidHigh.Location = new System.Drawing.Point(138, 71);
            this.nudTimeMidHigh.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudTimeMidHigh.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudTimeMidHigh.Name = "nudTimeMidHigh";
            this.nudTimeMidHigh.Size = new System.Drawing.Size(80, 20);
            this.nudTimeMidHigh.TabIndex = 17;
            this.nudTimeMidHigh.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // labTimeHighMax
            // 
            this.labTimeHighMax.AutoSize = true;
            this.labTimeHighMax.Location = new System.Drawing.Point(6, 99);
            this.labTimeHighMax.Name = "labTimeHighMax";
            this.labTimeHighMax.Size = new System.Drawing.Size(120, 13);
            this.labTimeHighMax.TabIndex = 18;
            this.labTimeHighMax.Text = "High to maximum:";
            // 
            // nudTimeHighMax
            // 
            this.nudTimeHighMax.Location = new System.Drawing.Point(138, 97);
            this.nudTimeHighMax.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudTimeHighMax.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudTimeHighMax.Name = "nudTimeHighMax";
            this.nudTimeHighMax.Size = new System.Drawing.Size(80, 20);
            this.nudTimeHighMax.TabIndex = 19;
            this.nudTimeHighMax.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.labDegrees);
            this.groupBox4.Controls.Add(this.nudDegrees);
            this.groupBox4.Controls.Add(this.labSeconds);
            this.groupBox4.Controls.Add(this.nudSeconds);
            this.groupBox4.Controls.Add(this.labMeters);
            this.groupBox4.Controls.Add(this.nudMeters);
            this.groupBox4.Location = new System.Drawing.Point(250, 161);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(230, 99);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Log triggers";
            // 
            // labDegrees
            // 
            this.labDegrees.AutoSize = true;
            this.labDegrees.Location = new System.Drawing.Point(6, 21);
            this.labDegrees.Name = "labDegrees";
            this.labDegrees.Size = new System.Drawing.Size(120, 13);
            this.labDegrees.TabIndex = 20;
            this.labDegrees.Text = "Direction change (deg):";
            // 
            // nudDegrees
            // 
            this.nudDegrees.Location = new System.Drawing.Point(138, 19);
            this.nudDegrees.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudDegrees.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudDegrees.Name = "nudDegrees";
            this.nudDegrees.Size = new System.Drawing.Size(80, 20);
            this.nudDegrees.TabIndex = 21;
            this.nudDegrees.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // labSeconds
            // 
            this.labSeconds.AutoSize = true;
            this.labSeconds.Location = new System.Drawing.Point(6, 47);
            this.labSeconds.Name = "labSeconds";
            this.labSeconds.Size = new System.Drawing.Size(120, 13);
            this.labSeconds.TabIndex = 22;
            this.labSeconds.Text = "Time (s):";
            // 
            // nudSeconds
            // 
            this.nudSeconds.Location = new System.Drawing.Point(138, 45);
            this.nudSeconds.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudSeconds.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudSeconds.Name = "nudSeconds";
            this.nudSeconds.Size = new System.Drawing.Size(80, 20);
            this.nudSeconds.TabIndex = 23;
            this.nudSeconds.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // labMeters
            // 
            this.labMeters.AutoSize = true;
            this.labMeters.Location = new System.Drawing.Point(6, 73);
            this.labMeters.Name = "labMeters";
            this.labMeters.Size = new System.Drawing.Size(120, 13);
            this.labMeters.TabIndex = 24;
            this.labMeters.Text = "Distance (m):";
            // 
            // nudMeters
            // 
            this.nudMeters.Location = new System.Drawing.Point(138, 71);
            this.nudMeters.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudMeters.Minimum = new decimal(new int[] { -2147483648, 0, 0, -2147483648 });
            this.nudMeters.Name = "nudMeters";
            this.nudMeters.Size = new System.Drawing.Size(80, 20);
            this.nudMeters.TabIndex = 25;
            this.nudMeters.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(492, 24);
            this.menuStrip1.TabIndex = 20;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnReadFromDevice,
            this.btnWriteToDevice,
            this.toolStripSeparator2,
            this.btnFileRead,
            this.btnFileWrite,
            this.toolStripSeparator1,
            this.btnClose});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // btnReadFromDevice
            // 
            this.btnReadFromDevice.Name = "btnReadFromDevice";
            this.btnReadFromDevice.Size = new System.Drawing.Size(169, 22);
            this.btnReadFromDevice.Text = "Read from device";
            this.btnReadFromDevice.Click += new System.EventHandler(this.btnReadFromDevice_Click);
            // 
            // btnWriteToDevice
            // 
            this.btnWriteToDevice.Name = "btnWriteToDevice";
            this.btnWriteToDevice.Size = new System.Drawing.Size(169, 22);
            this.btnWriteToDevice.Text = "Write to device";
            this.btnWriteToDevice.Click += new System.EventHandler(this.btnWriteToDevice_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(166, 6);
            // 
            // btnFileRead
            // 
            this.btnFileRead.Name = "btnFileRead";
            this.btnFileRead.Size = new System.Drawing.Size(169, 22);
            this.btnFileRead.Text = "Read from file...";
            this.btnFileRead.Click += new System.EventHandler(this.btnFileRead_Click);
            // 
            // btnFileWrite
            // 
            this.btnFileWrite.Name = "btnFileWrite";
            this.btnFileWrite.Size = new System.Drawing.Size(169, 22);
            this.btnFileWrite.Text = "Write to file...";
            this.btnFileWrite.Click += new System.EventHandler(this.btnFileWrite_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(166, 6);
            // 
            // btnClose
            // 
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(169, 22);
            this.btnClose.Text = "Close tool";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 270);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(492, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 21;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // labStatus
            // 
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // LogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 292);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "User Log Settings";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LogForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.nudMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeMinLow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeLowMid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeMidHigh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeHighMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDegrees)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMeters)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
