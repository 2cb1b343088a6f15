/*
 * Lets the user view and edit one NAV2_Config held in cfg, which the form's numeric boxes and
 * checkboxes mirror. UpdateFields pushes cfg into the controls with setModeInternal raised, and
 * any user change pulls the controls back into cfg through field_ValueChanged. Each menu action
 * first calls field_ValueChanged so that a value still being typed reaches cfg. It then exchanges
 * cfg with the device through WSG100Device.ReadNAV2 and WriteNAV2, or with a settings file through
 * OptionManager under the NAV2 section. After a successful write the form reads the settings back,
 * so it shows what the device reports.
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
    /// Edits the receiver's navigation settings (NAV2_Config, UBX CFG-NAV2): read from and
    /// written to the device, to and from a settings file, in the way SbasForm does for SBAS.
    /// </summary>
    public class NavSetForm : Form
    {
        /// <summary>
        /// Must not be null, because the constructor calls IsOpen on it. Every device handler
        /// checks IsOpen again before using it.
        /// </summary>
        WSG100Device evmetix = null;
        /// <summary>
        /// Replaced by a new object on each successful device or file read, and changed in place by
        /// field_ValueChanged.
        /// </summary>
        NAV2_Config cfg;
        /// <summary>
        /// True only while UpdateFields is assigning controls.
        /// </summary>
        bool setModeInternal = false;


        // designer stuff

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label labPlatform;
        private NumericUpDown nudPlatform;
        private Label labFixMode;
        private NumericUpDown nudFixMode;
        private Label labFixedAltitude;
        /// <summary>
        /// The only box that accepts negative values; its range runs from -21474836 to 21474836.
        /// </summary>
        private NumericUpDown nudFixedAltitude;
        private GroupBox groupBox2;
        private Label labMinSVInitial;
        private NumericUpDown nudMinSVInitial;
        private Label labMinSVs;
        private NumericUpDown nudMinSVs;
        private Label labMaxSVs;
        private NumericUpDown nudMaxSVs;
        private Label labMinCN0Initial;
        private NumericUpDown nudMinCN0Initial;
        private Label labMinCN0After;
        private NumericUpDown nudMinCN0After;
        private Label labMinELE;
        private NumericUpDown nudMinELE;
        private GroupBox groupBox3;
        private Label labPdop;
        private NumericUpDown nudPdop;
        private Label labTdop;
        private NumericUpDown nudTdop;
        private Label labPacc;
        private NumericUpDown nudPacc;
        private Label labTacc;
        private NumericUpDown nudTacc;
        private Label labStaticThres;
        private NumericUpDown nudStaticThres;
        private Label labDgpsto;
        private NumericUpDown nudDgpsto;
        private Label labMaxDR;
        private NumericUpDown nudMaxDR;
        private GroupBox groupBox4;
        private CheckBox cbRaimCheck;
        private CheckBox cbAlmanachNav;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        /// <summary>
        /// Enabled once in the constructor from the device state at that time; later opening or
        /// closing does not change it.
        /// </summary>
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
        public NavSetForm(WSG100Device evmetix)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.evmetix = evmetix;
            // If the device opens or closes after this point, the menu items keep these states,
            // which is why the handlers test IsOpen again.
            this.btnWriteToDevice.Enabled = evmetix.IsOpen();
            this.btnReadFromDevice.Enabled = evmetix.IsOpen();

            // SetDefaults fills this object before UpdateFields runs, so every control gets a
            // value inside its range rather than whatever a new NAV2_Config holds.
            cfg = new NAV2_Config();

            SetDefaults();
            UpdateFields();
        }

        // file save/read
        private bool SaveToFile(string path)
        {
            // Uses the same section and key names that ReadFromFile looks up, so a file written
            // here reads back field for field.
            OptionManager options = new OptionManager("NAV2_Settings");

            options.SetValue("NAV2", "platform", cfg.platform);
            options.SetValue("NAV2", "minSVInitial", cfg.minSVInitial);
            options.SetValue("NAV2", "minSVs", cfg.minSVs);
            options.SetValue("NAV2", "maxSVs", cfg.maxSVs);
            options.SetValue("NAV2", "fixMode", cfg.fixMode);
            options.SetValue("NAV2", "fixedAltitude", cfg.fixedAltitude);
            options.SetValue("NAV2", "minCN0Initial", cfg.minCN0Initial);
            options.SetValue("NAV2", "minCN0After", cfg.minCN0After);
            options.SetValue("NAV2", "minELE", cfg.minELE);
            options.SetValue("NAV2", "dgpsto", cfg.dgpsto);
            options.SetValue("NAV2", "maxDR", cfg.maxDR);
            options.SetValue("NAV2", "raimCheck", cfg.raimCheck);
            options.SetValue("NAV2", "almanachNav", cfg.almanachNav);
            options.SetValue("NAV2", "pdop", cfg.pdop);
            options.SetValue("NAV2", "tdop", cfg.tdop);
            options.SetValue("NAV2", "pacc", cfg.pacc);
            options.SetValue("NAV2", "tacc", cfg.tacc);
            options.SetValue("NAV2", "staticThres", cfg.staticThres);
            // write to file
            return options.Save(path);
        }
        /// <summary>
        /// Returns false and leaves cfg untouched if the file cannot be read or holds a value out of
        /// range. Missing keys fall back to the same values SetDefaults uses.
        /// </summary>
        private bool ReadFromFile(string path)
        {
            OptionManager options = new OptionManager("NAV2_Settings");
            if (!options.Read(path))
                return false;   // failed to read file
            // d holds only defaults and is passed to GetValue as the fallback for each key.
            NAV2_Config d = new NAV2_Config();
            SetDefaults(d);
            // A new object is filled so that old stays intact and can be put back if the range
            // check below fails.
            NAV2_Config old = cfg;
            cfg = new NAV2_Config();
            cfg.platform = options.GetValue("NAV2", "platform", d.platform);
            cfg.minSVInitial = options.GetValue("NAV2", "minSVInitial", d.minSVInitial);
            cfg.minSVs = options.GetValue("NAV2", "minSVs", d.minSVs);
            cfg.maxSVs = options.GetValue("NAV2", "maxSVs", d.maxSVs);
            cfg.fixMode = options.GetValue("NAV2", "fixMode", d.fixMode);
            cfg.fixedAltitude = options.GetValue("NAV2", "fixedAltitude", d.fixedAltitude);
            cfg.minCN0Initial = options.GetValue("NAV2", "minCN0Initial", d.minCN0Initial);
            cfg.minCN0After = options.GetValue("NAV2", "minCN0After", d.minCN0After);
            cfg.minELE = options.GetValue("NAV2", "minELE", d.minELE);
            cfg.dgpsto = options.GetValue("NAV2", "dgpsto", d.dgpsto);
            cfg.maxDR = options.GetValue("NAV2", "maxDR", d.maxDR);
            cfg.raimCheck = options.GetValue("NAV2", "raimCheck", d.raimCheck);
            cfg.almanachNav = options.GetValue("NAV2", "almanachNav", d.almanachNav);
            cfg.pdop = options.GetValue("NAV2", "pdop", d.pdop);
            cfg.tdop = options.GetValue("NAV2", "tdop", d.tdop);
            cfg.pacc = options.GetValue("NAV2", "pacc", d.pacc);
            cfg.tacc = options.GetValue("NAV2", "tacc", d.tacc);
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside
            // Minimum..Maximum, and that throw leaves setModeInternal true. The second
            // UpdateFields in the catch clears the flag again when it completes.
            cfg.staticThres = options.GetValue("NAV2", "staticThres", d.staticThres);
            // A hand-edited value that its box cannot hold fails the read, as a file of another kind does.
            try { UpdateFields(); }
            catch (ArgumentOutOfRangeException) { cfg = old; UpdateFields(); return false; }
            return true;
        }

        // defaults, update
        private void SetDefaults()
        {
            // Resets the form's own cfg in place, without replacing the object.
            SetDefaults(cfg);
        }
        /// <summary>
        /// The lowest values ReadNAV2 accepts for the checked fields (platform, fix mode, SV
        /// counts; all SVs for the maximum), zero or off for the rest.
        /// </summary>
        private static void SetDefaults(NAV2_Config c)
        {
            // Each value lies inside its control's range (1 for platform and fix mode, 3 and 16
            // for the SV counts), so UpdateFields cannot throw on defaults.
            c.platform = 1;
            c.minSVInitial = 3;
            c.minSVs = 3;
            c.maxSVs = 16;
            c.fixMode = 1;
            c.fixedAltitude = 0;
            c.minCN0Initial = 0;
            c.minCN0After = 0;
            c.minELE = 0;
            c.dgpsto = 0;
            c.maxDR = 0;
            c.raimCheck = false;
            c.almanachNav = false;
            c.pdop = 0;
            c.tdop = 0;
            c.pacc = 0;
            c.tacc = 0;
            c.staticThres = 0;
        }
        /// <summary>
        /// The controls' ranges are what ReadNAV2 accepts or the payload can hold, so values from
        /// the device or from a file written here always fit.
        /// </summary>
        private void UpdateFields()
        {
            // Keeps field_ValueChanged from copying half-updated controls back into cfg.
            setModeInternal = true;

            // Each assignment that changes a value raises ValueChanged, and each checkbox change
            // raises CheckedChanged; all of them land in field_ValueChanged.
            this.nudPlatform.Value = cfg.platform;
            this.nudFixMode.Value = cfg.fixMode;
            this.nudFixedAltitude.Value = cfg.fixedAltitude;

            this.nudMinSVInitial.Value = cfg.minSVInitial;
            this.nudMinSVs.Value = cfg.minSVs;
            this.nudMaxSVs.Value = cfg.maxSVs;
            this.nudMinCN0Initial.Value = cfg.minCN0Initial;
            this.nudMinCN0After.Value = cfg.minCN0After;
            this.nudMinELE.Value = cfg.minELE;

            this.nudPdop.Value = cfg.pdop;
            this.nudTdop.Value = cfg.tdop;
            this.nudPacc.Value = cfg.pacc;
            this.nudTacc.Value = cfg.tacc;
            this.nudStaticThres.Value = cfg.staticThres;
            this.nudDgpsto.Value = cfg.dgpsto;
            this.nudMaxDR.Value = cfg.maxDR;

            this.cbRaimCheck.Checked = cfg.raimCheck;
            this.cbAlmanachNav.Checked = cfg.almanachNav;

            // Reached only if no assignment threw. After a throw, the flag stays set until a later
            // call to this method runs to the end.
            setModeInternal = false;
        }

        #region event_handler

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Nothing is saved on close, so edits not written to the device or a file are lost.
            Close();
        }

        /// <summary>
        /// Shared by all fields: copies every control into cfg.
        /// </summary>
        private void field_ValueChanged(object sender, EventArgs e)
        {
            // Also stops the menu handlers' direct calls from doing anything if they ever run
            // during UpdateFields.
            if (setModeInternal) return;

            // The sender is never read, so the menu handlers can pass null to sync cfg before they
            // act. The decimal-to-int casts drop any fraction.
            cfg.platform = (int)this.nudPlatform.Value;
            cfg.fixMode = (int)this.nudFixMode.Value;
            cfg.fixedAltitude = (int)this.nudFixedAltitude.Value;

            cfg.minSVInitial = (int)this.nudMinSVInitial.Value;
            cfg.minSVs = (int)this.nudMinSVs.Value;
            cfg.maxSVs = (int)this.nudMaxSVs.Value;
            cfg.minCN0Initial = (int)this.nudMinCN0Initial.Value;
            cfg.minCN0After = (int)this.nudMinCN0After.Value;
            cfg.minELE = (int)this.nudMinELE.Value;

            cfg.pdop = (int)this.nudPdop.Value;
            cfg.tdop = (int)this.nudTdop.Value;
            cfg.pacc = (int)this.nudPacc.Value;
            cfg.tacc = (int)this.nudTacc.Value;
            cfg.staticThres = (int)this.nudStaticThres.Value;
            cfg.dgpsto = (int)this.nudDgpsto.Value;
            cfg.maxDR = (int)this.nudMaxDR.Value;

            cfg.raimCheck = this.cbRaimCheck.Checked;
            cfg.almanachNav = this.cbAlmanachNav.Checked;
        }

        private void btnReadFromDevice_Click(object sender, EventArgs e)
        {
            // Confirms a typed value (see btnWriteToDevice_Click), so the values read replace its text.
            field_ValueChanged(null, EventArgs.Empty);
            labStatus.Text = "";
            // Lets the cleared status label repaint before the device is checked.
            Application.DoEvents();
            // With a closed device the status stays empty and cfg is unchanged.
            if (!this.evmetix.IsOpen()) return;
            labStatus.Text = "Reading settings from device...";
            NAV2_Config l_cfg;
            // cfg is replaced only on success, so a failed read keeps the current values on
            // screen.
            if (this.evmetix.ReadNAV2(out l_cfg))
            {
                cfg = l_cfg;
                UpdateFields();
                // Appending keeps the reading message, so the label shows one line such as
                // "Reading settings from device... Ready."
                labStatus.Text += " Ready.";
            }
            else
                labStatus.Text += " ERROR!";
        }
        private void btnWriteToDevice_Click(object sender, EventArgs e)
        {
            // A menu item takes no focus, so a value typed into a field is not yet confirmed;
            // reading the fields confirms it and copies them into cfg.
            field_ValueChanged(null, EventArgs.Empty);
            // Passed to WriteNAV2 on every write; the form has no control to change it.
            bool save_to_flash = true;  // always
            labStatus.Text = "";
            Application.DoEvents();
            if (!this.evmetix.IsOpen()) return;
            labStatus.Text = "Writing settings to device...";
            Application.DoEvents();
            // Sends cfg as synced above. On success the settings are read back, so the form then
            // shows the device's values rather than the ones sent.
            if (this.evmetix.WriteNAV2(cfg, save_to_flash))
            {
                labStatus.Text += " Re-reading settings from device...";
                Application.DoEvents();
                NAV2_Config l_cfg;
                // If the write succeeded but this re-read fails, cfg keeps the values sent and the
                // status ends in ERROR.
                if (this.evmetix.ReadNAV2(out l_cfg))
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
            field_ValueChanged(null, EventArgs.Empty);
            // Picks the last folder a file was read from, else Main/BaseDir, else the user's
            // documents folder. The assignment inside the condition runs only when the first
            // lookup gave an empty string.
            string startpath = OptionManager.GetVal("NavSetForm", "OpenFileDir", "");
            if ((startpath == "") && ((startpath = OptionManager.GetVal("Main", "BaseDir", "")) == ""))
                startpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // instantiate dialog box
            OpenFileDialog dlgOpen = new OpenFileDialog();
            // configure open dialog box
            dlgOpen.InitialDirectory = startpath;
            dlgOpen.Filter = "Navigation Settings Files (*.nav)|*.nav|All files (*.*)|*.*";
            dlgOpen.FilterIndex = 1;
            dlgOpen.RestoreDirectory = true;
            // The dialog itself rejects names of files or folders that do not exist, so
            // ReadFromFile fails only on content it cannot read or values that do not fit.
            dlgOpen.CheckFileExists = true;
            dlgOpen.CheckPathExists = true;
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                // ReadFromFile shows the values it took.
                if (ReadFromFile(dlgOpen.FileName))
                {
                    // Stored only after a successful read, so a rejected file's folder does not
                    // become the next start folder.
                    OptionManager.AddVal("NavSetForm", "OpenFileDir", Path.GetDirectoryName(dlgOpen.FileName), 10);
                }
                else
                    labStatus.Text = "ERROR reading " + dlgOpen.FileName;
            }
        }
        private void btnFileWrite_Click(object sender, EventArgs e)
        {
            // Confirms a typed value, see btnWriteToDevice_Click.
            field_ValueChanged(null, EventArgs.Empty);
            // Same fallback chain as for reading, but under its own SaveFileDir key, so the read
            // and write folders are remembered separately.
            string startpath = OptionManager.GetVal("NavSetForm", "SaveFileDir", "");
            if ((startpath == "") && ((startpath = OptionManager.GetVal("Main", "BaseDir", "")) == ""))
                startpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // instantiate dialog box
            SaveFileDialog dlgSave = new SaveFileDialog();
            // configure save dialog box
            dlgSave.InitialDirectory = startpath;
            dlgSave.Filter = "Navigation Settings Files (*.nav)|*.nav";
            dlgSave.FilterIndex = 1;
            dlgSave.RestoreDirectory = true;
            dlgSave.CheckPathExists = true;
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                // Writes cfg as synced above; the folder is remembered only if Save reports
                // success.
                if (SaveToFile(dlgSave.FileName))
                    OptionManager.AddVal("NavSetForm", "SaveFileDir", Path.GetDirectoryName(dlgSave.FileName), 10);
                else
                    labStatus.Text = "ERROR writing " + dlgSave.FileName;
            }
        }

        #endregion //event_handler

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not when called from a
            // finalizer, as the disposing flag tells.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls and wires each NumericUpDown's ValueChanged and each CheckBox's
        /// CheckedChanged to field_ValueChanged. The Minimum and Maximum set here are the bounds
        /// that UpdateFields and the ReadFromFile range check depend on. BeginInit and EndInit hold
        /// off the boxes' value checks until all their properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labPlatform = new System.Windows.Forms.Label();
            this.nudPlatform = new System.Windows.Forms.NumericUpDown();
            this.labFixMode = new System.Windows.Forms.Label();
            this.nudFixMode = new System.Windows.Forms.NumericUpDown();
            this.labFixedAltitude = new System.Windows.Forms.Label();
            this.nudFixedAltitude = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labMinSVInitial = new System.Windows.Forms.Label();
            this.nudMinSVInitial = new System.Windows.Forms.NumericUpDown();
            this.labMinSVs = new System.Windows.Forms.Label();
            this.nudMinSVs = new System.Windows.Forms.NumericUpDown();
            this.labMaxSVs = new System.Windows.Forms.Label();
            this.nudMaxSVs = new System.Windows.Forms.NumericUpDown();
            this.labMinCN0Initial = new System.Windows.Forms.Label();
            this.nudMinCN0Initial = new System.Windows.Forms.NumericUpDown();
            this.labMinCN0After = new System.Windows.Forms.Label();
            this.nudMinCN0After = new System.Windows.Forms.NumericUpDown();
            this.labMinELE = new System.Windows.Forms.Label();
            this.nudMinELE = new System.Windows.Forms.NumericUpDown();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.labPdop = new System.Windows.Forms.Label();
            this.nudPdop = new System.Windows.Forms.NumericUpDown();
            this.labTdop = new System.Windows.Forms.Label();
            this.nudTdop = new System.Windows.Forms.NumericUpDown();
            this.labPacc = new System.Windows.Forms.Label();
            this.nudPacc = new System.Windows.Forms.NumericUpDown();
            this.labTacc = new System.Windows.Forms.Label();
            this.nudTacc = new System.Windows.Forms.NumericUpDown();
            this.labStaticThres = new System.Windows.Forms.Label();
            this.nudStaticThres = new System.Windows.Forms.NumericUpDown();
            this.labDgpsto = new System.Windows.Forms.Label();
            this.nudDgpsto = new System.Windows.Forms.NumericUpDown();
            this.labMaxDR = new System.Windows.Forms.Label();
            this.nudMaxDR = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbRaimCheck = new System.Windows.Forms.CheckBox();
            this.cbAlmanachNav = new System.Windows.Forms.CheckBox();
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
            ((System.ComponentModel.ISupportInitialize)(this.nudPlatform)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFixMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFixedAltitude)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinSVInitial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinSVs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxSVs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinCN0Initial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinCN0After)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinELE)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPdop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTdop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPacc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTacc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStaticThres)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDgpsto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxDR)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labPlatform);
            this.groupBox1.Controls.Add(this.nudPlatform);
            this.groupBox1.Controls.Add(this.labFixMode);
            this.groupBox1.Controls.Add(this.nudFixMode);
            this.groupBox1.Controls.Add(this.labFixedAltitude);
            this.groupBox1.Controls.Add(this.nudFixedAltitude);
            this.groupBox1.Location = new System.Drawing.Point(12, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(230, 99);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Platform and fix";
            // 
            // labPlatform
            // 
            this.labPlatform.AutoSize = true;
            this.labPlatform.Location = new System.Drawing.Point(6, 21);
            this.labPlatform.Name = "labPlatform";
            this.labPlatform.Size = new System.Drawing.Size(120, 13);
            this.labPlatform.TabIndex = 0;
            this.labPlatform.Text = "Platform (1-7):";
            // 
            // nudPlatform
            // 
            this.nudPlatform.Location = new System.Drawing.Point(138, 19);
            this.nudPlatform.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
            this.nudPlatform.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudPlatform.Name = "nudPlatform";
            this.nudPlatform.Size = new System.Drawing.Size(80, 20);
            this.nudPlatform.TabIndex = 1;
            this.nudPlatform.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labFixMode
            // 
            this.labFixMode.AutoSize = true;
            this.labFixMode.Location = new System.Drawing.Point(6, 47);
            this.labFixMode.Name = "labFixMode";
            this.labFixMode.Size = new System.Drawing.Size(120, 13);
            this.labFixMode.TabIndex = 2;
            this.labFixMode.Text = "Fix mode (1-3):";
            // 
            // nudFixMode
            // 
            this.nudFixMode.Location = new System.Drawing.Point(138, 45);
            this.nudFixMode.Maximum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudFixMode.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudFixMode.Name = "nudFixMode";
            this.nudFixMode.Size = new System.Drawing.Size(80, 20);
            this.nudFixMode.TabIndex = 3;
            this.nudFixMode.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labFixedAltitude
            // 
            this.labFixedAltitude.AutoSize = true;
            this.labFixedAltitude.Location = new System.Drawing.Point(6, 73);
            this.labFixedAltitude.Name = "labFixedAltitude";
            this.labFixedAltitude.Size = new System.Drawing.Size(120, 13);
            this.labFixedAltitude.TabIndex = 4;
            this.labFixedAltitude.Text = "Fixed altitude (m):";
            // 
            // nudFixedAltitude
            // 
            this.nudFixedAltitude.Location = new System.Drawing.Point(138, 71);
            this.nudFixedAltitude.Maximum = new decimal(new int[] { 21474836, 0, 0, 0 });
            this.nudFixedAltitude.Minimum = new decimal(new int[] { 21474836, 0, 0, -2147483648 });
            this.nudFixedAltitude.Name = "nudFixedAltitude";
            this.nudFixedAltitude.Size = new System.Drawing.Size(80, 20);
            this.nudFixedAltitude.TabIndex = 5;
            this.nudFixedAltitude.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labMinSVInitial);
            this.groupBox2.Controls.Add(this.nudMinSVInitial);
            this.groupBox2.Controls.Add(this.labMinSVs);
            this.groupBox2.Controls.Add(this.nudMinSVs);
            this.groupBox2.Controls.Add(this.labMaxSVs);
            this.groupBox2.Controls.Add(this.nudMaxSVs);
            this.groupBox2.Controls.Add(this.labMinCN0Initial);
            this.groupBox2.Controls.Add(this.nudMinCN0Initial);
            this.groupBox2.Controls.Add(this.labMinCN0After);
            this.groupBox2.Controls.Add(this.nudMinCN0After);
            this.groupBox2.Controls.Add(this.labMinELE);
            this.groupBox2.Controls.Add(this.nudMinELE);
            this.groupBox2.Location = new System.Drawing.Point(12, 135);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(230, 177);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Satellites";
            // 
            // labMinSVInitial
            // 
            this.labMinSVInitial.AutoSize = true;
            this.labMinSVInitial.Location = new System.Drawing.Point(6, 21);
            this.labMinSVInitial.Name = "labMinSVInitial";
            this.labMinSVInitial.Size = new System.Drawing.Size(120, 13);
            this.labMinSVInitial.TabIndex = 6;
            this.labMinSVInitial.Text = "Min. SVs initial fix:";
            // 
            // nudMinSVInitial
            // 
            this.nudMinSVInitial.Location = new System.Drawing.Point(138, 19);
            this.nudMinSVInitial.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            this.nudMinSVInitial.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudMinSVInitial.Name = "nudMinSVInitial";
            this.nudMinSVInitial.Size = new System.Drawing.Size(80, 20);
            this.nudMinSVInitial.TabIndex = 7;
            this.nudMinSVInitial.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labMinSVs
            // 
            this.labMinSVs.AutoSize = true;
            this.labMinSVs.Location = new System.Drawing.Point(6, 47);
            this.labMinSVs.Name = "labMinSVs";
            this.labMinSVs.Size = new System.Drawing.Size(120, 13);
            this.labMinSVs.TabIndex = 8;
            this.labMinSVs.Text = "Min. SVs:";
            // 
            // nudMinSVs
            // 
            this.nudMinSVs.Location = new System.Drawing.Point(138, 45);
            this.nudMinSVs.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.nudMinSVs.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudMinSVs.Name = "nudMinSVs";
            this.nudMinSVs.Size = new System.Drawing.Size(80, 20);
            this.nudMinSVs.TabIndex = 9;
            this.nudMinSVs.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labMaxSVs
            // 
            this.labMaxSVs.AutoSize = true;
            this.labMaxSVs.Location = new System.Drawing.Point(6, 73);
            this.labMaxSVs.Name = "labMaxSVs";
            this.labMaxSVs.Size = new System.Drawing.Size(120, 13);
            this.labMaxSVs.TabIndex = 10;
            this.labMaxSVs.Text = "Max. SVs:";
            // 
            // nudMaxSVs
            // 
            this.nudMaxSVs.Location = new System.Drawing.Point(138, 71);
            this.nudMaxSVs.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.nudMaxSVs.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudMaxSVs.Name = "nudMaxSVs";
            this.nudMaxSVs.Size = new System.Drawing.Size(80, 20);
            this.nudMaxSVs.TabIndex = 11;
            this.nudMaxSVs.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labMinCN0Initial
            // 
            this.labMinCN0Initial.AutoSize = true;
            this.labMinCN0Initial.Location = new System.Drawing.Point(6, 99);
            this.labMinCN0Initial.Name = "labMinCN0Initial";
            this.labMinCN0Initial.Size = new System.Drawing.Size(120, 13);
            this.labMinCN0Initial.TabIndex = 12;
            this.labMinCN0Initial.Text = "Min. C/N0 initial fix:";
            // 
            // nudMinCN0Initial
            // 
            this.nudMinCN0Initial.Location = new System.Drawing.Point(138, 97);
            this.nudMinCN0Initial.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudMinCN0Initial.Name = "nudMinCN0Initial";
            this.nudMinCN0Initial.Size = new System.Drawing.Size(80, 20);
            this.nudMinCN0Initial.TabIndex = 13;
            this.nudMinCN0Initial.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labMinCN0After
            // 
            this.labMinCN0After.AutoSize = true;
            this.labMinCN0After.Location = new System.Drawing.Point(6, 125);
            this.labMinCN0After.Name = "labMinCN0After";
            this.labMinCN0After.Size = new System.Drawing.Size(120, 13);
            this.labMinCN0After.TabIndex = 14;
            this.labMinCN0After.Text = "Min. C/N0 navigation:";
            // 
            // nudMinCN0After
            // 
            this.nudMinCN0After.Location = new System.Drawing.Point(138, 123);
            this.nudMinCN0After.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudMinCN0After.Name = "nudMinCN0After";
            this.nudMinCN0After.Size = new System.Drawing.Size(80, 20);
            this.nudMinCN0After.TabIndex = 15;
            this.nudMinCN0After.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labMinELE
            // 
            this.labMinELE.AutoSize = true;
            this.labMinELE.Location = new System.Drawing.Point(6, 151);
            this.labMinELE.Name = "labMinELE";
            this.labMinELE.Size = new System.Drawing.Size(120, 13);
            this.labMinELE.TabIndex = 16;
            this.labMinELE.Text = "Min. elevation (deg):";
            // 
            // nudMinELE
            // 
            this.nudMinELE.Location = new System.Drawing.Point(138, 149);
            this.nudMinELE.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudMinELE.Name = "nudMinELE";
            this.nudMinELE.Size = new System.Drawing.Size(80, 20);
            this.nudMinELE.TabIndex = 17;
            this.nudMinELE.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.labPdop);
            this.groupBox3.Controls.Add(this.nudPdop);
            this.groupBox3.Controls.Add(this.labTdop);
            this.groupBox3.Controls.Add(this.nudTdop);
            this.groupBox3.Controls.Add(this.labPacc);
            this.groupBox3.Controls.Add(this.nudPacc);
            this.groupBox3.Controls.Add(this.labTacc);
            this.groupBox3.Controls.Add(this.nudTacc);
            this.groupBox3.Controls.Add(this.labStaticThres);
            this.groupBox3.Controls.Add(this.nudStaticThres);
            this.groupBox3.Controls.Add(this.labDgpsto);
            this.groupBox3.Controls.Add(this.nudDgpsto);
            this.groupBox3.Controls.Add(this.labMaxDR);
            this.groupBox3.Controls.Add(this.nudMaxDR);
            this.groupBox3.Location = new System.Drawing.Point(250, 30);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(230, 203);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Masks and timeouts";
            // 
            // labPdop
            // 
            this.labPdop.AutoSize = true;
            this.labPdop.Location = new System.Drawing.Point(6, 21);
            this.labPdop.Name = "labPdop";
            this.labPdop.Size = new System.Drawing.Size(120, 13);
            this.labPdop.TabIndex = 18;
            this.labPdop.Text = "PDOP mask:";
            // 
            // nudPdop
            // 
            this.nudPdop.Location = new System.Drawing.Point(138, 19);
            this.nudPdop.Maximum = new decimal(new int[] { 6553, 0, 0, 0 });
            this.nudPdop.Name = "nudPdop";
            this.nudPdop.Size = new System.Drawing.Size(80, 20);
            this.nudPdop.TabIndex = 19;
            this.nudPdop.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labTdop
            // 
            this.labTdop.AutoSize = true;
            this.labTdop.Location = new System.Drawing.Point(6, 47);
            this.labTdop.Name = "labTdop";
            this.labTdop.Size = new System.Drawing.Size(120, 13);
            this.labTdop.TabIndex = 20;
            this.labTdop.Text = "TDOP mask:";
            // 
            // nudTdop
            // 
            this.nudTdop.Location = new System.Drawing.Point(138, 45);
            this.nudTdop.Maximum = new decimal(new int[] { 6553, 0, 0, 0 });
            this.nudTdop.Name = "nudTdop";
            this.nudTdop.Size = new System.Drawing.Size(80, 20);
            this.nudTdop.TabIndex = 21;
            this.nudTdop.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labPacc
            // 
            this.labPacc.AutoSize = true;
            this.labPacc.Location = new System.Drawing.Point(6, 73);
            this.labPacc.Name = "labPacc";
            this.labPacc.Size = new System.Drawing.Size(120, 13);
            this.labPacc.TabIndex = 22;
            this.labPacc.Text = "Position accuracy (m):";
            // 
            // nudPacc
            // 
            this.nudPacc.Location = new System.Drawing.Point(138, 71);
            this.nudPacc.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudPacc.Name = "nudPacc";
            this.nudPacc.Size = new System.Drawing.Size(80, 20);
            this.nudPacc.TabIndex = 23;
            this.nudPacc.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labTacc
            // 
            this.labTacc.AutoSize = true;
            this.labTacc.Location = new System.Drawing.Point(6, 99);
            this.labTacc.Name = "labTacc";
            this.labTacc.Size = new System.Drawing.Size(120, 13);
            this.labTacc.TabIndex = 24;
            this.labTacc.Text = "Time accuracy mask:";
            // 
            // nudTacc
            // 
            this.nudTacc.Location = new System.Drawing.Point(138, 97);
            this.nudTacc.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudTacc.Name = "nudTacc";
            this.nudTacc.Size = new System.Drawing.Size(80, 20);
            this.nudTacc.TabIndex = 25;
            this.nudTacc.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labStaticThres
            // 
            this.labStaticThres.AutoSize = true;
            this.labStaticThres.Location = new System.Drawing.Point(6, 125);
            this.labStaticThres.Name = "labStaticThres";
            this.labStaticThres.Size = new System.Drawing.Size(120, 13);
            this.labStaticThres.TabIndex = 26;
            this.labStaticThres.Text = "Static hold threshold:";
            // 
            // nudStaticThres
            // 
            this.nudStaticThres.Location = new System.Drawing.Point(138, 123);
            this.nudStaticThres.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudStaticThres.Name = "nudStaticThres";
            this.nudStaticThres.Size = new System.Drawing.Size(80, 20);
            this.nudStaticThres.TabIndex = 27;
            this.nudStaticThres.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labDgpsto
            // 
            this.labDgpsto.AutoSize = true;
            this.labDgpsto.Location = new System.Drawing.Point(6, 151);
            this.labDgpsto.Name = "labDgpsto";
            this.labDgpsto.Size = new System.Drawing.Size(120, 13);
            this.labDgpsto.TabIndex = 28;
            this.labDgpsto.Text = "DGPS timeout:";
            // 
            // nudDgpsto
            // 
            this.nudDgpsto.Location = new System.Drawing.Point(138, 149);
            this.nudDgpsto.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudDgpsto.Name = "nudDgpsto";
            this.nudDgpsto.Size = new System.Drawing.Size(80, 20);
            this.nudDgpsto.TabIndex = 29;
            this.nudDgpsto.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // labMaxDR
            // 
            this.labMaxDR.AutoSize = true;
            this.labMaxDR.Location = new System.Drawing.Point(6, 177);
            this.labMaxDR.Name = "labMaxDR";
            this.labMaxDR.Size = new System.Drawing.Size(120, 13);
            this.labMaxDR.TabIndex = 30;
            this.labMaxDR.Text = "Max. DR bridge:";
            // 
            // nudMaxDR
            // 
            this.nudMaxDR.Location = new System.Drawing.Point(138, 175);
            this.nudMaxDR.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudMaxDR.Name = "nudMaxDR";
            this.nudMaxDR.Size = new System.Drawing.Size(80, 20);
            this.nudMaxDR.TabIndex = 31;
            this.nudMaxDR.ValueChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbRaimCheck);
            this.groupBox4.Controls.Add(this.cbAlmanachNav);
            this.groupBox4.Location = new System.Drawing.Point(250, 239);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(230, 73);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Flags";
            // 
            // cbRaimCheck
            // 
            this.cbRaimCheck.AutoSize = true;
            this.cbRaimCheck.Location = new System.Drawing.Point(9, 21);
            this.cbRaimCheck.Name = "cbRaimCheck";
            this.cbRaimCheck.Size = new System.Drawing.Size(150, 17);
            this.cbRaimCheck.TabIndex = 32;
            this.cbRaimCheck.Text = "RAIM check";
            this.cbRaimCheck.UseVisualStyleBackColor = true;
            this.cbRaimCheck.CheckedChanged += new System.EventHandler(this.field_ValueChanged);
            // 
            // cbAlmanachNav
            // 
            this.cbAlmanachNav.AutoSize = true;
            this.cbAlmanachNav.Location = new System.Drawing.Point(9, 47);
            this.cbAlmanachNav.Name = "cbAlmanachNav";
            this.cbAlmanachNav.Size = new System.Drawing.Size(150, 17);
            this.cbAlmanachNav.TabIndex = 33;
            this.cbAlmanachNav.Text = "Almanac navigation";
            this.cbAlmanachNav.UseVisualStyleBackColor = true;
            this.cbAlmanachNav.CheckedChanged += new System.EventHandler(this.field_ValueChanged);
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
            this.statusStrip1.Location = new System.Drawing.Point(0, 318);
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
            // NavSetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 340);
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
            this.Name = "NavSetForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Navigation Settings";
            ((System.ComponentModel.ISupportInitialize)(this.nudPlatform)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFixMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFixedAltitude)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinSVInitial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinSVs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxSVs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinCN0Initial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinCN0After)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinELE)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPdop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTdop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPacc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTacc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStaticThres)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDgpsto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxDR)).EndInit();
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
