/*
 * Keeps a waypoint list in a ListView and moves it between the device, files and the screen. Every
 * load path, from a file or from the device, ends in SetPois, which rebuilds the rows and stores
 * each TKPoi in its item's Tag. Every save path starts from GetPois, which reads those Tags back
 * in display order, so a sort or delete done on screen decides what is written. The column sorter
 * is installed by the constructor and changed by the header-click handler. Device handlers check
 * the connection again at click time, and file handlers remember the last folder only after a
 * successful read or write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;


namespace FENVERIA
{
    /// <summary>
    /// Waypoint tool: a list of waypoints read from and written to the device, opened from TK4,
    /// GPX and TK1/TK2/TK3 files and saved as TK4 or GPX. The list view holds the waypoints
    /// (each item's Tag is its TKPoi), in the order shown.
    /// </summary>
    public class PoiForm : Form
    {
        /// <summary>
        /// Kept for the form's lifetime. Both device handlers call IsOpen again before any transfer
        /// and return quietly, with an empty status, if the device is closed.
        /// </summary>
        WSG100Device evmetix = null;
        /// <summary>
        /// The one sorter object shared by the constructor, which installs it on the list, and
        /// lvPois_ColumnClick, which changes its column and direction and then calls Sort.
        /// </summary>
        ListViewColumnSorter lvwColumnSorter;


        // designer stuff

        private System.ComponentModel.IContainer components = null;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem btnReadFromDevice;
        private ToolStripMenuItem btnWriteToDevice;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem btnFileRead;
        private ToolStripMenuItem btnFileWrite;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem btnClose;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem btnDelete;
        private ListView lvPois;
        private ColumnHeader colIndex;
        private ColumnHeader colLatitude;
        private ColumnHeader colLongitude;
        private ColumnHeader colAltitude;
        private ColumnHeader colName;
        private ColumnHeader colSymbol;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel labStatus;


        // initialization
        public PoiForm(WSG100Device evmetix)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.evmetix = evmetix;
            // As in SbasForm, the device menu items follow the state of the device at opening.
            this.btnWriteToDevice.Enabled = evmetix.IsOpen();
            this.btnReadFromDevice.Enabled = evmetix.IsOpen();

            // The sorter keeps the order as added until a column header is clicked.
            lvwColumnSorter = new ListViewColumnSorter();
            this.lvPois.ListViewItemSorter = lvwColumnSorter;
        }

        // list
        /// <summary>
        /// Replaces the list. The index column is the waypoint's position in the new list,
        /// counted from 0 as the device counts them. The cells are written so that
        /// ListViewColumnSorter can parse them: whole numbers for index and altitude, plain
        /// degrees for latitude and longitude.
        /// </summary>
        private void SetPois(List<TKPoi> pois)
        {
            // BeginUpdate and EndUpdate hold off repainting while the whole list is cleared and
            // rebuilt.
            this.lvPois.BeginUpdate();
            this.lvPois.Items.Clear();
            for (int i = 0; i < pois.Count; i++)
            {
                TKPoi p = pois[i];
                // The index is the position in the passed list. It is not renumbered after a sort
                // or delete, so rows keep the numbers of the last load.
                ListViewItem item = new ListViewItem(i.ToString(CultureInfo.InvariantCulture));
                item.SubItems.Add(p.pos.LatString(7));
                item.SubItems.Add(p.pos.LngString(7));
                // Math.Round rounds a half to the even neighbour, so an altitude of 12.5 shows as
                // 12 and 13.5 shows as 14.
                item.SubItems.Add(Math.Round(p.altitude).ToString("F0", CultureInfo.InvariantCulture));
                item.SubItems.Add(p.name);
                item.SubItems.Add(p.symbol.ToString(CultureInfo.InvariantCulture));
                // GetPois casts this Tag back, so every item added to the list must carry a TKPoi
                // here.
                item.Tag = p;
                this.lvPois.Items.Add(item);
            }
            this.lvPois.EndUpdate();
            labStatus.Text = String.Format("{0} waypoints", pois.Count);
        }

        /// <summary>
        /// The waypoints in the order shown, so a sorted list is written sorted.
        /// </summary>
        private List<TKPoi> GetPois()
        {
            List<TKPoi> pois = new List<TKPoi>();
            // Items come in their current display order, after any sort by lvPois_ColumnClick and
            // any deletions.
            foreach (ListViewItem item in this.lvPois.Items)
                pois.Add((TKPoi)item.Tag);
            return pois;
        }

        // file save/read
        /// <summary>
        /// The file type follows the extension: .gpx, .tk1, .tk2, .tk3, anything else is read
        /// as TK4. Returns false, with the list unchanged, if the file cannot be read.
        /// </summary>
        private bool ReadFromFile(string path)
        {
            List<TKPoi> pois;
            // A name with no extension falls to the TK4 branch. Lowering the case makes "Trip.GPX"
            // read as GPX.
            string ext = Path.GetExtension(path).ToLowerInvariant();
            try
            {
                using (Stream fs = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    if (ext == ".gpx")
                        pois = FileGPX.GetWaypoints(fs);
                    else if (ext == ".tk1")
                        pois = FileTK1.GetWaypoints(fs);
                    else if (ext == ".tk2")
                        pois = FileTK2.GetWaypoints(fs);
                    else if (ext == ".tk3")
                        pois = FileTK3.GetWaypoints(fs);
                    else
                        pois = FileTK4.Decode(fs);
                }
            }
            catch
            {
                // Any exception from opening or parsing is swallowed, and the caller only gets
                // false to report.
                return false;
            }
            // A null result is treated as a failure, like an exception, so the list is replaced
            // only by a real list.
            if (pois == null)
                return false;
            // This runs after the using block, so the file is already closed when the list is
            // rebuilt.
            SetPois(pois);
            return true;
        }

        /// <summary>
        /// Saves as GPX for a .gpx path, as TK4 otherwise. A TK4 file takes names longer than
        /// the device stores; a name with a comma cannot be written, and no file is left then.
        /// </summary>
        private bool SaveToFile(string path)
        {
            List<TKPoi> pois = GetPois();
            bool ok;
            // File.Create creates or truncates the file before encoding, so a failed encode would
            // leave an empty or partial file unless it is deleted below.
            using (Stream fs = File.Create(path))
            {
                // The format follows only the path's extension. Any other extension, or none,
                // gives TK4.
                if (Path.GetExtension(path).ToLowerInvariant() == ".gpx")
                    ok = FileGPX.SaveWaypoints(fs, pois);
                else
                    ok = FileTK4.Encode(fs, pois, true);
            }
            // The delete runs after the using block has closed the stream, because deleting a file
            // still held open by File.Create would fail.
            if (!ok)
                File.Delete(path);
            return ok;
        }

        #region event_handler

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A click on a new column sorts it ascending, a second click on the same column
        /// reverses the order.
        /// </summary>
        private void lvPois_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Example: a first click on Altitude (column 3) sorts ascending and a second click
            // turns it descending. A click on Name (column 4) then starts ascending again.
            if (e.Column == lvwColumnSorter.SortColumn)
                lvwColumnSorter.Order = (lvwColumnSorter.Order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            else
            {
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            // Sort reapplies the sorter with the new settings. The index cells move with their
            // rows rather than being rewritten.
            this.lvPois.Sort();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Copied first, since removing an item changes SelectedItems.
            List<ListViewItem> sel = new List<ListViewItem>();
            foreach (ListViewItem item in this.lvPois.SelectedItems)
                sel.Add(item);
            foreach (ListViewItem item in sel)
                this.lvPois.Items.Remove(item);
            labStatus.Text = String.Format("{0} waypoints", this.lvPois.Items.Count);
        }

        private void btnReadFromDevice_Click(object sender, EventArgs e)
        {
            labStatus.Text = "";
            // Clearing the status and pumping messages lets the label repaint before the blocking
            // device call below, which runs on the UI thread.
            Application.DoEvents();
            if (!this.evmetix.IsOpen()) return;
            labStatus.Text = "Reading waypoints from device...";
            Application.DoEvents();
            List<TKPoi> pois;
            // The list is replaced only on success.
            if (this.evmetix.ReadPois(out pois))
                SetPois(pois);
            else
                labStatus.Text += " ERROR!";
        }
        private void btnWriteToDevice_Click(object sender, EventArgs e)
        {
            labStatus.Text = "";
            Application.DoEvents();
            if (!this.evmetix.IsOpen()) return;
            List<TKPoi> pois = GetPois();
            // WritePois erases the device's waypoints first, so a waypoint the device cannot take
            // (a name too long or with a comma) is caught before anything is sent.
            foreach (TKPoi p in pois)
            {
                // The check stops at the first waypoint that fails and names it. The list and the
                // device are both left as they were.
                if (p.Encode(false) == null)
                {
                    labStatus.Text = "Cannot write waypoint \"" + p.name + "\" to the device (name too long or with a comma).";
                    return;
                }
            }
            labStatus.Text = "Writing waypoints to device...";
            Application.DoEvents();
            // Only a list whose every waypoint passed the check reaches WritePois. The result is
            // appended to the "Writing" message.
            if (this.evmetix.WritePois(pois))
                labStatus.Text += " Ready.";
            else
                labStatus.Text += " ERROR!";
        }
        private void btnFileRead_Click(object sender, EventArgs e)
        {
            string startpath = OptionManager.GetVal("PoiForm", "OpenFileDir", "");
            // The start folder falls back in three steps: the folder this form last opened from,
            // then the Main BaseDir option, then the user's documents folder. The assignment
            // inside the condition runs only when the first lookup gave nothing.
            if ((startpath == "") && ((startpath = OptionManager.GetVal("Main", "BaseDir", "")) == ""))
                startpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // instantiate dialog box
            OpenFileDialog dlgOpen = new OpenFileDialog();
            // configure open dialog box
            dlgOpen.InitialDirectory = startpath;
            dlgOpen.Filter = "Waypoint Files (*.tk4;*.gpx;*.tk1;*.tk2;*.tk3)|*.tk4;*.gpx;*.tk1;*.tk2;*.tk3|"
                + "TK4 Files (*.tk4)|*.tk4|GPX Files (*.gpx)|*.gpx|TK1 Files (*.tk1)|*.tk1|TK2 Files (*.tk2)|*.tk2|"
                + "TK3 Files (*.tk3)|*.tk3|All files (*.*)|*.*";
            // FilterIndex counts from 1, so the combined waypoint filter is preselected.
            dlgOpen.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            dlgOpen.RestoreDirectory = true;
            dlgOpen.CheckFileExists = true;
            dlgOpen.CheckPathExists = true;
            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                // The folder is stored only after a successful read. A failure leaves the stored
                // folder unchanged and shows the path in the status.
                if (ReadFromFile(dlgOpen.FileName))
                    OptionManager.AddVal("PoiForm", "OpenFileDir", Path.GetDirectoryName(dlgOpen.FileName), 10);
                else
                    labStatus.Text = "ERROR reading " + dlgOpen.FileName;
            }
        }
        private void btnFileWrite_Click(object sender, EventArgs e)
        {
            // This uses the same fallback chain as btnFileRead_Click but its own SaveFileDir key,
            // so open and save folders are remembered separately.
            string startpath = OptionManager.GetVal("PoiForm", "SaveFileDir", "");
            if ((startpath == "") && ((startpath = OptionManager.GetVal("Main", "BaseDir", "")) == ""))
                startpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // instantiate dialog box
            SaveFileDialog dlgSave = new SaveFileDialog();
            // configure save dialog box
            dlgSave.InitialDirectory = startpath;
            dlgSave.Filter = "TK4 Files (*.tk4)|*.tk4|GPX Files (*.gpx)|*.gpx";
            // Preselects the TK4 filter.
            dlgSave.FilterIndex = 1;
            dlgSave.RestoreDirectory = true;
            dlgSave.CheckPathExists = true;
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                // The save folder is remembered only when SaveToFile reports success.
                if (SaveToFile(dlgSave.FileName))
                    OptionManager.AddVal("PoiForm", "SaveFileDir", Path.GetDirectoryName(dlgSave.FileName), 10);
                else
                    labStatus.Text = "ERROR writing " + dlgSave.FileName;
            }
        }

        #endregion //event_handler

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose. The finaliser path
            // goes straight to the base class.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the menus and the list, wires each menu item's Click and the header click to the
        /// handlers above, and binds the Delete key to btnDelete_Click. HideSelection is off so
        /// selected rows stay marked when the list loses focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnReadFromDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.btnWriteToDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFileRead = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFileWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClose = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.lvPois = new System.Windows.Forms.ListView();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colLatitude = new System.Windows.Forms.ColumnHeader();
            this.colLongitude = new System.Windows.Forms.ColumnHeader();
            this.colAltitude = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colSymbol = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(584, 24);
            this.menuStrip1.TabIndex = 1;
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
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnDelete});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // btnDelete
            // 
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.btnDelete.Size = new System.Drawing.Size(169, 22);
            this.btnDelete.Text = "Delete selected";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lvPois
            // 
            this.lvPois.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPois.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIndex,
            this.colLatitude,
            this.colLongitude,
            this.colAltitude,
            this.colName,
            this.colSymbol});
            this.lvPois.FullRowSelect = true;
            this.lvPois.HideSelection = false;
            this.lvPois.Location = new System.Drawing.Point(12, 30);
            this.lvPois.Name = "lvPois";
            this.lvPois.Size = new System.Drawing.Size(560, 320);
            this.lvPois.TabIndex = 0;
            this.lvPois.UseCompatibleStateImageBehavior = false;
            this.lvPois.View = System.Windows.Forms.View.Details;
            this.lvPois.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPois_ColumnClick);
            // 
            // colIndex
            // 
            this.colIndex.Text = "#";
            this.colIndex.Width = 40;
            // 
            // colLatitude
            // 
            this.colLatitude.Text = "Latitude";
            this.colLatitude.Width = 95;
            // 
            // colLongitude
            // 
            this.colLongitude.Text = "Longitude";
            this.colLongitude.Width = 95;
            // 
            // colAltitude
            // 
            this.colAltitude.Text = "Altitude";
            this.colAltitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 190;
            // 
            // colSymbol
            // 
            // ListViewColumnSorter sorts the name column by name and this column together.
            this.colSymbol.Text = "Symbol";
            this.colSymbol.Width = 55;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 359);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(584, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // labStatus
            // 
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // PoiForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 381);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lvPois);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimizeBox = false;
            this.Name = "PoiForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Waypoint Tool";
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
