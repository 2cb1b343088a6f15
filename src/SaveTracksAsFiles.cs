/*
 * Dialog that writes each track of a TrackSet to its own file in a chosen directory, in the format
 * selected by the radio buttons. The constructor fills the directory box from stored options. The
 * browse button updates both the box and the stored option. Save loops over the tracks, asks about
 * overwrites and failures, and then closes the form.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace FENVERIA
{
	public partial class SaveTracksAsFiles : Form
	{
		private TrackSet ts;

		public SaveTracksAsFiles(TrackSet ts)
		{
			this.InitializeComponent();

			this.ts = ts;

			// When a stored value is empty, falls back from the saved export directory to the main
			// base directory, and then to the user's Personal folder.
			string destDir = OptionManager.GetVal("TrackForm", "SaveTrackFilesDir", "");
			if (destDir == "")
			{
				destDir = OptionManager.GetVal("Main", "BaseDir", "");
				if (destDir == "")
				{
					destDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				}
			}
			this.tbDestDir.Text = destDir;
		}

		private void btnSetDestDir_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.SelectedPath = this.tbDestDir.Text;
			if (fbd.ShowDialog(this) == DialogResult.OK)
			{
				this.tbDestDir.Text = fbd.SelectedPath;
				// Only a folder picked in the browser is stored. Text typed into the box is used
				// for this save but is not remembered.
				OptionManager.SetVal("TrackForm", "SaveTrackFilesDir", fbd.SelectedPath);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (!Directory.Exists(this.tbDestDir.Text))
			{
				DialogResult dr = MessageBox.Show(String.Format("ERROR: directory {0} doesn't exist!", this.tbDestDir.Text), "ERROR!",
					MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return;
			}

			for (int i = 0; i < this.ts.Count; i++)
			{
				// Each track's file name is its DefaultFileBaseName plus an extension that matches
				// the checked format.
				string baseFilename = this.ts[i].DefaultFileBaseName();

				if (rbTK1.Checked)
					baseFilename += ".tk1";
				else if (rbTK2.Checked)
					baseFilename += ".tk2";
				else if (rbGPX.Checked)
					baseFilename += ".gpx";
				else if (rbNMEA.Checked)
					baseFilename += ".nmea";

				string completeFilename = Path.Combine(this.tbDestDir.Text, baseFilename);

				bool success = false;

				if (File.Exists(completeFilename))
				{
					// The default button is Cancel. No skips this track, Cancel stops the whole
					// loop, and Yes deletes the old file, ignoring delete errors since
					// FileMode.Create truncates anyway.
					DialogResult dr = MessageBox.Show(
						String.Format("File {0} already exists! Overwrite it?", completeFilename),
						"File already exists!",
						MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
					if (dr == DialogResult.No)
						continue;
					else if (dr == DialogResult.Cancel)
						break;
					else
					{
						try
						{
							File.Delete(completeFilename);
						}
						catch
						{
						}
					}
				}

				try
				{
					using (Stream stream = File.Open(completeFilename, FileMode.Create))
					{

						if (rbTK1.Checked)
						{
							// Each encoder receives the whole set and the track index i, not a
							// single track.
							success = FileTK1.Encode(stream, this.ts, i);
						}
						else if (rbTK2.Checked)
						{
							success = FileTK2.Encode(stream, this.ts, i);
						}
						else if (rbGPX.Checked)
						{
							success = FileGPX.Encode(stream, this.ts, i);
						}
						else if (rbNMEA.Checked)
						{
							success = FileNMEA.Encode(stream, this.ts, i);
						}
					}
				}
				catch
				{
					success = false;
				}

				// After a failed or throwing encode, the partial file is removed and the user
				// decides whether to continue; No ends the loop.
				if (!success)
				{
					if (File.Exists(completeFilename))
					{
						try
						{
							File.Delete(completeFilename);
						}
						catch
						{
						}
					}

					DialogResult dr = MessageBox.Show(
						String.Format("Cannot write file {0}! Continue with next track?", completeFilename),
						"Error saving track file!",
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					if (dr == DialogResult.No)
						break;
				}
			}

			// The form closes after the loop however it ended, including after Cancel or No.
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
