/*
 * Geotags the JPEG photos of a folder from a track and then offers to pack the tagged photos into
 * a KMZ file. The form restores its folder and camera clock offset from saved options. On Tag, it
 * walks the folder's JPEG files in name order and hands each one to TagPhoto. TagPhoto reads the
 * photo's original EXIF date, shifts it to UTC, looks up the track position for that time and
 * writes GPS tags with either the EXIF class or an external exiftool, as the saved options choose.
 * Every tagged photo's FileProp is collected by path, and that collection is then passed to
 * CreateKMZ.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FENVERIA
{
    /// <summary>
    /// Geotags the JPEG photos of a folder from the track: each photo's EXIF date, less the camera
    /// clock's offset from UTC, gives the track position written into its GPS tags. The tagged
    /// photos then go into a photo KMZ: kmzFileName when given, else, interactive, a file the user
    /// chooses. Photos without a date or outside the track's time are listed and left untouched.
    /// </summary>
    public class PhotoTag : Form
    {
        private IContainer components;
        private Label labPhotoDir;
        private TextBox tbPhotoDir;
        private Button btnPhotoDir;
        private Label labUtcOffset;
        private NumericUpDown nudUtcOffset;
        private Button btnExifOptions;
        private ListBox lbResult;
        private Button btnTag;
        private Button btnClose;

        /// <summary>
        /// Read by TagPhoto through PointAtTime; when it is null the Tag button stays disabled.
        /// </summary>
        Track track;
        /// <summary>
        /// File name of trackFile without its extension, for example "walk" for "/data/walk.gpx";
        /// it is the KMZ name passed on when kmzFileName is null, and it is itself null when
        /// trackFile is null.
        /// </summary>
        string kmzBaseName;
        string kmzFileName;
        /// <summary>
        /// When kmzFileName is null, the KMZ dialog opens after tagging only if this is true.
        /// </summary>
        bool interactive;

        public PhotoTag(Track track, string trackFile, string kmzFileName, bool interactive)
        {
            InitializeComponent();
            this.track = track;
            this.kmzBaseName = trackFile != null ? Path.GetFileNameWithoutExtension(trackFile) : null;
            this.kmzFileName = kmzFileName;
            this.interactive = interactive;
            // Without a track there is nothing to tag.
            btnTag.Enabled = track != null;
            if (kmzFileName != null)
            {
                Text = "Tag photos for " + Path.GetFileName(kmzFileName);
            }
            tbPhotoDir.Text = OptionManager.GetVal("PhotoTag", "PhotoDir", "");
            // The default is the local zone's current offset in hours, for example 2.0 in a zone
            // at UTC+2; a saved value takes precedence.
            nudUtcOffset.Value = (decimal)OptionManager.GetVal("PhotoTag", "UtcOffset", TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours);
        }

        private void btnPhotoDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.SelectedPath = tbPhotoDir.Text;
            if (fbd.ShowDialog(this) == DialogResult.OK)
            {
                tbPhotoDir.Text = fbd.SelectedPath;
            }
        }

        // libgdiplus (Mono) writes no EXIF when it saves a JPEG, so there the internal writer
        // would drop every tag; where Debian's exiftool is installed it is the default.
        private static string DefaultExifTool()
        {
            return File.Exists("/usr/bin/exiftool") ? "/usr/bin/exiftool" : "";
        }

        private void btnExifOptions_Click(object sender, EventArgs e)
        {
            PhotoTagExifOption dlg = new PhotoTagExifOption();
            dlg.ExePath = OptionManager.GetVal("PhotoTag", "ExifToolPath", DefaultExifTool());
            // Without a saved choice, exiftool is used only when DefaultExifTool found it.
            dlg.UseExifExternalTool = OptionManager.GetVal("PhotoTag", "UseExifTool", DefaultExifTool().Length > 0);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Saved only on OK; btnTag_Click reads both values back on every run, so changes
                // apply to the next tagging.
                OptionManager.SetVal("PhotoTag", "ExifToolPath", dlg.ExePath);
                OptionManager.SetVal("PhotoTag", "UseExifTool", dlg.UseExifExternalTool);
            }
        }

        private void btnTag_Click(object sender, EventArgs e)
        {
            string dir = tbPhotoDir.Text;
            // An empty text box also fails this check.
            if (!Directory.Exists(dir))
            {
                MessageBox.Show("Please choose an existing photo folder.", "No photo folder", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The folder and offset are saved only after the folder check has passed.
            OptionManager.SetVal("PhotoTag", "PhotoDir", dir);
            OptionManager.SetVal("PhotoTag", "UtcOffset", (double)nudUtcOffset.Value);
            // For example, 2.25 becomes 2 hours 15 minutes.
            TimeSpan offset = TimeSpan.FromHours((double)nudUtcOffset.Value);
            string exePath = OptionManager.GetVal("PhotoTag", "ExifToolPath", DefaultExifTool());
            bool useExifTool = OptionManager.GetVal("PhotoTag", "UseExifTool", DefaultExifTool().Length > 0);

            SortedDictionary<string, FileProp> photos = new SortedDictionary<string, FileProp>();
            lbResult.Items.Clear();
            Cursor = Cursors.WaitCursor;
            // Only the folder's own files are read, not its subfolders; sorting keeps the result
            // list in name order.
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files);
            foreach (string file in files)
            {
                // The comparison ignores case, so "IMG_1.JPG" matches, while ".jpe" or ".tif"
                // files are skipped without a line.
                string ext = Path.GetExtension(file).ToLowerInvariant();
                if (ext == ".jpg" || ext == ".jpeg")
                {
                    lbResult.Items.Add(Path.GetFileName(file) + ": " + TagPhoto(file, offset, useExifTool, exePath, photos));
                    // Repaints after each photo, because the loop runs on the UI thread and would
                    // otherwise show nothing until it ends.
                    lbResult.Refresh();
                }
            }
            Cursor = Cursors.Default;

            // KML.CreateKMZ needs at least one photo.
            if (photos.Count == 0)
            {
                lbResult.Items.Add("No photo tagged, no KMZ file written.");
                return;
            }
            // With a fixed kmzFileName the dialog gets that path and false; otherwise it gets
            // kmzBaseName and true. A non-interactive form without kmzFileName writes no KMZ.
            if (kmzFileName != null || interactive)
            {
                using (CreateKMZ kmz = new CreateKMZ(track, photos, kmzFileName ?? kmzBaseName, kmzFileName == null))
                {
                    if (kmz.ShowDialog() == DialogResult.OK)
                    {
                        // Reported only when the KMZ dialog ends with OK.
                        lbResult.Items.Add(string.Format("KMZ file with {0} photo(s) written.", photos.Count));
                    }
                }
            }
        }

        /// <summary>
        /// Tags one photo and adds it to photos; returns the line for the result list.
        /// </summary>
        private string TagPhoto(string file, TimeSpan offset, bool useExifTool, string exePath, SortedDictionary<string, FileProp> photos)
        {
            DateTime date;
            FileProp fp = new FileProp();
            try
            {
                using (EXIF exif = new EXIF(file))
                {
                    // A photo without an original date is rejected before its size is read.
                    if (!exif.GetPropDateTime(EXIF.ExifTag.ExifDTOrig, out date))
                    {
                        return "no EXIF date, left untouched";
                    }
                    fp.width = exif.JpgImageWidth();
                    fp.height = exif.JpgImageHeight();
                }
            }
            catch (Exception)
            {
                // Any exception from opening or reading the photo leaves it out of photos.
                return "cannot read the photo, left untouched";
            }

            // The camera clock runs offset ahead of UTC; the track's times are UTC.
            TrackPoint tp1, tp2;
            // For example, a camera time of 14:30:00 with an offset of 2 gives 12:30:00, marked as
            // UTC before the lookup.
            TrackPoint tp = track.PointAtTime(DateTime.SpecifyKind(date - offset, DateTimeKind.Utc), out tp1, out tp2, true);
            if (tp == null)
            {
                return date.ToString("yyyy-MM-dd HH:mm:ss") + " is outside the track's time, left untouched";
            }
            double lat = tp.pos.LatDeg();
            double lng = tp.pos.LngDeg();
            // The saved option picks the writer; a false result from either one leaves the photo
            // out of photos.
            if (!(useExifTool ? WriteGpsExifTool(file, exePath, lat, lng, tp.altitude) : WriteGpsInternal(file, lat, lng, tp.altitude)))
            {
                return "cannot write the GPS tags";
            }

            fp.filename = file;
            fp.latitude = lat;
            fp.longitude = lng;
            // double.MinValue marks a missing altitude: both writers then skip the altitude tags,
            // and the KMZ entry gets 0.
            fp.altitude = tp.altitude == double.MinValue ? 0 : tp.altitude;
            fp.dateTime = date;
            // Keyed by full path, so the same file tagged twice keeps only its last entry.
            photos[file] = fp;
            return string.Format("{0} tagged {1} {2}", date.ToString("yyyy-MM-dd HH:mm:ss"), tp.pos.LatString(), tp.pos.LngString());
        }

        private static bool WriteGpsInternal(string file, double lat, double lng, double alt)
        {
            try
            {
                using (EXIF exif = new EXIF(file))
                {
                    exif.RemoveGpsTagsFromFile();
                    exif.SetProperty(EXIF.ExifTag.GpsVersion, new byte[] { 2, 2, 0, 0 }, EXIF.TagType.UByte);
                    // The hemisphere goes into the Ref tag, while SetPropGpsPos is given the
                    // signed value.
                    exif.SetPropString(EXIF.ExifTag.GpsLatitudeRef, lat < 0 ? "S" : "N");
                    exif.SetPropGpsPos(EXIF.ExifTag.GpsLatitude, lat);
                    exif.SetPropString(EXIF.ExifTag.GpsLongitudeRef, lng < 0 ? "W" : "E");
                    exif.SetPropGpsPos(EXIF.ExifTag.GpsLongitude, lng);
                    if (alt != double.MinValue)
                    {
                        // Reference 1 means below sea level and 0 means above, so -12.5 m gives 1.
                        exif.SetProperty(EXIF.ExifTag.GpsAltitudeRef, new byte[] { (byte)(alt < 0 ? 1 : 0) }, EXIF.TagType.UByte);
                        exif.SetPropURational(EXIF.ExifTag.GpsAltitude, alt);
                    }
                    exif.SetPropString(EXIF.ExifTag.GpsMapDatum, "WGS-84");
                    // The success of SaveFile is the result; any exception while writing returns
                    // false instead.
                    return exif.SaveFile();
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static bool WriteGpsExifTool(string file, string exePath, double lat, double lng, double alt)
        {
            // -n makes exiftool take plain numbers instead of formatted values, and
            // -overwrite_original replaces the file without keeping a backup copy.
            StringBuilder args = new StringBuilder("-q -overwrite_original -n -GPSVersionID=\"2 2 0 0\"");
            // Magnitudes go with their Ref letters and are formatted with the invariant culture,
            // so -33.8688 becomes "33.8688000" with reference S, whatever the system locale.
            args.AppendFormat(CultureInfo.InvariantCulture, " -GPSLatitude={0:f7} -GPSLatitudeRef={1} -GPSLongitude={2:f7} -GPSLongitudeRef={3}",
                Math.Abs(lat), lat < 0 ? "S" : "N", Math.Abs(lng), lng < 0 ? "W" : "E");
            if (alt != double.MinValue)
            {
                args.AppendFormat(CultureInfo.InvariantCulture, " -GPSAltitude={0:f2} -GPSAltitudeRef={1}", Math.Abs(alt), alt < 0 ? 1 : 0);
            }
            // The path is quoted so that paths with spaces stay one argument.
            args.AppendFormat(" -GPSMapDatum=WGS-84 \"{0}\"", file);
            string errors;
            // Success means an exit code of 0; the error text is not shown.
            return Utils.ExecuteCommand(exePath, args.ToString(), 60000, out errors) == 0;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Ends the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The offset box moves in quarter hours between -14 and 14 hours, so a saved offset
        /// outside that range cannot be shown there.
        /// </summary>
        private void InitializeComponent()
        {
            this.labPhotoDir = new Label();
            this.tbPhotoDir = new TextBox();
            this.btnPhotoDir = new Button();
            this.labUtcOffset = new Label();
            this.nudUtcOffset = new NumericUpDown();
            this.btnExifOptions = new Button();
            this.lbResult = new ListBox();
            this.btnTag = new Button();
            this.btnClose = new Button();
            ((ISupportInitialize)(this.nudUtcOffset)).BeginInit();
            this.SuspendLayout();
            // 
            // labPhotoDir
            // 
            this.labPhotoDir.AutoSize = true;
            this.labPhotoDir.Location = new Point(12, 15);
            this.labPhotoDir.Name = "labPhotoDir";
            this.labPhotoDir.Size = new Size(67, 13);
            this.labPhotoDir.TabIndex = 0;
            this.labPhotoDir.Text = "Photo folder:";
            // 
            // tbPhotoDir
            // 
            this.tbPhotoDir.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbPhotoDir.Location = new Point(220, 12);
            this.tbPhotoDir.Name = "tbPhotoDir";
            this.tbPhotoDir.Size = new Size(280, 20);
            this.tbPhotoDir.TabIndex = 1;
            // 
            // btnPhotoDir
            // 
            this.btnPhotoDir.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnPhotoDir.Location = new Point(506, 10);
            this.btnPhotoDir.Name = "btnPhotoDir";
            this.btnPhotoDir.Size = new Size(38, 23);
            this.btnPhotoDir.TabIndex = 2;
            this.btnPhotoDir.Text = "...";
            this.btnPhotoDir.UseVisualStyleBackColor = true;
            this.btnPhotoDir.Click += new EventHandler(this.btnPhotoDir_Click);
            // 
            // labUtcOffset
            // 
            this.labUtcOffset.AutoSize = true;
            this.labUtcOffset.Location = new Point(12, 43);
            this.labUtcOffset.Name = "labUtcOffset";
            this.labUtcOffset.Size = new Size(200, 13);
            this.labUtcOffset.TabIndex = 3;
            this.labUtcOffset.Text = "Camera clock, hours ahead of UTC:";
            // 
            // nudUtcOffset
            // 
            this.nudUtcOffset.DecimalPlaces = 2;
            this.nudUtcOffset.Increment = new decimal(new int[] { 25, 0, 0, 131072 });
            this.nudUtcOffset.Location = new Point(220, 41);
            this.nudUtcOffset.Maximum = new decimal(new int[] { 14, 0, 0, 0 });
            this.nudUtcOffset.Minimum = new decimal(new int[] { 14, 0, 0, -2147483648 });
            this.nudUtcOffset.Name = "nudUtcOffset";
            this.nudUtcOffset.Size = new Size(70, 20);
            this.nudUtcOffset.TabIndex = 4;
            // 
            // btnExifOptions
            // 
            this.btnExifOptions.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnExifOptions.Location = new Point(424, 39);
            this.btnExifOptions.Name = "btnExifOptions";
            this.btnExifOptions.Size = new Size(120, 23);
            this.btnExifOptions.TabIndex = 5;
            this.btnExifOptions.Text = "EXIF write mode...";
            this.btnExifOptions.UseVisualStyleBackColor = true;
            this.btnExifOptions.Click += new EventHandler(this.btnExifOptions_Click);
            // 
            // lbResult
            // 
            this.lbResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbResult.HorizontalScrollbar = true;
            this.lbResult.IntegralHeight = false;
            this.lbResult.Location = new Point(12, 72);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new Size(532, 200);
            this.lbResult.TabIndex = 6;
            // 
            // btnTag
            // 
            this.btnTag.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnTag.Location = new Point(388, 282);
            this.btnTag.Name = "btnTag";
            this.btnTag.Size = new Size(75, 23);
            this.btnTag.TabIndex = 7;
            this.btnTag.Text = "Tag photos";
            this.btnTag.UseVisualStyleBackColor = true;
            this.btnTag.Click += new EventHandler(this.btnTag_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(469, 282);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // PhotoTag
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(556, 317);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnTag);
            this.Controls.Add(this.lbResult);
            this.Controls.Add(this.btnExifOptions);
            this.Controls.Add(this.nudUtcOffset);
            this.Controls.Add(this.labUtcOffset);
            this.Controls.Add(this.btnPhotoDir);
            this.Controls.Add(this.tbPhotoDir);
            this.Controls.Add(this.labPhotoDir);
            this.MinimumSize = new Size(420, 240);
            this.Name = "PhotoTag";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Photo Tool";
            ((ISupportInitialize)(this.nudUtcOffset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
