/*
 * Drives a device tool form that opens a serial connection to a WSG-1000 unit, shows its device
 * and log memory details, and keeps a live tree of the NMEA sentences it sends. Lines from the
 * device arrive through a data callback, are moved onto the UI thread by ShowText, checked in
 * UpdateNMEA, and filed by TvNmeaUpdate into one TreeNode per sentence type, each tagged with a
 * TvNmeaEntry. A one-second timer recolours the nodes by age and refreshes the detail pane and any
 * floating detail windows from those same entries. Right-click commands read the selected node's
 * poll string and send poll or enable/disable requests through the shared device object, which the
 * menu tool forms also receive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;


namespace FENVERIA
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The one device object for the whole application; it is handed to every tool form, so
        /// they all share its open port.
        /// </summary>
        private WSG100Device wsg1000;
        /// <summary>
        /// Held while an incoming line is filed into the tree and while an NMEA context command
        /// reads the selected node and sends to the device.
        /// </summary>
        private object lockObject;

        // TreeView messages storage and display sub-forms
        public struct TvNmeaMesssage
        {
            /// <summary>
            /// Time the line was stored, taken when the struct is built.
            /// </summary>
            public DateTime date;
            public string msg;

            /// <summary>
            /// Wraps one raw line for the message history that GPTXT and ERROR entries keep.
            /// </summary>
            public TvNmeaMesssage(string msg)
            {
                this.date = DateTime.Now;
                this.msg = msg;
            }
        }
        /// <summary>
        /// Per-node state for the NMEA tree: the latest raw sentence, when it last arrived, and
        /// extra history that only some types fill.
        /// </summary>
        public class TvNmeaEntry
        {
            public string name;
            public DateTime updated;
            public string msg;
            /// <summary>
            /// Cleared on selection and when the entry first receives data; other views read it.
            /// </summary>
            public bool displayed;
            public List<TvNmeaMesssage> messages;
            /// <summary>
            /// Four slots for satellite-view pages, indexed by page number minus one and filled
            /// only on the top GPGSV entry.
            /// </summary>
            public string[] gsvMsgs;
            /// <summary>
            /// Empty means the context menu disables polling and enabling for this node.
            /// </summary>
            public string nmeaPollStr;

            public TvNmeaEntry()
            {
                // Placeholder name from the current time; the other constructors overwrite it.
                this.name = DateTime.Now.ToString();
                // DateTime.MinValue marks an entry that has never received a sentence; the timer
                // and TvNmeaUpdateNode both test for it.
                this.updated = DateTime.MinValue;
                this.messages = new List<TvNmeaMesssage>();
                this.msg = "";
                this.displayed = false;
                this.gsvMsgs = new string[4];
                this.nmeaPollStr = "";
            }

            public TvNmeaEntry(string name, string msg) : this()
            {
                this.name = name;
                this.msg = msg;
                // A node seeded with an empty message counts as never received, so it starts grey
                // rather than green.
                this.updated = msg.Length > 0 ? DateTime.Now : DateTime.MinValue;
            }

            public TvNmeaEntry(string name, string msg, string pollStr) : this(name, msg)
            {
                this.nmeaPollStr = pollStr;
            }
        }

        /// <summary>
        /// Floating detail windows; the timer refreshes each one and drops those the user has
        /// closed.
        /// </summary>
        List<NmeaDetailForm> nmeaForms = new List<NmeaDetailForm>();
        /// <summary>
        /// Drives the once-per-second recolouring and redisplay of the NMEA tree.
        /// </summary>
        private Timer tvNmeaTimer;
        /// <summary>
        /// Grey for sentence types that have never been received.
        /// </summary>
        private Color tvNmeaColorNever = System.Drawing.Color.Gray;
        /// <summary>
        /// Green is set whenever a sentence of that type arrives.
        /// </summary>
        private Color tvNmeaColorActive = System.Drawing.Color.Green;
        /// <summary>
        /// Blue once a node has not been updated for more than two seconds.
        /// </summary>
        private Color tvNmeaColorOld = System.Drawing.Color.Blue;

        public MainForm()
        {
            InitializeComponent();
            wsg1000 = new WSG100Device();
            // Created before the form loads, so the handlers that take the lock never see it null.
            lockObject = new object();
        }

        #region Form Initialization
        private void Form1_Load(object sender, EventArgs e)
        {
            // Set serial port COM port and COM speed to default values
            LoadComPortList();
            // Restores the last speed. A stored value missing from the list, for example "14400",
            // makes FindStringExact return -1, and index 5 ("57600") is chosen instead.
            string valstr = OptionManager.GetVal("Main", "ComSpeed", "57600");
            int ptr = cbComSpeed.FindStringExact(valstr);
            cbComSpeed.SelectedIndex = ptr < 0 ? 5 : ptr;
            // Writes back whatever ended up selected, so a stale stored value is replaced at once.
            OptionManager.SetVal("Main", "ComSpeed", cbComSpeed.Text);

            // Device writes stay disabled until BtnOpen_Click has opened a port.
            btnSetDeviceName.Enabled = false;
            btnSetDeviceInfo.Enabled = false;
            // Disable menu items related to Evmetix tool
            commandModeToolStripMenuItem.Enabled = false;
            nMEAModeToolStripMenuItem.Enabled = false;

            labLogOverflow.Text = "No LOG Overflow";
            labLogOverflow.ForeColor = Color.Green;

            // Create application specific directories
            CreateDirectories();

            // The timer runs from load onward, whether or not a device is open; with no sentences
            // yet it only recolours an empty tree.
            tvNmeaTimer = new Timer();
            tvNmeaTimer.Interval = 1000; // 1 second
            tvNmeaTimer.Tick += new EventHandler(this.TvNmeaTimerCallback);
            tvNmeaTimer.Start();
        }
        #endregion

        private void LoadComPortList()
        {
            // The combo box binds to this table: ComDisplay is the text shown and ComValue is the
            // port name used to open, while ComDevName is kept for btnGuessComPort_Click.
            DataTable comPortTable = new DataTable("DtComPorts");

            comPortTable.Columns.Add(new DataColumn("ComDisplay", System.Type.GetType("System.String")));
            comPortTable.Columns.Add(new DataColumn("ComValue", System.Type.GetType("System.String")));

            comPortTable.Columns.Add(new DataColumn("ComDevName", System.Type.GetType("System.String")));


            Tuple<string, string>[] ports = Utils.GetComPorts();

            foreach (var pair in ports)
            {
                DataRow dr = comPortTable.NewRow();
                dr["ComValue"] = pair.Value1;
                dr["ComDevName"] = pair.Value2;
                // Display text combines both parts, for example a port value "COM3" with its
                // device name in parentheses.
                dr["ComDisplay"] = String.Format("{0} ({1})", pair.Value1, pair.Value2);

                comPortTable.Rows.Add(dr);
            }


            // Read before rebinding so a refresh keeps the current port; on the first call nothing
            // is bound yet and the stored ComPort option (default "COM9") is used.
            string selectedValue = (string)cbComPort.SelectedValue;
            cbComPort.DataSource = comPortTable;
            cbComPort.DisplayMember = "ComDisplay";
            cbComPort.ValueMember = "ComValue";
            selectedValue = selectedValue == null ? OptionManager.GetVal("Main", "ComPort", "COM9") : selectedValue;

            if (selectedValue != null)
            {
                cbComPort.SelectedValue = selectedValue;
            }
            else
            {
                // fallback selection
                cbComPort.SelectedIndex = 0;
            }

            // Persists the resulting selection every time the list is rebuilt.
            OptionManager.SetVal("Main", "ComPort", (string)cbComPort.SelectedValue);
        }

        private static void CreateDirectories()
        {
            // Base folder is taken from options, defaulting to a TMX folder in the user's
            // documents folder, and is created if absent.
            string TMXdir = OptionManager.GetVal("Main", "BaseDir",
                     Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "TMX");
            string[] subDirs = { "CSV", "GMP", "GPX", "HTM", "KMZ", "MARKER", "NMEA", "PKMZ", "PLT", "REPORT", "TEMP",
                "TK1", "TK2", "TK3", "TK4", "TXT" };

            if (!Directory.Exists(TMXdir))
            {
                Directory.CreateDirectory(TMXdir);
            }
            OptionManager.SetVal("Main", "BaseDir", TMXdir);

            // Each subfolder gets its own option key, "Dir" plus the folder name, for example
            // DirGPX.
            foreach (string sdir in subDirs)
            {
                string dir = OptionManager.GetVal("Main", "Dir" + sdir,
                    TMXdir + Path.DirectorySeparatorChar + sdir);
                // The path actually created and stored is always the base folder plus the
                // subfolder name.
                dir = TMXdir + Path.DirectorySeparatorChar + sdir;
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                OptionManager.SetVal("Main", "Dir" + sdir, dir);
            }
        }

        #region WSG-1000 Serial Port Control / Device Info

        private void BtnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // The speed comes from the combo box text; a value that is not a number makes
                // Convert.ToInt32 throw, which the catch below turns into a message box.
                wsg1000.SetComPort((string)cbComPort.SelectedValue, Convert.ToInt32(cbComSpeed.Text));

                if (wsg1000.OpenDevice())
                {
                    btnOpen.Enabled = false;
                    btnClose.Enabled = true;
                    // Port and speed are saved only after a successful open.
                    OptionManager.SetVal("Main", "ComPort", (string)cbComPort.SelectedValue);
                    OptionManager.SetVal("Main", "ComSpeed", cbComSpeed.Text);
                }
                else
                {
                    MessageBox.Show(String.Format("ERROR: cannot open device {0}!", (string)cbComPort.SelectedValue),
                        "ERROR opening COM port", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            // The data callback is attached only after a successful open. CloseEvmetixConnection
            // detaches it again, so open and close have to stay paired or lines will be delivered
            // twice.
            wsg1000.dataReadyCallback += DataReadyFromDevice;
            // The device info read happens after the callback is attached, so NMEA lines arriving
            // during the read are already delivered to the tree.
            ReadAndUpdateDeviceInfo();

            btnSetDeviceName.Enabled = true;
            btnSetDeviceInfo.Enabled = true;
            commandModeToolStripMenuItem.Enabled = true;
            nMEAModeToolStripMenuItem.Enabled = true;
            // Firmware upgrade is available only while the port is closed; CloseEvmetixConnection
            // enables it again.
            btnFirmwareUpgrade.Enabled = false;
        }

        void DataReadyFromDevice(object sender, EventArgs e)
        {
            string s;
            // Drains every buffered line per callback; ReadLineNoWait returning null ends the
            // loop.
            while ((s = wsg1000.ReadLineNoWait()) != null)
            {
                ShowText(s); // update TreeView
            }
        }

        void ReadAndUpdateDeviceInfo()
        {
            // The result may be null; UpdateDeviceInfo then leaves every field unchanged.
            DeviceInfo devInfo = wsg1000.ReadDeviceInfo();
            UpdateDeviceInfo(devInfo);
        }

        private void CloseEvmetixConnection()
        {
            try
            {
                // Detached before closing so no late line reaches the tree after the port is gone.
                wsg1000.dataReadyCallback -= DataReadyFromDevice;
                wsg1000.CloseDevice();
                commandModeToolStripMenuItem.Enabled = false;
                nMEAModeToolStripMenuItem.Enabled = false;
                btnSetDeviceName.Enabled = false;
                btnSetDeviceInfo.Enabled = false;
                btnOpen.Enabled = true;
                btnClose.Enabled = false;
                btnFirmwareUpgrade.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            CloseEvmetixConnection();
        }

        /// <summary>
        /// Update the memory graph on the display
        /// </summary>
        /// <param name="devInfo">If NULL, nothing is drawn</param>
        private void PbLogPaint(DeviceInfo devInfo)
        {
            if (devInfo == null)
                return;
            // The bitmap is created once at the picture box's size at first paint and redrawn in
            // place afterward.
            if (pbLog.Image == null)
                pbLog.Image = new Bitmap(pbLog.Width, pbLog.Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(pbLog.Image))
            {
                Rectangle bounds = pbLog.ClientRectangle;

                g.FillRectangle(Brushes.White, bounds);

                // Log pointers become x positions relative to the memory area; the float cast
                // keeps the division fractional. With an area of 0 to 1000, start 200, end 600 and
                // width 296, startx is 59.2 and endx 177.6.
                float startx = (float)(devInfo.logStart - devInfo.logAreaStart) /
                    (devInfo.logAreaEnd - devInfo.logAreaStart) * bounds.Width;

                float endx = (float)(devInfo.logEnd - devInfo.logAreaStart) /
                    (devInfo.logAreaEnd - devInfo.logAreaStart) * bounds.Width;

                // End at or after start means the log has not wrapped: blue is drawn from startx
                // and green fills from endx to the right edge.
                if (devInfo.logEnd >= devInfo.logStart)
                {
                    g.FillRectangle(Brushes.Blue, bounds.X + startx, bounds.Y, endx, bounds.Height);
                    g.FillRectangle(Brushes.Green, bounds.X + endx, bounds.Y, (bounds.Width - endx), bounds.Height);
                }
                else
                {
                    // Wrapped case: blue runs from startx to the right edge and red fills from the
                    // left edge up to startx.
                    g.FillRectangle(Brushes.Blue, bounds.X + startx, bounds.Y, (bounds.Width - startx), bounds.Height);
                    g.FillRectangle(Brushes.Red, bounds.X, bounds.Y, startx, bounds.Height);
                }
            }
        }

        public void UpdateDeviceInfo(DeviceInfo devInfo)
        {
            if (devInfo == null)
                return;

            tbInfoDevice.Text = devInfo.name;
            tbInfoInfo.Text = devInfo.info;
            tbInfoSerial.Text = devInfo.serial;
            // "#,0" adds group separators for the current culture, so 1234567 shows as "1,234,567"
            // in an English culture.
            tbInfoLogStart.Text = devInfo.logStart.ToString("#,0");
            tbInfoLogEnd.Text = devInfo.logEnd.ToString("#,0");
            tbInfoAreaStart.Text = devInfo.logAreaStart.ToString("#,0");
            tbInfoAreaEnd.Text = devInfo.logAreaEnd.ToString("#,0");
            tbInfoCapacity.Text = devInfo.logCapacity.ToString("#,0");
            tbInfoUsed.Text = devInfo.logUsed.ToString("#,0");
            tbInfoHwVersion.Text = devInfo.hwVersion;
            tbInfoSwVersion.Text = devInfo.swVersion;
            tbInfoLogVersion.Text = devInfo.logVersion;
            tbInfoMemoryID.Text = devInfo.flashID;

            // Free share of the log in percent: capacity 1000 and used 250 give
            // 75.00 free and 25.00 used. A capacity of 0 yields NaN or infinity, which is shown as
            // text rather than thrown.
            double tpFreePct = 100.0 * (devInfo.logCapacity - devInfo.logUsed) / devInfo.logCapacity;
            tbInfoTrackpointsUsed.Text = (100.0 - tpFreePct).ToString("0.00");
            tbInfoTrackpointsUsed.ForeColor = Color.Blue;
            tbInfoTrackpointsFree.Text = tpFreePct.ToString("0.00");
            tbInfoTrackpointsFree.ForeColor = Color.Green;

            // The overflow flag uses the same test as the wrapped drawing case in PbLogPaint.
            bool logOverflow = devInfo.logEnd < devInfo.logStart;
            labLogOverflow.Text = logOverflow ? "LOG OVERFLOW" : "No LOG Overflow";
            labLogOverflow.ForeColor = logOverflow ? Color.Red : Color.Green;

            tbInfoLogStart.ForeColor = logOverflow ? Color.Red : Color.Black;
            tbInfoLogEnd.ForeColor = logOverflow ? Color.Red : Color.Black;
            PbLogPaint(devInfo);
        }
        #endregion

        #region WSG-1000 Menu Action Handling

        #region Track Command Functions
        private void trackToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each tool dialog gets the shared device object and runs modally, so the main form
            // waits until it closes.
            TrackForm tf = new TrackForm(wsg1000);
            ShowDialog(tf);
        }
        private void BtnLogForm_Click(object sender, EventArgs e)
        {
            LogForm lf = new LogForm(wsg1000);
            ShowDialog(lf);
        }
        #endregion

        #region NMEA TreeView
        private void TvNmeaInit()
        {
            // Maps each sentence type to the poll string stored on its node; an empty string makes
            // the context menu disable the device commands for that type.
            Dictionary<string, string> messageGroups = new Dictionary<string, string>()
            {
                { "ERROR", ""},
                { "IISMD", ""},
                { "GPRMC", "RMC"},
                { "GPGGA", "GGA"},
                { "GPGSA", "GSA"},
                { "GPGSV", "GSV"},
                { "GPTXT", ""},
                { "GPVTG", "VTG"},
                { "GPGLL", "GLL"},
                { "GPZDA", "ZDA"},
                { "GPGRS", "GRS"},
                { "GPGST", "GST"},
                { "GPDTM", "DTM"},
                { "GPGBS", "GBS"},

            };

            foreach (string key in messageGroups.Keys)
            {
                // Skips types that already exist, so calling this again adds only the missing
                // ones.
                if (tvNmea.Nodes.ContainsKey(key))
                    continue;
                TreeNode node = new TreeNode(key);
                node.Name = key;
                node.Tag = new TvNmeaEntry(node.Name, "", messageGroups[key]);
                // Seeded nodes carry an empty message, so they start grey until their first
                // sentence arrives.
                node.ForeColor = tvNmeaColorNever;
                tvNmea.Nodes.Add(node);
            }
        }

        private void TvNmeaShowDetails(TreeNode tNode)
        {
            // With no valid entry selected the detail pane is cleared rather than left showing a
            // previous node.
            if (tNode == null || tNode.Tag == null || !(tNode.Tag is TvNmeaEntry))
            {
                nmeaRMC1.Clear();
                return;
            }
            nmeaRMC1.Display((TvNmeaEntry)tNode.Tag);
        }

        private void TvNmeaSelectedIndexChanged(object sender, TreeViewEventArgs e)
        {
            TreeNode tNode = tvNmea.SelectedNode;

            if (tNode != null && tNode.Tag != null && tNode.Tag is TvNmeaEntry)
            {
                TvNmeaEntry tnEntry = (TvNmeaEntry)tNode.Tag;
                // Selecting a node clears its displayed flag before the pane shows it.
                tnEntry.displayed = false;
            }

            TvNmeaShowDetails(tNode);
        }


        private void TvNmea_MouseDown(object sender, MouseEventArgs e)
        {
            TreeView tv = (TreeView)sender;

            // Passes the click on to the form's own MouseDown handling before the right-click menu
            // logic runs.
            this.OnMouseDown(e);

            if (e.Button == MouseButtons.Right)
            {
                // Point where mouse is clicked - into client coordinates of treeview
                var clickPoint = new Point(e.X, e.Y);

                var clickedNode = tv.GetNodeAt(clickPoint);
                // The right-clicked node becomes the selection, because GetPollStr and
                // OwnWindow_Click read SelectedNode rather than the click position.
                tv.SelectedNode = clickedNode;

                if (clickedNode == null || clickedNode.Tag == null || !(clickedNode.Tag is TvNmeaEntry))
                    return;
                TvNmeaEntry tnEntry = (TvNmeaEntry)clickedNode.Tag;
                // Types with no poll string, such as ERROR and GPTXT, get every device command
                // disabled.
                if (tnEntry.nmeaPollStr.Length <= 0)
                {
                    cmNMEA.Items["Poll"].Enabled = false;
                    cmNMEA.Items["EnableTemporary"].Enabled = false;
                    cmNMEA.Items["DisableTemporary"].Enabled = false;
                    cmNMEA.Items["EnablePermanent"].Enabled = false;
                    cmNMEA.Items["DisablePermanent"].Enabled = false;
                }
                else
                {
                    cmNMEA.Items["Poll"].Enabled = true;
                    cmNMEA.Items["EnableTemporary"].Enabled = true;
                    cmNMEA.Items["DisableTemporary"].Enabled = true;
                    cmNMEA.Items["EnablePermanent"].Enabled = true;
                    cmNMEA.Items["DisablePermanent"].Enabled = true;
                }
                cmNMEA.Show(tv, e.Location);
            }
        }

        private void TvNmeaTimerRecursive(TreeNodeCollection tNodes, DateTime date)
        {
            // Age limit before a node turns blue. A node updated at 10:00:00 turns blue on the
            // first tick after 10:00:02.
            int oldThresold = 2; // seconds
            List<TreeNode> removedNodes = new List<TreeNode>();

            foreach (TreeNode tn in tNodes)
            {
                if (tn.Tag != null && tn.Tag is TvNmeaEntry)
                {
                    TvNmeaEntry tne = (TvNmeaEntry)tn.Tag;
                    // Nodes that are neither never-received nor older than the limit keep the
                    // green set when their last sentence arrived.
                    if (tne.updated == DateTime.MinValue)
                        tn.ForeColor = tvNmeaColorNever;
                    else if (date > tne.updated.AddSeconds(oldThresold))
                        tn.ForeColor = tvNmeaColorOld;
                    // Child nodes, such as the GSV pages, are recoloured only when their parent
                    // carries a TvNmeaEntry tag.
                    if (tn.Nodes.Count > 0)
                        TvNmeaTimerRecursive(tn.Nodes, date);
                }
            }

            foreach (TreeNode tn in removedNodes)
                tNodes.Remove(tn);
        }

        private void TvNmeaTimerCallback(Object sender, EventArgs e)
        {
            // Do update action
            DateTime now = DateTime.Now;

            // Check older messages
            TvNmeaTimerRecursive(tvNmea.Nodes, now);

            // Update selection area
            if (tvNmea.SelectedNode != null)
                TvNmeaShowDetails(tvNmea.SelectedNode);

            // Update also floating windows
            List<NmeaDetailForm> removeForms = new List<NmeaDetailForm>();
            // Closed detail windows are gathered first and removed after the loop, because the
            // list cannot change while it is being enumerated.
            foreach (NmeaDetailForm nf in nmeaForms)
            {
                if (!nf.IsDisposed)
                    nf.Display();
                else
                    removeForms.Add(nf);
            }
            foreach (NmeaDetailForm nf in removeForms)
                nmeaForms.Remove(nf);
        }

        /// <summary>
        /// Finds a tree node in the NMEA tree view
        /// </summary>
        /// <param name="key">Message type ("GPRMC", "GPGGA", etc.)</param>
        private TreeNode TvFindNode(TreeNodeCollection tNodes, String key)
        {
            // Depth-first search that returns the first node whose Name equals key exactly, case
            // included.
            foreach (TreeNode tn in tNodes)
            {
                if (tn.Name.Equals(key))
                    return tn;

                TreeNode ret;
                if ((ret = TvFindNode(tn.Nodes, key)) != null)
                    return ret;
            }
            return null;
        }

        private TreeNode TvNmeaUpdateNode(String key, String s, String[] sl)
        {
            // Looks through the whole tree, so both top-level types and GSV page children are
            // found.
            TreeNode tNode = TvFindNode(tvNmea.Nodes, key);

            if (tNode != null)
            {
                if (tNode.Tag == null)
                {
                    tNode.Tag = new TvNmeaEntry(key, s);
                }
                else
                {
                    TvNmeaEntry tne = (TvNmeaEntry)tNode.Tag;

                    // If tne was empty before, unmark as displayed so that Screen Dump can display it
                    if (tne.updated == DateTime.MinValue)
                        tne.displayed = false;

                    tne.updated = DateTime.Now;
                    tne.msg = s;
                }
            }
            else
            {
                // Create new node under the right tree
                if (key.StartsWith("GPGSV") && !key.Equals("GPGSV"))
                {
                    string gsvPage = key.Replace("GPGSV", "");
                    int ngsvPage;
                    if (Int32.TryParse(gsvPage, out ngsvPage))
                    {
                        // Should be always true
                        TreeNode parent = TvFindNode(tvNmea.Nodes, "GPGSV");
                        if (parent != null)
                        {
                            tNode = new TreeNode(key);
                            tNode.Text = "GPGSV Page " + gsvPage;
                            tNode.Name = key;
                            tNode.Tag = new TvNmeaEntry(key, s);
                            // insert the node
                            int insertIdx = Math.Max(0, ngsvPage - 1);
                            if (insertIdx > parent.Nodes.Count)
                                insertIdx = parent.Nodes.Count;
                            parent.Nodes.Insert(insertIdx, tNode);
                        }
                    }
                }
                else
                {
                    tNode = new TreeNode(key);
                    tNode.Text = key;
                    tNode.Name = key;
                    tNode.Tag = new TvNmeaEntry(key, s);
                    tvNmea.Nodes.Add(tNode);
                }
            }
            // Any node that just received a sentence turns green until the timer finds it older
            // than the limit.
            tNode.ForeColor = tvNmeaColorActive;

            // Common treatments

            // Store messages
            if (key.Equals("GPTXT") || key.Equals("ERROR"))
            {
                TvNmeaEntry tne = (TvNmeaEntry)tNode.Tag;
                tne.messages.Add(new TvNmeaMesssage(s));
            }
            else if (key.Equals("GPGSV") && tNode.Name.Equals("GPGSV"))
            {
                TvNmeaEntry tne = (TvNmeaEntry)tNode.Tag;
                // store into array corresponding "GPGSV,<PageNum>,..."
                // !! and erase all next ones                    
                int maxPage;
                // sl[1] is the total page count and sl[2] this page's number. With a total of 3
                // and page 2, slot 1 gets the sentence and slot 3 is blanked. A total outside 1 to
                // 4 makes maxPage 0, so the loop blanks every slot, including the one just
                // written.
                if (!Int32.TryParse(sl[1], out maxPage))
                    maxPage = 0;
                else
                    maxPage = ((maxPage >= 1) && (maxPage <= tne.gsvMsgs.Length)) ? maxPage : 0;
                int idxPage;
                if (!Int32.TryParse(sl[2], out idxPage))
                    idxPage = -1;
                if ((idxPage >= 1) && (idxPage <= tne.gsvMsgs.Length))
                    tne.gsvMsgs[idxPage - 1] = s;
                for (int i = maxPage; i < tne.gsvMsgs.Length; i++)
                    tne.gsvMsgs[i] = "";
            }

            return tNode;
        }

        private void TvNmeaUpdate(String s)
        {
            // The tree is seeded lazily on the first sentence, not at form load.
            if (tvNmea.Nodes.Count <= 0)
                TvNmeaInit();

            // Remove leading $ and checksum at end (3 last characters)
            string body = s.Substring(1, s.Length - 4);
            string[] fields = body.Split(',');
            string nmeaType = fields[0];

            TvNmeaUpdateNode(nmeaType, s, fields);

            // Additionally update node that holds sub-information, if any
            if (nmeaType == "GPGSV")
                TvNmeaUpdateNode(nmeaType + fields[2], s, fields);
        }

        #endregion

        private void UpdateNMEA(String s)
        {
            lock (lockObject)
            {
                // Surrounding whitespace and line endings are removed first; a line that is then
                // empty is dropped.
                s = s.Trim();

                if (s.Length <= 0)
                    return;
                // Lines that fail NMEA.IsValidPacket are not discarded; they are rebuilt as a
                // packet whose body begins "ERROR," and stored like any other sentence.
                if (!NMEA.IsValidPacket(s))
                    s = NMEA.CreatePacket(String.Format("ERROR,{0}", s));

                this.TvNmeaUpdate(s);
            }
        }

        public void ShowText(String s)
        {
            // Lines can reach this from the device callback; Invoke runs the update on the UI
            // thread and blocks the caller until it is done.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate()
                {
                    UpdateNMEA(s);
                }
                ));
            }
            else
                UpdateNMEA(s);
        }

        #region Device Mode Changes
        private void BtnCommandMode_Click(object sender, EventArgs e)
        {
            wsg1000.EnterCommandMode();
        }

        private void BtnGpsMode_Click(object sender, EventArgs e)
        {
            wsg1000.ExitCommandMode(true);
        }
        #endregion

        private void BtnPoiForm_Click(object sender, EventArgs e)
        {
            PoiForm pf = new PoiForm(wsg1000);
            ShowDialog(pf);
        }

        #region NMEA TreeView
        private string GetPollStr(Object sender)
        {
            // Returns an empty string when there is no usable selection, and every caller skips
            // the device command on an empty string.
            if (!(sender is TreeView))
                return "";
            TreeView tv = (TreeView)sender;

            TreeNode tNode = tv.SelectedNode;
            if (tNode == null || tNode.Tag == null || !(tNode.Tag is TvNmeaEntry))
                return "";

            TvNmeaEntry tne = (TvNmeaEntry)tNode.Tag;

            return tne.nmeaPollStr;
        }

        private void tvNmea_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a node polls that sentence type, the same as the Poll menu item.
            this.PollNMEA_Click(sender, e);
        }

        private void OwnWindow_Click(object sender, EventArgs e)
        {
            if (tvNmea.SelectedNode == null || tvNmea.SelectedNode.Tag == null ||
                !(tvNmea.SelectedNode.Tag is TvNmeaEntry))
                return;
            // The window shares the node's entry object, so the timer's Display call reflects new
            // sentences without copying.
            NmeaDetailForm detailForm = new NmeaDetailForm((TvNmeaEntry)tvNmea.SelectedNode.Tag);
            nmeaForms.Add(detailForm);
            detailForm.Show();
        }

        private void PollNMEA_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                string pollStr = GetPollStr(tvNmea);
                // Nothing is sent when the port is closed or the node has no poll string.
                if (wsg1000.IsOpen() && pollStr.Length > 0)
                    wsg1000.PollNMEA(pollStr);

            }
        }

        private void EnableTemporary_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                string pollStr = GetPollStr(tvNmea);
                // The two flags passed here select enable or disable and temporary or permanent,
                // matching the menu item that was clicked.
                if (wsg1000.IsOpen() && pollStr.Length > 0)
                    wsg1000.EnableDisableNMEA(pollStr, true, false);
            }
        }

        private void EnablePermanent_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                string pollStr = GetPollStr(tvNmea);
                if (wsg1000.IsOpen() && pollStr.Length > 0)
                    wsg1000.EnableDisableNMEA(pollStr, true, true);
            }
        }

        private void DisableTemporary_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                string pollStr = GetPollStr(tvNmea);
                if (wsg1000.IsOpen() && pollStr.Length > 0)
                    wsg1000.EnableDisableNMEA(pollStr, false, false);
            }
        }

        private void DisablePermanent_Click(object sender, EventArgs e)
        {
            lock (lockObject)
            {
                string pollStr = GetPollStr(tvNmea);
                if (wsg1000.IsOpen() && pollStr.Length > 0)
                    wsg1000.EnableDisableNMEA(pollStr, false, true);
            }
        }
        #endregion

        #endregion

        private void screenDumpToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ScreenDumpTool sdf = new ScreenDumpTool(wsg1000);
            ShowDialog(sdf);
        }

        private void ShowDialog(Form form)
        {
            // Localise form depending on parent
            Form parent = this;
            // Centres the dialog over the main form, never above or left of the screen origin. A
            // parent at x 100 and 800 wide with a 400-wide dialog gives x 300; a dialog wider than
            // its parent at x 0 is clamped to 0.
            form.Location = new Point(Math.Max(parent.Location.X + (parent.Width - form.Width) / 2, 0),
                Math.Max(parent.Location.Y + (parent.Height - form.Height) / 2, 0));
            // Manual start position keeps the computed location instead of letting Windows place
            // the dialog.
            form.StartPosition = FormStartPosition.Manual;
            form.ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void commandToolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommandTool cmdTool = new CommandTool(wsg1000);
            ShowDialog(cmdTool);
        }

        private void BtnSetDeviceInfo_Click(object sender, EventArgs e)
        {
            labStatus.Text = "";
            // DoEvents repaints the status label before the write, which blocks the UI thread
            // until it returns.
            Application.DoEvents();
            labStatus.Text = "Writing device info...";
            Application.DoEvents();
            // Sends the text as typed; the text box limits it to 19 characters.
            bool writeInfoRes = wsg1000.WriteDeviceInfo(tbInfoInfo.Text);
            if (writeInfoRes)
            {
                labStatus.Text += " Re-reading device info...";
                Application.DoEvents();
                // Re-reads from the device so the fields show what the device actually stored;
                // status messages are appended one after another to show progress.
                ReadAndUpdateDeviceInfo();
                labStatus.Text += " Ready.";
            }
            else
            {
                labStatus.Text += " ERROR!";
            }
        }

        private void BtnSetDeviceName_Click(object sender, EventArgs e)
        {
            labStatus.Text = "";
            Application.DoEvents();
            labStatus.Text = "Writing device name...";
            Application.DoEvents();
            // Same sequence as the info write, but for the device name field.
            bool writeNameRes = wsg1000.WriteDeviceName(tbInfoDevice.Text);
            if (writeNameRes)
            {
                labStatus.Text += " Re-reading device name...";
                Application.DoEvents();
                ReadAndUpdateDeviceInfo();
                labStatus.Text += " Ready.";
            }
            else
            {
                labStatus.Text += " ERROR!";
            }
        }

        private void BtnExtractPictures_Click(object sender, EventArgs e)
        {
            Bitmap all = new Bitmap(@"O:\EvmeTix\WGS1000-WaypointSymbols.bmp");
            int imgIdx = 0;
            // Cuts a 14x14 tile from the left edge every 59 pixels down the image, saving them as
            // numbered files from WPICON_000.
            for (int i = 0; i < all.Height; i += 59)
            {
                BitmapData bitmapData = all.LockBits(new Rectangle(0, i, 14, 14),
                                            ImageLockMode.ReadOnly, all.PixelFormat);

                Bitmap bmp = new Bitmap(14, 14, bitmapData.Stride, bitmapData.PixelFormat,
                    bitmapData.Scan0);

                // Saved before UnlockBits because the tile bitmap uses the locked pixel memory
                // instead of its own copy.
                bmp.Save(String.Format(@"O:\EvmeTix\Icons\WPICON_{0:d3}.bmp", imgIdx));

                all.UnlockBits(bitmapData);

                imgIdx++;
            }
        }

        private void TsBtnAbout_Click(object sender, EventArgs e)
        {
            AboutForm af = new AboutForm();
            af.ShowDialog();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OptionsForm of = new OptionsForm();
            of.ShowDialog();
        }

        private void UTMTest_Click(object sender, EventArgs e)
        {
            UtmCalcForm ucf = new UtmCalcForm();
            ucf.ShowDialog();
        }

        private void navigationSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NavSetForm navForm = new NavSetForm(wsg1000);
            navForm.ShowDialog();
        }

        private void sBASSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SbasForm sbasForm = new SbasForm(wsg1000);
            sbasForm.ShowDialog();
        }


        private void btnReleaseNotes_Click(object sender, EventArgs e)
        {
            ReleaseNotesForm relForm = new ReleaseNotesForm();
            relForm.ShowDialog();
        }

        private void btnFirmwareUpgrade_Click(object sender, EventArgs e)
        {
            FirmwareUpdateForm fwUpdForm = new FirmwareUpdateForm();
            fwUpdForm.ShowDialog();
        }

        private void cbComPort_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btnRefreshComPorts_Click(object sender, EventArgs e)
        {
            LoadComPortList();
        }

        private void btnGuessComPort_Click(object sender, EventArgs e)
        {
            // Reloads first so the guess sees ports plugged in since the last refresh.
            LoadComPortList();

            DataTable tab = (DataTable)cbComPort.DataSource;

            foreach (DataRow r in tab.Rows)
            {
                // Picks the first port whose device name starts with "slabser" or "silabser",
                // ignoring case; if none match, the selection from the reload stays.
                if (((string)r["ComDevName"]).StartsWith("slabser", StringComparison.InvariantCultureIgnoreCase) ||
                    ((string)r["ComDevName"]).StartsWith("silabser", StringComparison.InvariantCultureIgnoreCase))
                {
                    cbComPort.SelectedValue = r["ComValue"];
                    break;
                }
            }

        }
    }

}
