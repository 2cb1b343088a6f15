/*
 * Shows the result of an import in a modal dialog: a message line above two read-only boxes that
 * list errors and warnings one per line, each box titled with its count. The static ShowDialog
 * builds the form, fills all three parts, centers it over the owner and blocks until Close is
 * clicked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA
{
    public partial class ImportResultForm : Form
    {
        public ImportResultForm()
        {
            InitializeComponent();
        }

        // --------------------------------------------------------------------

        public static void ShowDialog(Form owner, String message, List<String> errors, List<String> warnings)
        {
            ImportResultForm im = new ImportResultForm();
            im.Message = message;
            im.SetErrorsMsgs(errors);
            im.SetWarningMsgs(warnings);

            // StartPosition is Manual, so this location is used as set; e.g. an owner at Left 100,
            // Width 800 and a form 400 wide gives 100 + (400 - 200) = 300.
            im.Location = new Point(owner.Left + (owner.Width / 2 - im.Width / 2), owner.Top + (owner.Height / 2 - im.Height / 2));

            im.ShowDialog();
        }

        public String Message
        {
            set { this.labMessage.Text = value; }
        }

        public void SetErrorsMsgs(List<String> msgs)
        {
            this.tbErrors.Clear();

            // A null list throws here; an empty list leaves the box blank and the title reads 0.
            foreach (String msg in msgs)
            {
                this.tbErrors.AppendText(msg + Environment.NewLine);
            }

            this.gbErrors.Text = String.Format("Import Errors: {0}", msgs.Count);
        }

        public void SetWarningMsgs(List<String> msgs)
        {
            this.tbWarnings.Clear();

            foreach (String msg in msgs)
            {
                this.tbWarnings.AppendText(msg + Environment.NewLine);
            }

            this.gbWarnings.Text = String.Format("Import Warnings: {0}", msgs.Count);
        }

        /// <summary>
        /// Adds no line break and leaves the count in the group title unchanged.
        /// </summary>
        public void AppendErrorText(String line)
        {
            this.tbErrors.AppendText(line);
        }

        public void AppendWarningText(String line)
        {
            this.tbWarnings.AppendText(line);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
