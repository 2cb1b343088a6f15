/*
 * Writes a track and its photos to a KMZ file through KML.CreateKMZ, using one KmlSettings object
 * that the constructor fills from the options and that every handler then shares. Without
 * interactive mode, the Shown handler writes straight to fileName and closes the dialog with OK or
 * Cancel. In interactive mode, Load settings replaces the settings and stores them back into the
 * options, and Save settings writes them out. Create then asks for the target path and closes with
 * OK only after a successful write. WriteKmz reports every failure in a message box, so callers
 * only see true or false.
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
    /// Writes a track and/or photos to a KMZ file for Google Earth with the KML settings kept in
    /// the options. Not interactive, fileName is the KMZ file and it is written as soon as the
    /// dialog is shown; interactive, fileName is a default base name (or null), the user may load
    /// or save a settings file and chooses the KMZ file.
    /// </summary>
    public class CreateKMZ : Form
    {
        private IContainer components;
        private Label labInfo;
        private Button btnLoadSettings;
        private Button btnSaveSettings;
        private Button btnCreate;
        private Button btnCancel;

        Track track;
        SortedDictionary<string, FileProp> photos;
        string fileName;
        bool interactive;
        /// <summary>
        /// The load, save and write handlers all use this one object, so settings loaded from a
        /// file are the ones the next write uses.
        /// </summary>
        KML.KmlSettings settings = new KML.KmlSettings();

        public CreateKMZ(Track track, SortedDictionary<string, FileProp> photos, string fileName, bool interactive)
        {
            InitializeComponent();
            this.track = track;
            this.photos = photos;
            this.fileName = fileName;
            this.interactive = interactive;
            settings.FromOptions(OptionManager.Opts());
            if (!interactive)
            {
                labInfo.Text = "Writing KMZ file " + fileName + " ...";
                // Cancel stays enabled, but the settings cannot be changed and no second write can
                // start while the automatic write runs.
                btnLoadSettings.Enabled = btnSaveSettings.Enabled = btnCreate.Enabled = false;
            }
        }

        private void CreateKMZ_Shown(object sender, EventArgs e)
        {
            if (!interactive)
            {
                // The write runs on the UI thread and blocks painting, so this paints the dialog
                // first and the "Writing KMZ file" text is visible during the write.
                Refresh();
                // Setting DialogResult on the modal form closes it, so the caller's ShowDialog
                // returns OK or Cancel to match the outcome.
                DialogResult = WriteKmz(fileName) ? DialogResult.OK : DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Returns true only when KML.CreateKMZ returns true; a false return and an exception each
        /// get their own message box. The finally block restores the cursor on every path.
        /// </summary>
        private bool WriteKmz(string dst)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                if (KML.CreateKMZ(dst, track, photos, settings))
                {
                    return true;
                }
                MessageBox.Show("Cannot create a temporary folder for the KMZ file.", "KMZ file error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Cannot write KMZ file\n\n{0}\n\n{1}", dst, ex.Message), "KMZ file error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            return false;
        }

        private void btnLoadSettings_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "KML settings (*.xml)|*.xml|All files (*.*)|*.*";
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            // On a read failure this returns before the options are touched, so the stored options
            // keep the previous values.
            if (!settings.FromFile(dlg.FileName))
            {
                MessageBox.Show("Cannot read KML settings from\n\n" + dlg.FileName, "Settings file error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The loaded settings are kept in the options for the next KMZ file.
            OptionManager.AddOptions(settings.ToOptions());
        }

        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "KML settings (*.xml)|*.xml|All files (*.*)|*.*";
            dlg.RestoreDirectory = true;
            // Because of short-circuit evaluation, ToFile runs only when the user confirmed a file
            // name.
            if (dlg.ShowDialog(this) == DialogResult.OK && !settings.ToFile(dlg.FileName))
            {
                MessageBox.Show("Cannot write KML settings to\n\n" + dlg.FileName, "Settings file error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "KMZ files (*.kmz)|*.kmz";
            // The start folder is read from the options under "TrackForm", "SaveFileDir", with an
            // empty default.
            dlg.InitialDirectory = OptionManager.GetVal("TrackForm", "SaveFileDir", "");
            // A null base name becomes an empty string, so the dialog opens with no suggested
            // name.
            dlg.FileName = fileName ?? string.Empty;
            dlg.RestoreDirectory = true;
            if (dlg.ShowDialog(this) == DialogResult.OK && WriteKmz(dlg.FileName))
            {
                // On cancel or a failed write the dialog stays open, so the user can pick another
                // path or change the settings.
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labInfo = new Label();
            this.btnLoadSettings = new Button();
            this.btnSaveSettings = new Button();
            this.btnCreate = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // labInfo
            // 
            this.labInfo.Location = new Point(12, 9);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new Size(400, 40);
            this.labInfo.TabIndex = 0;
            this.labInfo.Text = "Creates a KMZ file for Google Earth. The KML settings are kept in the options; load them from or save them to a settings file.";
            // 
            // btnLoadSettings
            // 
            this.btnLoadSettings.Location = new Point(12, 58);
            this.btnLoadSettings.Name = "btnLoadSettings";
            this.btnLoadSettings.Size = new Size(110, 23);
            this.btnLoadSettings.TabIndex = 1;
            this.btnLoadSettings.Text = "Load settings...";
            this.btnLoadSettings.UseVisualStyleBackColor = true;
            this.btnLoadSettings.Click += new EventHandler(this.btnLoadSettings_Click);
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.Location = new Point(128, 58);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new Size(110, 23);
            this.btnSaveSettings.TabIndex = 2;
            this.btnSaveSettings.Text = "Save settings...";
            this.btnSaveSettings.UseVisualStyleBackColor = true;
            this.btnSaveSettings.Click += new EventHandler(this.btnSaveSettings_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new Point(256, 96);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(75, 23);
            this.btnCreate.TabIndex = 3;
            this.btnCreate.Text = "Create...";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(337, 96);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // CreateKMZ
            // 
            this.AcceptButton = this.btnCreate;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(424, 131);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnSaveSettings);
            this.Controls.Add(this.btnLoadSettings);
            this.Controls.Add(this.labInfo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateKMZ";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Create KMZ file";
            this.Shown += new EventHandler(this.CreateKMZ_Shown);
            this.ResumeLayout(false);
        }
    }
}
