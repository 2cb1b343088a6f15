/*
 * Shows a modal dialog where the user chooses whether EXIF tags are written by the internal writer
 * or by an external exiftool executable, and gives that executable's path. The caller sets ExePath
 * and UseExifExternalTool, shows the dialog, then reads both back after an OK result. The browse
 * button only fills in the path text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA
{
    public class PhotoTagExifOption : Form
    {
        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private Label label1;
        private TextBox tbExePath;
        private RadioButton rbUseExifExternal;
        private RadioButton rbUseExifInternal;
        private Button btnGetExePath;

        public PhotoTagExifOption()
        {
            InitializeComponent();
            // Makes the internal writer the starting choice.
            UseExifExternalTool = false;
        }

        public string ExePath
        {
            get
            {
                return tbExePath.Text;
            }
            set
            {
                tbExePath.Text = value;
            }
        }

        public bool UseExifExternalTool
        {
            get
            {
                return rbUseExifExternal.Checked;
            }
            set
            {
                // Both buttons are set explicitly because unchecking one radio button does not
                // check the other, so this keeps the pair consistent.
                rbUseExifInternal.Checked = !value;
                rbUseExifExternal.Checked = value;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnGetExePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();

            string defaultPath = null;
            // Browsing starts in the folder of the current path only if that file exists;
            // otherwise, or if the folder is gone, it falls back to the Start menu Programs
            // folder.
            if (System.IO.File.Exists(tbExePath.Text))
            {
                defaultPath = System.IO.Path.GetDirectoryName(tbExePath.Text);
            }
            if (defaultPath==null || !System.IO.Directory.Exists(defaultPath))
            {
                defaultPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs);
            }
            fileDlg.InitialDirectory = defaultPath;
            fileDlg.Filter = "ExifTool executable (exiftool.exe)|exiftool.exe|All files (*.*)|*.*";
            fileDlg.FilterIndex = 1;
            fileDlg.RestoreDirectory = true;
            fileDlg.Title = "Select exiftool command line executable...";
            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                // Cancelling the file dialog leaves the typed path unchanged.
                tbExePath.Text = fileDlg.FileName;
            }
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
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.label1 = new Label();
            this.tbExePath = new TextBox();
            this.rbUseExifExternal = new RadioButton();
            this.rbUseExifInternal = new RadioButton();
            this.btnGetExePath = new Button();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnOK.Location = new Point(116, 147);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 147);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(299, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "There are two ways for writing EXIF informations to photo files:";
            // 
            // tbExePath
            // 
            this.tbExePath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbExePath.Location = new Point(33, 109);
            this.tbExePath.Name = "tbExePath";
            this.tbExePath.Size = new Size(373, 20);
            this.tbExePath.TabIndex = 4;
            // 
            // rbUseExifExternal
            // 
            this.rbUseExifExternal.AutoSize = true;
            this.rbUseExifExternal.Location = new Point(12, 86);
            this.rbUseExifExternal.Name = "rbUseExifExternal";
            this.rbUseExifExternal.Size = new Size(149, 17);
            this.rbUseExifExternal.TabIndex = 5;
            this.rbUseExifExternal.Text = "Use external tool (exiftool):";
            this.rbUseExifExternal.UseVisualStyleBackColor = true;
            // 
            // rbUseExifInternal
            // 
            this.rbUseExifInternal.AutoSize = true;
            this.rbUseExifInternal.Checked = true;
            this.rbUseExifInternal.Location = new Point(12, 52);
            this.rbUseExifInternal.Name = "rbUseExifInternal";
            this.rbUseExifInternal.Size = new Size(404, 17);
            this.rbUseExifInternal.TabIndex = 6;
            this.rbUseExifInternal.TabStop = true;
            this.rbUseExifInternal.Text = "Use internal EXIF tag writer (WARNING: this will corrupt MakerNotes if available)";
            this.rbUseExifInternal.UseVisualStyleBackColor = true;
            // 
            // btnGetExePath
            // 
            this.btnGetExePath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnGetExePath.Location = new Point(412, 107);
            this.btnGetExePath.Name = "btnGetExePath";
            this.btnGetExePath.Size = new Size(38, 23);
            this.btnGetExePath.TabIndex = 8;
            this.btnGetExePath.Text = "...";
            this.btnGetExePath.UseVisualStyleBackColor = true;
            this.btnGetExePath.Click += new EventHandler(this.btnGetExePath_Click);
            // 
            // PhotoTagExifOption
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(462, 188);
            this.ControlBox = false;
            this.Controls.Add(this.btnGetExePath);
            this.Controls.Add(this.rbUseExifInternal);
            this.Controls.Add(this.rbUseExifExternal);
            this.Controls.Add(this.tbExePath);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "PhotoTagExifOption";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Choose EXIF write mode";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
