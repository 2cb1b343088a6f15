/*
 * Holds one SBAS_Config in memory and lets the user edit it through radio buttons and check boxes,
 * copy it to and from a WSG100Device, and save or load it as an .sbs options file through
 * OptionManager. UpdateFields pushes cfg into the controls and the CheckedChanged handlers pull
 * control changes back into cfg, so cfg is the single value every path reads and writes. The
 * setModeInternal flag is raised while UpdateFields runs, so the guarded handlers ignore the
 * control changes it makes itself. Loading from the device or a file replaces cfg first and then
 * calls UpdateFields to redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace FENVERIA
{
    public class SbasForm : Form
    {
        /// <summary>
        /// Device used by the read and write menu items; the constructor calls IsOpen on it, so it
        /// must not be null.
        /// </summary>
        WSG100Device evmetix = null;
        /// <summary>
        /// Working configuration edited by every handler; a successful device read replaces the
        /// whole object with the one the device returned.
        /// </summary>
        SBAS_Config cfg;
        /// <summary>
        /// True only while UpdateFields copies cfg into the controls, so the mode, auto-scan and
        /// PRN handlers return early instead of rebuilding cfg from controls that are still half
        /// updated or calling UpdateFields again.
        /// </summary>
        bool setModeInternal = false;


        // designer stuff

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private RadioButton rbSBASEnabled;
        private RadioButton rbSBASDisabled;
        private GroupBox groupBox2;
        private CheckBox cbUseGEOs;
        private CheckBox cbUseDiffCorrections;
        private CheckBox cbUseIntegrityInformation;
        private CheckBox cbTestModeUseData;
        private GroupBox groupBox3;
        private RadioButton rbChannels3;
        private RadioButton rbChannels2;
        private RadioButton rbChannels1;
        private RadioButton rbChannels0;
        private GroupBox groupBox4;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem btnReadFromDevice;
        private ToolStripMenuItem btnWriteToDevice;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem btnClose;
        private CheckBox cbPrn124;
        private CheckBox cbPrn123;
        private CheckBox cbPrn122;
        private CheckBox cbPrn121;
        private CheckBox cbPrn120;
        private Button btnSetMSAS;
        private Button btnSetEGNOS;
        private Button btnSetWAAS;
        private CheckBox cbPrn138;
        private CheckBox cbPrn137;
        private CheckBox cbPrn136;
        private CheckBox cbPrn135;
        private CheckBox cbPrn134;
        private CheckBox cbPrn133;
        private CheckBox cbPrn132;
        private CheckBox cbPrn131;
        private CheckBox cbPrn130;
        private CheckBox cbPrn129;
        private CheckBox cbPrn128;
        private CheckBox cbPrn127;
        private CheckBox cbPrn126;
        private CheckBox cbPrn125;
        private CheckBox cbAutoScan;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel labStatus;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem btnFileRead;
        private ToolStripMenuItem btnFileWrite;


        // initialization
        public SbasForm(WSG100Device evmetix)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.evmetix = evmetix;
            // IsOpen is checked only once here; if the device closes later the items stay enabled,
            // and both click handlers check IsOpen again and return without doing anything.
            this.btnWriteToDevice.Enabled = evmetix.IsOpen();
            this.btnReadFromDevice.Enabled = evmetix.IsOpen();

            setModeInternal = false;

            // cfg must exist before SetDefaults fills it and UpdateFields shows it; the defaults
            // match the designer's initial states (Disabled, 1 channel, Auto Scan checked).
            cfg = new SBAS_Config();

            SetDefaults();
            UpdateFields();
        }

        // file save/read
        private bool SaveToFile(string path)
        {
            // Section "SBAS" and these key names must stay the same as in ReadFromFile, or a saved
            // file loads back as defaults.
            OptionManager options = new OptionManager("SBAS_Settings");

            // save all defaults
            options.SetValue("SBAS", "sbasEnabled", cfg.sbasEnabled);
            options.SetValue("SBAS", "useDataInTestMode", cfg.useDataInTestMode);
            options.SetValue("SBAS", "useGEOs", cfg.useGEOs);
            options.SetValue("SBAS", "useDifferentialCorrections", cfg.useDifferentialCorrections);
            options.SetValue("SBAS", "useIntegrityInformation", cfg.useIntegrityInformation);
            options.SetValue("SBAS", "sbasChannels", cfg.sbasChannels);
            options.SetValue("SBAS", "scanmode", cfg.scanmode);
            // write to file
            return options.Save(path);
        }
        private bool ReadFromFile(string path)
        {
            // If Read fails, the method returns before touching cfg, so the current settings
            // survive an unreadable file.
            OptionManager options = new OptionManager("SBAS_Settings");
            if (!options.Read(path))
                return false;   // failed to read file
            // read all defaults
            cfg.sbasEnabled = options.GetValue("SBAS", "sbasEnabled", false);
            cfg.useDataInTestMode = options.GetValue("SBAS", "useDataInTestMode", false);
            cfg.useGEOs = options.GetValue("SBAS", "useGEOs", false);
            cfg.useDifferentialCorrections = options.GetValue("SBAS", "useDifferentialCorrections", false);
            cfg.useIntegrityInformation = options.GetValue("SBAS", "useIntegrityInformation", false);
            cfg.sbasChannels = options.GetValue("SBAS", "sbasChannels", 1);
            cfg.scanmode = (SBAS_Prn)options.GetValueEnum("SBAS", "scanmode", typeof(SBAS_Prn), SBAS_Prn.AUTOSCAN);
            return true;
        }

        // defaults, update, reconfigure
        private void SetDefaults()
        {
            cfg.sbasEnabled = false;
            cfg.useDataInTestMode = false;
            cfg.useGEOs = false;
            cfg.useDifferentialCorrections = false;
            cfg.useIntegrityInformation = false;
            cfg.sbasChannels = 1;
            cfg.scanmode = SBAS_Prn.AUTOSCAN;
        }

        /// <summary>
        /// The SBAS Enabled/Disabled radios and the menu are never disabled here, so the user can
        /// always switch SBAS back on.
        /// </summary>
        private void EnableDisable(bool enable)
        {
            // global
            this.cbTestModeUseData.Enabled = enable;
            this.cbUseDiffCorrections.Enabled = enable;
            this.cbUseGEOs.Enabled = enable;
            this.cbUseIntegrityInformation.Enabled = enable;

            // search channels
            this.rbChannels0.Enabled = enable;
            this.rbChannels1.Enabled = enable;
            this.rbChannels2.Enabled = enable;
            this.rbChannels3.Enabled = enable;

            // prn
            this.cbAutoScan.Enabled = enable;
            this.cbPrn120.Enabled = enable;
            this.cbPrn121.Enabled = enable;
            this.cbPrn122.Enabled = enable;
            this.cbPrn123.Enabled = enable;
            this.cbPrn124.Enabled = enable;
            this.cbPrn125.Enabled = enable;
            this.cbPrn126.Enabled = enable;
            this.cbPrn127.Enabled = enable;
            this.cbPrn128.Enabled = enable;
            this.cbPrn129.Enabled = enable;
            this.cbPrn130.Enabled = enable;
            this.cbPrn131.Enabled = enable;
            this.cbPrn132.Enabled = enable;
            this.cbPrn133.Enabled = enable;
            this.cbPrn134.Enabled = enable;
            this.cbPrn135.Enabled = enable;
            this.cbPrn136.Enabled = enable;
            this.cbPrn137.Enabled = enable;
            this.cbPrn138.Enabled = enable;

            this.btnSetEGNOS.Enabled = enable;
            this.btnSetMSAS.Enabled = enable;
            this.btnSetWAAS.Enabled = enable;
        }
        private void UpdateFields()
        {
            // Raised before any Checked assignment so that the guarded handlers fired by these
            // assignments do not write back into cfg.
            setModeInternal = true;

            // global
            this.rbSBASEnabled.Checked = cfg.sbasEnabled;
            this.rbSBASDisabled.Checked = !cfg.sbasEnabled;
            this.cbTestModeUseData.Checked = cfg.useDataInTestMode;
            this.cbUseDiffCorrections.Checked = cfg.useDifferentialCorrections;
            this.cbUseGEOs.Checked = cfg.useGEOs;
            this.cbUseIntegrityInformation.Checked = cfg.useIntegrityInformation;

            // search channels
            if( cfg.sbasChannels==1 )
                this.rbChannels1.Checked = true;
            else if( cfg.sbasChannels ==2 )
                this.rbChannels2.Checked = true;
            else if (cfg.sbasChannels == 3)
                this.rbChannels3.Checked = true;
            else
                this.rbChannels0.Checked = true;

            // prn
            this.cbAutoScan.Checked = (cfg.scanmode == SBAS_Prn.AUTOSCAN);
            // Each PRN box shows whether its flag bit is set in scanmode, while Auto Scan above is
            // checked only when scanmode equals AUTOSCAN exactly.
            this.cbPrn120.Checked = ((cfg.scanmode & SBAS_Prn.PRN120)!=0);
            this.cbPrn121.Checked = ((cfg.scanmode & SBAS_Prn.PRN121) != 0);
            this.cbPrn122.Checked = ((cfg.scanmode & SBAS_Prn.PRN122) != 0);
            this.cbPrn123.Checked = ((cfg.scanmode & SBAS_Prn.PRN123) != 0);
            this.cbPrn124.Checked = ((cfg.scanmode & SBAS_Prn.PRN124) != 0);
            this.cbPrn125.Checked = ((cfg.scanmode & SBAS_Prn.PRN125) != 0);
            this.cbPrn126.Checked = ((cfg.scanmode & SBAS_Prn.PRN126) != 0);
            this.cbPrn127.Checked = ((cfg.scanmode & SBAS_Prn.PRN127) != 0);
            this.cbPrn128.Checked = ((cfg.scanmode & SBAS_Prn.PRN128) != 0);
            this.cbPrn129.Checked = ((cfg.scanmode & SBAS_Prn.PRN129) != 0);
            this.cbPrn130.Checked = ((cfg.scanmode & SBAS_Prn.PRN130) != 0);
            this.cbPrn131.Checked = ((cfg.scanmode & SBAS_Prn.PRN131) != 0);
            this.cbPrn132.Checked = ((cfg.scanmode & SBAS_Prn.PRN132) != 0);
            this.cbPrn133.Checked = ((cfg.scanmode & SBAS_Prn.PRN133) != 0);
            this.cbPrn134.Checked = ((cfg.scanmode & SBAS_Prn.PRN134) != 0);
            this.cbPrn135.Checked = ((cfg.scanmode & SBAS_Prn.PRN135) != 0);
            this.cbPrn136.Checked = ((cfg.scanmode & SBAS_Prn.PRN136) != 0);
            this.cbPrn137.Checked = ((cfg.scanmode & SBAS_Prn.PRN137) != 0);
            this.cbPrn138.Checked = ((cfg.scanmode & SBAS_Prn.PRN138) != 0);

            // Called last so the enabled state always follows the sbasEnabled value that was just
            // shown.
            EnableDisable(cfg.sbasEnabled);
            setModeInternal = false;
        }

        #region event_handler

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Not guarded by setModeInternal and shared by all four radios; it reads the count from
        /// whichever radio is checked, testing 0 through 3 in order, so it gives the same result
        /// whichever radio raised the event.
        /// </summary>
        private void rbChannels_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rbChannels0.Checked) cfg.sbasChannels = 0;
            else if (this.rbChannels1.Checked) cfg.sbasChannels = 1;
            else if (this.rbChannels2.Checked) cfg.sbasChannels = 2;
            else if (this.rbChannels3.Checked) cfg.sbasChannels = 3;
        }

        private void rbSBAS_Mode_CheckedChanged(object sender, EventArgs e)
        {
            // Both SBAS radios share this handler, so a single click raises it twice; UpdateFields
            // then re-enables or greys out the detail controls.
            if (setModeInternal) return;
            if (this.rbSBASEnabled.Checked) cfg.sbasEnabled = true;
            else if (this.rbSBASDisabled.Checked) { cfg.sbasEnabled = false; }
            UpdateFields();
        }

        private void cbAutoScan_CheckedChanged(object sender, EventArgs e)
        {
            // Only a change to checked resets the PRN selection; unchecking Auto Scan by itself
            // leaves cfg.scanmode unchanged.
            if (setModeInternal) return;
            if (this.cbAutoScan.Checked)
            {
                cfg.scanmode = SBAS_Prn.AUTOSCAN;
                UpdateFields();
            }
        }
        /// <summary>
        /// Rebuilds scanmode from scratch out of all 19 PRN boxes instead of toggling the one that
        /// changed, so cfg always matches the boxes.
        /// </summary>
        private void cbPRN_CheckedChanged(object sender, EventArgs e)
        {
            if (setModeInternal) return;

            // Starting from AUTOSCAN means that with no PRN box ticked the result is plain
            // AUTOSCAN, and Auto Scan gets ticked again.
            cfg.scanmode = SBAS_Prn.AUTOSCAN;

            cfg.scanmode |= (cbPrn120.Checked ? SBAS_Prn.PRN120 : 0);
            cfg.scanmode |= (cbPrn121.Checked ? SBAS_Prn.PRN121 : 0);
            cfg.scanmode |= (cbPrn122.Checked ? SBAS_Prn.PRN122 : 0);
            cfg.scanmode |= (cbPrn123.Checked ? SBAS_Prn.PRN123 : 0);
            cfg.scanmode |= (cbPrn124.Checked ? SBAS_Prn.PRN124 : 0);
            cfg.scanmode |= (cbPrn125.Checked ? SBAS_Prn.PRN125 : 0);
            cfg.scanmode |= (cbPrn126.Checked ? SBAS_Prn.PRN126 : 0);
            cfg.scanmode |= (cbPrn127.Checked ? SBAS_Prn.PRN127 : 0);
            cfg.scanmode |= (cbPrn128.Checked ? SBAS_Prn.PRN128 : 0);
            cfg.scanmode |= (cbPrn129.Checked ? SBAS_Prn.PRN129 : 0);
            cfg.scanmode |= (cbPrn130.Checked ? SBAS_Prn.PRN130 : 0);
            cfg.scanmode |= (cbPrn131.Checked ? SBAS_Prn.PRN131 : 0);
            cfg.scanmode |= (cbPrn132.Checked ? SBAS_Prn.PRN132 : 0);
            cfg.scanmode |= (cbPrn133.Checked ? SBAS_Prn.PRN133 : 0);
            cfg.scanmode |= (cbPrn134.Checked ? SBAS_Prn.PRN134 : 0);
            cfg.scanmode |= (cbPrn135.Checked ? SBAS_Prn.PRN135 : 0);
            cfg.scanmode |= (cbPrn136.Checked ? SBAS_Prn.PRN136 : 0);
            cfg.scanmode |= (cbPrn137.Checked ? SBAS_Prn.PRN137 : 0);
            cfg.scanmode |= (cbPrn138.Checked ? SBAS_Prn.PRN138 : 0);

            // Setting this raises cbAutoScan_CheckedChanged with the guard down: ticking PRN 120
            // gives AUTOSCAN|PRN120, which unticks Auto Scan and changes nothing else, while
            // unticking the last PRN box gives AUTOSCAN, which ticks it and runs UpdateFields.
            cbAutoScan.Checked = (cfg.scanmode == SBAS_Prn.AUTOSCAN);
        }

        /// <summary>
        /// These four handlers have no setModeInternal guard; during UpdateFields they only store
        /// back the value cfg already holds.
        /// </summary>
        private void cbTestModeUseData_CheckedChanged(object sender, EventArgs e)
        {
            cfg.useDataInTestMode = cbTestModeUseData.Checked;
        }

        private void cbUseIntegrityInformation_CheckedChanged(object sender, EventArgs e)
        {
            cfg.useIntegrityInformation = cbUseIntegrityInformation.Checked;
        }

        private void cbUseDiffCorrections_CheckedChanged(object sender, EventArgs e)
        {
            cfg.useDifferentialCorrections = cbUseDiffCorrections.Checked;
        }

        private void cbUseGEOs_CheckedChanged(object sender, EventArgs e)
        {
            cfg.useGEOs = cbUseGEOs.Checked;
        }

        /// <summary>
        /// ORs the two bits into the current selection without clearing others; for example PRN122
        /// plus Set WAAS gives PRN122|PRN135|PRN138, and UpdateFields then unticks Auto Scan.
        /// </summary>
        private void btnSetWAAS_Click(object sender, EventArgs e)
        {
            // on top of current selection
            cfg.scanmode |= SBAS_Prn.PRN135 | SBAS_Prn.PRN138;
            UpdateFields();
        }

        private void btnSetEGNOS_Click(object sender, EventArgs e)
        {
            // on top of current selection
            cfg.scanmode |= SBAS_Prn.PRN120 | SBAS_Prn.PRN124 | SBAS_Prn.PRN126 | SBAS_Prn.PRN131;
            UpdateFields();
        }

        private void btnSetMSAS_Click(object sender, EventArgs e)
        {
            // on top of current selection
            cfg.scanmode |= SBAS_Prn.PRN129 | SBAS_Prn.PRN137;
            UpdateFields();
        }

        /// <summary>
        /// The status is cleared and DoEvents lets the form repaint before the blocking device
        /// call; if the device is not open the method returns with an empty status and no message.
        /// </summary>
        private void btnReadFromDevice_Click(object sender, EventArgs e)
        {
            labStatus.Text = "";
            Application.DoEvents();
            if (!this.evmetix.IsOpen()) return;
            labStatus.Text = "Reading settings from device...";
            SBAS_Config l_cfg;
            if (this.evmetix.ReadSBAS(out l_cfg))
            {
                // The form takes over the object returned by the device; on failure cfg and the
                // controls keep their earlier values.
                cfg = l_cfg;
                UpdateFields();
                labStatus.Text += " Ready.";
            }
            else
                labStatus.Text += " ERROR!";
        }
        private void btnWriteToDevice_Click(object sender, EventArgs e)
        {
            // Always passed as true, so every write asks WriteSBAS to keep the settings in flash.
            bool save_to_flash = true;  // always
            labStatus.Text = "";
            Application.DoEvents();
            if (!this.evmetix.IsOpen()) return;
            labStatus.Text = "Writing settings to device...";
            Application.DoEvents();
            if (this.evmetix.WriteSBAS(cfg, save_to_flash))
            {
                // Reading back after a successful write makes the form show what the device
                // actually holds, not what was sent.
                labStatus.Text += " Re-reading settings from device...";
                Application.DoEvents();
                SBAS_Config l_cfg;
                if (this.evmetix.ReadSBAS(out l_cfg))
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
            // The starting folder is the last folder opened for this form, else the "Main" BaseDir
            // value, else the user's Documents folder; the assignment inside the condition gives
            // the second lookup.
            string startpath = OptionManager.GetVal("SbasForm", "OpenFileDir", "");
            if ((startpath == "") && ((startpath = OptionManager.GetVal("Main", "BaseDir", "")) == ""))
                startpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // instantiate dialog box
            OpenFileDialog dlgOpen = new OpenFileDialog();
            // configure open dialog box        
            dlgOpen.InitialDirectory = startpath;
            dlgOpen.Filter = "SBAS Settings Files (*.sbs)|*.sbs|All files (*.*)|*.*";
            dlgOpen.FilterIndex = 1;
            dlgOpen.RestoreDirectory = true;
            dlgOpen.CheckFileExists = true;
            dlgOpen.CheckPathExists = true;
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                // The folder is remembered only after the file was read; a failed read leaves both
                // cfg and the remembered folder unchanged.
                if (ReadFromFile(dlgOpen.FileName))
                {
                    UpdateFields();
                    OptionManager.AddVal("SbasForm", "OpenFileDir", Path.GetDirectoryName(dlgOpen.FileName), 10);
                }
            }
        }
        private void btnFileWrite_Click(object sender, EventArgs e)
        {
            // Uses the same fallback chain as reading, but remembers its own "SaveFileDir" key,
            // separate from the open folder.
            string startpath = OptionManager.GetVal("SbasForm", "SaveFileDir", "");
            if ((startpath == "") && ((startpath = OptionManager.GetVal("Main", "BaseDir", "")) == ""))
                startpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // instantiate dialog box
            SaveFileDialog dlgSave = new SaveFileDialog();
            // configure save dialog box        
            dlgSave.InitialDirectory = startpath;
            dlgSave.Filter = "SBAS Settings Files (*.sbs)|*.sbs";
            dlgSave.FilterIndex = 1;
            dlgSave.RestoreDirectory = true;
            dlgSave.CheckPathExists = true;
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                // Saving only reads cfg, so the controls need no refresh here.
                if (SaveToFile(dlgSave.FileName))
                {
                    OptionManager.AddVal("SbasForm", "SaveFileDir", Path.GetDirectoryName(dlgSave.FileName), 10);
                }
            }
        }

        #endregion //event_handler

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Releases only the designer's component container; the device passed to the
            // constructor is not disposed here.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Windows Form Designer generated code

		/// <summary>
		/// Designer layout; besides placing controls it wires all 19 PRN boxes to
		/// cbPRN_CheckedChanged, both SBAS radios to rbSBAS_Mode_CheckedChanged and all four
		/// channel radios to rbChannels_CheckedChanged, so renaming a handler or adding a box needs
		/// a matching change here.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbSBASEnabled = new System.Windows.Forms.RadioButton();
			this.rbSBASDisabled = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cbUseGEOs = new System.Windows.Forms.CheckBox();
			this.cbUseDiffCorrections = new System.Windows.Forms.CheckBox();
			this.cbUseIntegrityInformation = new System.Windows.Forms.CheckBox();
			this.cbTestModeUseData = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.rbChannels3 = new System.Windows.Forms.RadioButton();
			this.rbChannels2 = new System.Windows.Forms.RadioButton();
			this.rbChannels1 = new System.Windows.Forms.RadioButton();
			this.rbChannels0 = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btnSetMSAS = new System.Windows.Forms.Button();
			this.btnSetEGNOS = new System.Windows.Forms.Button();
			this.btnSetWAAS = new System.Windows.Forms.Button();
			this.cbPrn138 = new System.Windows.Forms.CheckBox();
			this.cbPrn137 = new System.Windows.Forms.CheckBox();
			this.cbPrn136 = new System.Windows.Forms.CheckBox();
			this.cbPrn135 = new System.Windows.Forms.CheckBox();
			this.cbPrn134 = new System.Windows.Forms.CheckBox();
			this.cbPrn133 = new System.Windows.Forms.CheckBox();
			this.cbPrn132 = new System.Windows.Forms.CheckBox();
			this.cbPrn131 = new System.Windows.Forms.CheckBox();
			this.cbPrn130 = new System.Windows.Forms.CheckBox();
			this.cbPrn129 = new System.Windows.Forms.CheckBox();
			this.cbPrn128 = new System.Windows.Forms.CheckBox();
			this.cbPrn127 = new System.Windows.Forms.CheckBox();
			this.cbPrn126 = new System.Windows.Forms.CheckBox();
			this.cbPrn125 = new System.Windows.Forms.CheckBox();
			this.cbPrn124 = new System.Windows.Forms.CheckBox();
			this.cbPrn123 = new System.Windows.Forms.CheckBox();
			this.cbPrn122 = new System.Windows.Forms.CheckBox();
			this.cbPrn121 = new System.Windows.Forms.CheckBox();
			this.cbPrn120 = new System.Windows.Forms.CheckBox();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.btnReadFromDevice = new System.Windows.Forms.ToolStripMenuItem();
			this.btnWriteToDevice = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.btnClose = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.labStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.cbAutoScan = new System.Windows.Forms.CheckBox();
			this.btnFileRead = new System.Windows.Forms.ToolStripMenuItem();
			this.btnFileWrite = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbSBASEnabled);
			this.groupBox1.Controls.Add(this.rbSBASDisabled);
			this.groupBox1.Location = new System.Drawing.Point(12, 27);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(340, 43);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "SBAS System";
			// 
			// rbSBASEnabled
			// 
			this.rbSBASEnabled.AutoSize = true;
			this.rbSBASEnabled.Location = new System.Drawing.Point(112, 19);
			this.rbSBASEnabled.Name = "rbSBASEnabled";
			this.rbSBASEnabled.Size = new System.Drawing.Size(64, 17);
			this.rbSBASEnabled.TabIndex = 1;
			this.rbSBASEnabled.Text = "Enabled";
			this.rbSBASEnabled.UseVisualStyleBackColor = true;
			this.rbSBASEnabled.CheckedChanged += new System.EventHandler(this.rbSBAS_Mode_CheckedChanged);
			// 
			// rbSBASDisabled
			// 
			this.rbSBASDisabled.AutoSize = true;
			this.rbSBASDisabled.Checked = true;
			this.rbSBASDisabled.Location = new System.Drawing.Point(6, 19);
			this.rbSBASDisabled.Name = "rbSBASDisabled";
			this.rbSBASDisabled.Size = new System.Drawing.Size(66, 17);
			this.rbSBASDisabled.TabIndex = 0;
			this.rbSBASDisabled.TabStop = true;
			this.rbSBASDisabled.Text = "Disabled";
			this.rbSBASDisabled.UseVisualStyleBackColor = true;
			this.rbSBASDisabled.CheckedChanged += new System.EventHandler(this.rbSBAS_Mode_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbUseGEOs);
			this.groupBox2.Controls.Add(this.cbUseDiffCorrections);
			this.groupBox2.Controls.Add(this.cbUseIntegrityInformation);
			this.groupBox2.Controls.Add(this.cbTestModeUseData);
			this.groupBox2.Location = new System.Drawing.Point(12, 76);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(340, 98);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "SBAS Settings";
			// 
			// cbUseGEOs
			// 
			this.cbUseGEOs.AutoSize = true;
			this.cbUseGEOs.Location = new System.Drawing.Point(6, 76);
			this.cbUseGEOs.Name = "cbUseGEOs";
			this.cbUseGEOs.Size = new System.Drawing.Size(276, 17);
			this.cbUseGEOs.TabIndex = 3;
			this.cbUseGEOs.Text = "Use SBAS GEOs as a ranging source (for navigation)";
			this.cbUseGEOs.UseVisualStyleBackColor = true;
			this.cbUseGEOs.CheckedChanged += new System.EventHandler(this.cbUseGEOs_CheckedChanged);
			// 
			// cbUseDiffCorrections
			// 
			this.cbUseDiffCorrections.AutoSize = true;
			this.cbUseDiffCorrections.Location = new System.Drawing.Point(6, 57);
			this.cbUseDiffCorrections.Name = "cbUseDiffCorrections";
			this.cbUseDiffCorrections.Size = new System.Drawing.Size(185, 17);
			this.cbUseDiffCorrections.TabIndex = 2;
			this.cbUseDiffCorrections.Text = "Use SBAS Differential Corrections";
			this.cbUseDiffCorrections.UseVisualStyleBackColor = true;
			this.cbUseDiffCorrections.CheckedChanged += new System.EventHandler(this.cbUseDiffCorrections_CheckedChanged);
			// 
			// cbUseIntegrityInformation
			// 
			this.cbUseIntegrityInformation.AutoSize = true;
			this.cbUseIntegrityInformation.Location = new System.Drawing.Point(6, 38);
			this.cbUseIntegrityInformation.Name = "cbUseIntegrityInformation";
			this.cbUseIntegrityInformation.Size = new System.Drawing.Size(171, 17);
			this.cbUseIntegrityInformation.TabIndex = 1;
			this.cbUseIntegrityInformation.Text = "Use SBAS Integrity Information";
			this.cbUseIntegrityInformation.UseVisualStyleBackColor = true;
			this.cbUseIntegrityInformation.CheckedChanged += new System.EventHandler(this.cbUseIntegrityInformation_CheckedChanged);
			// 
			// cbTestModeUseData
			// 
			this.cbTestModeUseData.AutoSize = true;
			this.cbTestModeUseData.Location = new System.Drawing.Point(6, 19);
			this.cbTestModeUseData.Name = "cbTestModeUseData";
			this.cbTestModeUseData.Size = new System.Drawing.Size(285, 17);
			this.cbTestModeUseData.TabIndex = 0;
			this.cbTestModeUseData.Text = "Use SBAS data even when in test mode (SBAS Msg 0)";
			this.cbTestModeUseData.UseVisualStyleBackColor = true;
			this.cbTestModeUseData.CheckedChanged += new System.EventHandler(this.cbTestModeUseData_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.rbChannels3);
			this.groupBox3.Controls.Add(this.rbChannels2);
			this.groupBox3.Controls.Add(this.rbChannels1);
			this.groupBox3.Controls.Add(this.rbChannels0);
			this.groupBox3.Location = new System.Drawing.Point(12, 180);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(340, 44);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Number of search channels";
			// 
			// rbChannels3
			// 
			this.rbChannels3.AutoSize = true;
			this.rbChannels3.Location = new System.Drawing.Point(255, 19);
			this.rbChannels3.Name = "rbChannels3";
			this.rbChannels3.Size = new System.Drawing.Size(77, 17);
			this.rbChannels3.TabIndex = 3;
			this.rbChannels3.Text = "3 channels";
			this.rbChannels3.UseVisualStyleBackColor = true;
			this.rbChannels3.CheckedChanged += new System.EventHandler(this.rbChannels_CheckedChanged);
			// 
			// rbChannels2
			// 
			this.rbChannels2.AutoSize = true;
			this.rbChannels2.Location = new System.Drawing.Point(172, 19);
			this.rbChannels2.Name = "rbChannels2";
			this.rbChannels2.Size = new System.Drawing.Size(77, 17);
			this.rbChannels2.TabIndex = 2;
			this.rbChannels2.Text = "2 channels";
			this.rbChannels2.UseVisualStyleBackColor = true;
			this.rbChannels2.CheckedChanged += new System.EventHandler(this.rbChannels_CheckedChanged);
			// 
			// rbChannels1
			// 
			this.rbChannels1.AutoSize = true;
			this.rbChannels1.Checked = true;
			this.rbChannels1.Location = new System.Drawing.Point(89, 19);
			this.rbChannels1.Name = "rbChannels1";
			this.rbChannels1.Size = new System.Drawing.Size(77, 17);
			this.rbChannels1.TabIndex = 1;
			this.rbChannels1.TabStop = true;
			this.rbChannels1.Text = "1 channels";
			this.rbChannels1.UseVisualStyleBackColor = true;
			this.rbChannels1.CheckedChanged += new System.EventHandler(this.rbChannels_CheckedChanged);
			// 
			// rbChannels0
			// 
			this.rbChannels0.AutoSize = true;
			this.rbChannels0.Location = new System.Drawing.Point(6, 19);
			this.rbChannels0.Name = "rbChannels0";
			this.rbChannels0.Size = new System.Drawing.Size(77, 17);
			this.rbChannels0.TabIndex = 0;
			this.rbChannels0.Text = "0 channels";
			this.rbChannels0.UseVisualStyleBackColor = true;
			this.rbChannels0.CheckedChanged += new System.EventHandler(this.rbChannels_CheckedChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cbAutoScan);
			this.groupBox4.Controls.Add(this.btnSetMSAS);
			this.groupBox4.Controls.Add(this.btnSetEGNOS);
			this.groupBox4.Controls.Add(this.btnSetWAAS);
			this.groupBox4.Controls.Add(this.cbPrn138);
			this.groupBox4.Controls.Add(this.cbPrn137);
			this.groupBox4.Controls.Add(this.cbPrn136);
			this.groupBox4.Controls.Add(this.cbPrn135);
			this.groupBox4.Controls.Add(this.cbPrn134);
			this.groupBox4.Controls.Add(this.cbPrn133);
			this.groupBox4.Controls.Add(this.cbPrn132);
			this.groupBox4.Controls.Add(this.cbPrn131);
			this.groupBox4.Controls.Add(this.cbPrn130);
			this.groupBox4.Controls.Add(this.cbPrn129);
			this.groupBox4.Controls.Add(this.cbPrn128);
			this.groupBox4.Controls.Add(this.cbPrn127);
			this.groupBox4.Controls.Add(this.cbPrn126);
			this.groupBox4.Controls.Add(this.cbPrn125);
			this.groupBox4.Controls.Add(this.cbPrn124);
			this.groupBox4.Controls.Add(this.cbPrn123);
			this.groupBox4.Controls.Add(this.cbPrn122);
			this.groupBox4.Controls.Add(this.cbPrn121);
			this.groupBox4.Controls.Add(this.cbPrn120);
			this.groupBox4.Location = new System.Drawing.Point(12, 230);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(340, 170);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "PRN Code";
			// 
			// cbAutoScan
			// 
			this.cbAutoScan.AutoSize = true;
			this.cbAutoScan.Checked = true;
			this.cbAutoScan.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAutoScan.Location = new System.Drawing.Point(6, 19);
			this.cbAutoScan.Name = "cbAutoScan";
			this.cbAutoScan.Size = new System.Drawing.Size(76, 17);
			this.cbAutoScan.TabIndex = 30;
			this.cbAutoScan.Text = "Auto Scan";
			this.cbAutoScan.UseVisualStyleBackColor = true;
			this.cbAutoScan.CheckedChanged += new System.EventHandler(this.cbAutoScan_CheckedChanged);
			// 
			// btnSetMSAS
			// 
			this.btnSetMSAS.Location = new System.Drawing.Point(237, 141);
			this.btnSetMSAS.Name = "btnSetMSAS";
			this.btnSetMSAS.Size = new System.Drawing.Size(75, 23);
			this.btnSetMSAS.TabIndex = 29;
			this.btnSetMSAS.Text = "Set MSAS";
			this.btnSetMSAS.UseVisualStyleBackColor = true;
			this.btnSetMSAS.Click += new System.EventHandler(this.btnSetMSAS_Click);
			// 
			// btnSetEGNOS
			// 
			this.btnSetEGNOS.Location = new System.Drawing.Point(133, 141);
			this.btnSetEGNOS.Name = "btnSetEGNOS";
			this.btnSetEGNOS.Size = new System.Drawing.Size(75, 23);
			this.btnSetEGNOS.TabIndex = 28;
			this.btnSetEGNOS.Text = "Set EGNOS";
			this.btnSetEGNOS.UseVisualStyleBackColor = true;
			this.btnSetEGNOS.Click += new System.EventHandler(this.btnSetEGNOS_Click);
			// 
			// btnSetWAAS
			// 
			this.btnSetWAAS.Location = new System.Drawing.Point(29, 141);
			this.btnSetWAAS.Name = "btnSetWAAS";
			this.btnSetWAAS.Size = new System.Drawing.Size(75, 23);
			this.btnSetWAAS.TabIndex = 27;
			this.btnSetWAAS.Text = "Set WAAS";
			this.btnSetWAAS.UseVisualStyleBackColor = true;
			this.btnSetWAAS.Click += new System.EventHandler(this.btnSetWAAS_Click);
			// 
			// cbPrn138
			// 
			this.cbPrn138.AutoSize = true;
			this.cbPrn138.Location = new System.Drawing.Point(234, 99);
			this.cbPrn138.Name = "cbPrn138";
			this.cbPrn138.Size = new System.Drawing.Size(70, 17);
			this.cbPrn138.TabIndex = 25;
			this.cbPrn138.Text = "PRN 138";
			this.cbPrn138.UseVisualStyleBackColor = true;
			this.cbPrn138.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn137
			// 
			this.cbPrn137.AutoSize = true;
			this.cbPrn137.Location = new System.Drawing.Point(234, 80);
			this.cbPrn137.Name = "cbPrn137";
			this.cbPrn137.Size = new System.Drawing.Size(70, 17);
			this.cbPrn137.TabIndex = 24;
			this.cbPrn137.Text = "PRN 137";
			this.cbPrn137.UseVisualStyleBackColor = true;
			this.cbPrn137.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn136
			// 
			this.cbPrn136.AutoSize = true;
			this.cbPrn136.Location = new System.Drawing.Point(234, 61);
			this.cbPrn136.Name = "cbPrn136";
			this.cbPrn136.Size = new System.Drawing.Size(70, 17);
			this.cbPrn136.TabIndex = 23;
			this.cbPrn136.Text = "PRN 136";
			this.cbPrn136.UseVisualStyleBackColor = true;
			this.cbPrn136.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn135
			// 
			this.cbPrn135.AutoSize = true;
			this.cbPrn135.Location = new System.Drawing.Point(234, 42);
			this.cbPrn135.Name = "cbPrn135";
			this.cbPrn135.Size = new System.Drawing.Size(70, 17);
			this.cbPrn135.TabIndex = 22;
			this.cbPrn135.Text = "PRN 135";
			this.cbPrn135.UseVisualStyleBackColor = true;
			this.cbPrn135.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn134
			// 
			this.cbPrn134.AutoSize = true;
			this.cbPrn134.Location = new System.Drawing.Point(158, 118);
			this.cbPrn134.Name = "cbPrn134";
			this.cbPrn134.Size = new System.Drawing.Size(70, 17);
			this.cbPrn134.TabIndex = 21;
			this.cbPrn134.Text = "PRN 134";
			this.cbPrn134.UseVisualStyleBackColor = true;
			this.cbPrn134.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn133
			// 
			this.cbPrn133.AutoSize = true;
			this.cbPrn133.Location = new System.Drawing.Point(158, 99);
			this.cbPrn133.Name = "cbPrn133";
			this.cbPrn133.Size = new System.Drawing.Size(70, 17);
			this.cbPrn133.TabIndex = 20;
			this.cbPrn133.Text = "PRN 133";
			this.cbPrn133.UseVisualStyleBackColor = true;
			this.cbPrn133.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn132
			// 
			this.cbPrn132.AutoSize = true;
			this.cbPrn132.Location = new System.Drawing.Point(158, 80);
			this.cbPrn132.Name = "cbPrn132";
			this.cbPrn132.Size = new System.Drawing.Size(70, 17);
			this.cbPrn132.TabIndex = 19;
			this.cbPrn132.Text = "PRN 132";
			this.cbPrn132.UseVisualStyleBackColor = true;
			this.cbPrn132.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn131
			// 
			this.cbPrn131.AutoSize = true;
			this.cbPrn131.Location = new System.Drawing.Point(158, 61);
			this.cbPrn131.Name = "cbPrn131";
			this.cbPrn131.Size = new System.Drawing.Size(70, 17);
			this.cbPrn131.TabIndex = 18;
			this.cbPrn131.Text = "PRN 131";
			this.cbPrn131.UseVisualStyleBackColor = true;
			this.cbPrn131.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn130
			// 
			this.cbPrn130.AutoSize = true;
			this.cbPrn130.Location = new System.Drawing.Point(158, 42);
			this.cbPrn130.Name = "cbPrn130";
			this.cbPrn130.Size = new System.Drawing.Size(70, 17);
			this.cbPrn130.TabIndex = 17;
			this.cbPrn130.Text = "PRN 130";
			this.cbPrn130.UseVisualStyleBackColor = true;
			this.cbPrn130.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn129
			// 
			this.cbPrn129.AutoSize = true;
			this.cbPrn129.Location = new System.Drawing.Point(82, 118);
			this.cbPrn129.Name = "cbPrn129";
			this.cbPrn129.Size = new System.Drawing.Size(70, 17);
			this.cbPrn129.TabIndex = 16;
			this.cbPrn129.Text = "PRN 129";
			this.cbPrn129.UseVisualStyleBackColor = true;
			this.cbPrn129.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn128
			// 
			this.cbPrn128.AutoSize = true;
			this.cbPrn128.Location = new System.Drawing.Point(82, 99);
			this.cbPrn128.Name = "cbPrn128";
			this.cbPrn128.Size = new System.Drawing.Size(70, 17);
			this.cbPrn128.TabIndex = 15;
			this.cbPrn128.Text = "PRN 128";
			this.cbPrn128.UseVisualStyleBackColor = true;
			this.cbPrn128.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn127
			// 
			this.cbPrn127.AutoSize = true;
			this.cbPrn127.Location = new System.Drawing.Point(82, 80);
			this.cbPrn127.Name = "cbPrn127";
			this.cbPrn127.Size = new System.Drawing.Size(70, 17);
			this.cbPrn127.TabIndex = 14;
			this.cbPrn127.Text = "PRN 127";
			this.cbPrn127.UseVisualStyleBackColor = true;
			this.cbPrn127.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn126
			// 
			this.cbPrn126.AutoSize = true;
			this.cbPrn126.Location = new System.Drawing.Point(82, 61);
			this.cbPrn126.Name = "cbPrn126";
			this.cbPrn126.Size = new System.Drawing.Size(70, 17);
			this.cbPrn126.TabIndex = 13;
			this.cbPrn126.Text = "PRN 126";
			this.cbPrn126.UseVisualStyleBackColor = true;
			this.cbPrn126.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn125
			// 
			this.cbPrn125.AutoSize = true;
			this.cbPrn125.Location = new System.Drawing.Point(82, 42);
			this.cbPrn125.Name = "cbPrn125";
			this.cbPrn125.Size = new System.Drawing.Size(70, 17);
			this.cbPrn125.TabIndex = 12;
			this.cbPrn125.Text = "PRN 125";
			this.cbPrn125.UseVisualStyleBackColor = true;
			this.cbPrn125.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn124
			// 
			this.cbPrn124.AutoSize = true;
			this.cbPrn124.Location = new System.Drawing.Point(6, 118);
			this.cbPrn124.Name = "cbPrn124";
			this.cbPrn124.Size = new System.Drawing.Size(70, 17);
			this.cbPrn124.TabIndex = 11;
			this.cbPrn124.Text = "PRN 124";
			this.cbPrn124.UseVisualStyleBackColor = true;
			this.cbPrn124.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn123
			// 
			this.cbPrn123.AutoSize = true;
			this.cbPrn123.Location = new System.Drawing.Point(6, 99);
			this.cbPrn123.Name = "cbPrn123";
			this.cbPrn123.Size = new System.Drawing.Size(70, 17);
			this.cbPrn123.TabIndex = 10;
			this.cbPrn123.Text = "PRN 123";
			this.cbPrn123.UseVisualStyleBackColor = true;
			this.cbPrn123.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn122
			// 
			this.cbPrn122.AutoSize = true;
			this.cbPrn122.Location = new System.Drawing.Point(6, 80);
			this.cbPrn122.Name = "cbPrn122";
			this.cbPrn122.Size = new System.Drawing.Size(70, 17);
			this.cbPrn122.TabIndex = 9;
			this.cbPrn122.Text = "PRN 122";
			this.cbPrn122.UseVisualStyleBackColor = true;
			this.cbPrn122.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn121
			// 
			this.cbPrn121.AutoSize = true;
			this.cbPrn121.Location = new System.Drawing.Point(6, 61);
			this.cbPrn121.Name = "cbPrn121";
			this.cbPrn121.Size = new System.Drawing.Size(70, 17);
			this.cbPrn121.TabIndex = 8;
			this.cbPrn121.Text = "PRN 121";
			this.cbPrn121.UseVisualStyleBackColor = true;
			this.cbPrn121.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// cbPrn120
			// 
			this.cbPrn120.AutoSize = true;
			this.cbPrn120.Location = new System.Drawing.Point(6, 42);
			this.cbPrn120.Name = "cbPrn120";
			this.cbPrn120.Size = new System.Drawing.Size(70, 17);
			this.cbPrn120.TabIndex = 7;
			this.cbPrn120.Text = "PRN 120";
			this.cbPrn120.UseVisualStyleBackColor = true;
			this.cbPrn120.CheckedChanged += new System.EventHandler(this.cbPRN_CheckedChanged);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.menuStrip1.Size = new System.Drawing.Size(361, 24);
			this.menuStrip1.TabIndex = 3;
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
			this.statusStrip1.Location = new System.Drawing.Point(0, 405);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(361, 22);
			this.statusStrip1.SizingGrip = false;
			this.statusStrip1.TabIndex = 4;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// labStatus
			// 
			this.labStatus.Name = "labStatus";
			this.labStatus.Size = new System.Drawing.Size(0, 17);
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
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(166, 6);
			// 
			// SbasForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(361, 427);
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
			this.Name = "SbasForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SBAS Settings";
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
