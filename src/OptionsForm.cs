/*
 * Dialog for editing the single "BaseDir" option in the "Main" section through OptionManager. The
 * constructor loads the stored value into the text box, and the folder button only changes the
 * text box. The value is written back only when OK is clicked, while Cancel or Escape close
 * without saving. With the control box hidden, the two buttons are the only way to close the
 * dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace FENVERIA {
    /// Form to set the various options in the program.
    public class OptionsForm : Form {
        private System.ComponentModel.IContainer components = null;
        private Button BtnOK;
        private Button BtnCancel;
        private Button btnBaseDirGetPath;
        private Label label2;
        private TextBox tbBaseDir;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might not be able to load this method if it was changed manually.
        private void InitializeComponent() {
            BtnOK = new Button();
            BtnCancel = new Button();
            btnBaseDirGetPath = new Button();
            label2 = new Label();
            tbBaseDir = new TextBox();
            SuspendLayout();
            // 
            // BtnOK
            // 
            BtnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtnOK.Location = new Point(94, 68);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new Size(75, 23);
            BtnOK.TabIndex = 1;
            BtnOK.Text = "OK";
            BtnOK.UseVisualStyleBackColor = true;
            BtnOK.Click += BtnOK_Click;
            // 
            // BtnCancel
            // 
            BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.Location = new Point(259, 68);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new Size(75, 23);
            BtnCancel.TabIndex = 2;
            BtnCancel.Text = "Cancel";
            BtnCancel.UseVisualStyleBackColor = true;
            BtnCancel.Click += BtnCancel_Click;
            // 
            // btnBaseDirGetPath
            // 
            btnBaseDirGetPath.Location = new Point(401, 22);
            btnBaseDirGetPath.Name = "btnBaseDirGetPath";
            btnBaseDirGetPath.Size = new Size(35, 23);
            btnBaseDirGetPath.TabIndex = 8;
            btnBaseDirGetPath.Text = "...";
            btnBaseDirGetPath.UseVisualStyleBackColor = true;
            btnBaseDirGetPath.Click += btnBaseDirGetPath_Click;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 9);
            label2.Name = "label2";
            label2.Size = new Size(77, 13);
            label2.TabIndex = 7;
            label2.Text = "Base directory:";
            // 
            // tbBaseDir
            // 
            tbBaseDir.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            tbBaseDir.Location = new Point(15, 25);
            tbBaseDir.Name = "tbBaseDir";
            tbBaseDir.Size = new Size(380, 20);
            tbBaseDir.TabIndex = 6;
            // 
            // OptionsForm
            // 
            AcceptButton = BtnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = BtnCancel;
            ClientSize = new Size(445, 104);
            ControlBox = false;
            Controls.Add(btnBaseDirGetPath);
            Controls.Add(label2);
            Controls.Add(tbBaseDir);
            Controls.Add(BtnCancel);
            Controls.Add(BtnOK);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OptionsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public OptionsForm() {
            InitializeComponent();

            // Populate the controls with the option values
            tbBaseDir.Text = OptionManager.GetVal("Main", "BaseDir", "");
        }

        private void BtnOK_Click(object sender, EventArgs e) {
            // Set option values based on user input
            OptionManager.SetVal("Main", "BaseDir", tbBaseDir.Text);

            // Close form
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void btnBaseDirGetPath_Click(object sender, EventArgs e) {
            // ask user what default folder name should be
            FolderBrowserDialog fb = new FolderBrowserDialog();
            string newFolder = null;
            // use current text value if exists
            if (Directory.Exists(tbBaseDir.Text))
                newFolder = tbBaseDir.Text;
            // otherwise use previously if exists
            if (newFolder == null || !Directory.Exists(newFolder))
                if ((newFolder = OptionManager.GetVal("Main", "BaseDir", "")) == "")
                    // finally use documents folder
                    newFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TMX");

            // With MyComputer as the root, the browser tree includes every drive, so the
            // preselected path can lie on any of them.
            fb.RootFolder = Environment.SpecialFolder.MyComputer;
            fb.SelectedPath = newFolder;
            fb.ShowNewFolderButton = true;
            fb.Description = "Please select the base folder for all subdirectories and files...";

            // Cancelling the browser leaves the text box unchanged.
            if (fb.ShowDialog() == DialogResult.OK) {
                tbBaseDir.Text = fb.SelectedPath;
            }
        }
    }
}
