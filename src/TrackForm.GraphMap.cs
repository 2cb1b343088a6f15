/*
 * Builds the track window and draws the current track on a chart and on a map. The constructor
 * loads saved options, adds default import definitions if none are stored, and hooks up the chart
 * menu, the TrDisplay events and the embedded browser. The ZgSetTrack overloads rebuild the charts
 * from a list of ZgOption entries. Each option gets one data curve and one hidden marker curve,
 * and options are grouped into panes by paneID. Each rebuild, and each marker move from
 * ZgShowPoints, reaches the main chart and every open detached chart window. The map page is
 * written from an embedded template with the track inlined, and it calls back into the two public
 * Google handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using ZedGraph;


namespace FENVERIA {
    public partial class TrackForm : Form {

        /// <summary>
        /// Chart options shared by the main chart and every detached window. The options dialog
        /// replaces this list. ZgSetTrack adds two defaults to it (altitude on Y, pressure on Y2)
        /// when the list it is given is empty.
        /// </summary>
        private List<TrackForm.ZgOption> curOptions = new List<TrackForm.ZgOption>();
        private Point mouseLoc = new Point();
        /// <summary>
        /// Detached chart windows opened from the chart menu. Each one holds its chart as
        /// Controls[0]. Disposed forms are removed only when the next rebuild or marker move walks
        /// this list.
        /// </summary>
        private List<Form> zgForms = new List<Form>();

        public TrackForm(WSG100Device evmetix) {

            InitializeComponent();
            // The column layout is rebuilt from a saved option string, and an empty string is the
            // fallback.
            trackColumns = new TrackColList( OptionManager.GetVal("TrackForm", "TrackListColumns", "") ) ;

            // Linux is detected only by whether a "/root" directory exists. The result later
            // decides whether the embedded map is used at all.
            IsLinux = Directory.Exists("/root");

            this.evmetix = evmetix;
            curTrack = null;
            fileSaveNeeded = false;

            // Position initial format
            posFormat = (CoordFormat)OptionManager.GetValEnum("Main", "posFormat", typeof(CoordFormat), CoordFormat.DegMinSec);
            // Maps the saved coordinate format to a combo index. Any format not matched here falls
            // through to index 4.
            if (posFormat == CoordFormat.DegMinSec) {
                cbPosFormat.SelectedIndex = 0;
            } else if (posFormat == CoordFormat.DegMin) {
                cbPosFormat.SelectedIndex = 1;
            } else if (posFormat == CoordFormat.Deg) {
                cbPosFormat.SelectedIndex = 2;
            } else if (posFormat == CoordFormat.UTM) {
                cbPosFormat.SelectedIndex = 3;
            } else {
                cbPosFormat.SelectedIndex = 4;
            }
            // Writes the value back, so the option exists in storage even when the default was
            // used.
            OptionManager.SetVal("Main", "posFormat", posFormat);

            // Default GPSBabel import definitions
            List<string> blDef = OptionManager.GetVal("TrackForm", "GPSbabelDefinitions", new List<string>());
            // Defaults are added only when the stored list is empty, so user edits are never
            // overwritten. Each entry has three '|'-separated fields: a label, an extension filter
            // and an argument template. The template's {0} and {1} placeholders are filled by
            // String.Format.
            if (blDef.Count <= 0) {
                blDef.Add("Data Logger iBlue747|.*|-t -i iblue747 -f \"{0}\" -o gpx -F \"{1}\"");
                blDef.Add("GNAV TRL M-241|.trl|-t -i gnav_trl -f \"{0}\" -o gpx -F \"{1}\"");
                blDef.Add("Holux Binary M-241|.*|-t -i m241-bin -f \"{0}\" -o gpx -F \"{1}\"");
                blDef.Add("MTK iBlue 747|.bin|-t -i mtk-bin -f \"{0}\" -o gpx -F \"{1}\"");
                blDef.Add("Navilink GT-11/GT-31|.*|-t -i navilink -f \"{0}\" -o gpx -F \"{1}\"");
                blDef.Add("NMEA 0183 sentences|.nmea|-t -i nmea -f \"{0}\" -o gpx -F \"{1}\"");
                blDef.Add("SBP GT-11/GT-31|.sbp|-t -i sbp -f \"{0}\" -o gpx -F \"{1}\"");
                OptionManager.SetVal("TrackForm", "GPSbabelDefinitions", blDef);
            }

            // Adds this form's own items to the right-click menu that ZedGraph builds for the
            // chart.
            zg1.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(MyContextMenuBuilder);
            // curTrack is still null here, so this draws axes only. Because curOptions starts
            // empty, the call also adds the two default options to it.
            ZgSetTrack(curTrack);
            trDisplay.Change += new TrDisplay.TrDisplayEventHandler(trDisplay_Change);
            trDisplay.TrackChanged += new TrDisplay.TrDisplayEventHandler(trDisplay_TrackChanged);

            // Initial filter has no filtering
            filterForm = new FilterForm(new FilterForm.Callback(CallbackFilter));

            // Google maps webbrowser controller
            if ( (!IsLinux) && OptionManager.GetVal("Main", "UseGoogleMaps", true) ) {
                googleMaps = avGMControl1.GmControl;
                splitContainer2.Panel2Collapsed = false;
            } else {
                googleMaps = null;
                splitContainer2.Panel2Collapsed = true;
            }
            // The map control is docked in both cases, even when its panel is collapsed.
            avGMControl1.DockParent(splitContainer2.Panel2);

            DvgTrackSetup();
            GoogleMapsSetup();
            
            // Field values are updated before the map page is written. With no track yet, the page
            // carries no points.
            UpdateFields();
            UpdateGoogle();
        }

        /// <summary>
        /// Configures the embedded browser for an app-controlled page: no scroll bars, context
        /// menu, shortcuts or dropped files.
        /// </summary>
        private void GoogleMapsSetup() {
            
            if ( googleMaps != null ) {
                googleMaps.ScrollBarsEnabled = false;
                googleMaps.AllowNavigation = true;
                googleMaps.AllowWebBrowserDrop = false;
                googleMaps.IsWebBrowserContextMenuEnabled = false;
                googleMaps.WebBrowserShortcutsEnabled = false;
                // Exposes this form to script running in the page. That lets the page call
                // UpdatePointFromGoogle and GoogleMapPointSelected.
                googleMaps.ObjectForScripting = this;
            }
        }
        
        /// <summary>
        /// Only the Waypoint column is an editable checkbox; every other column is a read-only text
        /// column. The Tag holds the column's TrackColType, and UpdatePointFromGoogle casts it back
        /// to decide which cells to repaint. Sorting is off, so grid row n keeps matching track
        /// point n, as trDisplay_Change expects.
        /// </summary>
        private DataGridViewColumn DgvCreateColumn(TrackColType tcType) {
            DataGridViewColumn dgvCol;
            if ( tcType == TrackColType.Waypoint ) {
                dgvCol = new DataGridViewCheckBoxColumn();
                dgvCol.ReadOnly = false;
            } else {
                dgvCol = new DataGridViewTextBoxColumn();
                dgvCol.ReadOnly = true;
            }
            dgvCol.HeaderText = TrackCol.TcName(tcType);
            dgvCol.Tag = tcType;
            dgvCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            return dgvCol;
        }

        private void DvgTrackSetup() {
            // In virtual mode the grid stores no values. Each visible cell asks
            // dgvTrack_CellValueNeeded for its value when it is drawn.
            dgvTrack.VirtualMode = true;
            dgvTrack.CellValueNeeded += new DataGridViewCellValueEventHandler(dgvTrack_CellValueNeeded);
            dgvTrack.UserDeletedRow += new DataGridViewRowEventHandler(dgvTrack_UserDeletedRow);
            // For notifying the user we are updating subsequent rows
            dgvTrack.CurrentCellDirtyStateChanged += new EventHandler(dgvTrack_CurrentCellDirtyStateChanged);
            
            // The columns must exist before the auto-resize calls below, which size rows from
            // displayed cells and columns from header text.
            DgvUpdateColumns();

            dgvTrack.RowHeadersVisible = false;
            dgvTrack.AllowUserToResizeRows = false;
            dgvTrack.AllowUserToOrderColumns = true;
            dgvTrack.AllowUserToResizeColumns = true;
            dgvTrack.AutoResizeRows(DataGridViewAutoSizeRowsMode.DisplayedCells);
            dgvTrack.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            dgvTrack.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.ColumnHeader);
        }

        /// <summary>
        /// Runs the basic constructor first, then shows the given track set. The combo items are
        /// 1-based track numbers, so SelectedItem minus 1 is the list index. For example, with 3
        /// tracks the items are 1, 2 and 3, and item 2 selects ts[1].
        /// </summary>
        public TrackForm(WSG100Device evmetix, TrackSet showTracks) : this(evmetix) {
            ts = showTracks;
            cbTrackNo.Items.Clear();
            // With a null or empty set, this returns before any track is selected. curTrack stays
            // null, and the empty chart and map from the basic constructor remain.
            if (ts == null || ts.Count <= 0)
                return;
            for (int i = 1; i <= ts.Count; i++) {
                cbTrackNo.Items.Add(i);
            }
            cbTrackNo.SelectedIndex = 0;
            if (cbTrackNo.SelectedItem != null) {
                curTrack = ts[(int)cbTrackNo.SelectedItem - 1];
            }

            Invalidate();

            // Statistic options are loaded from the global options before ReLoadTrack, so the
            // reload uses them. The map and then the chart are refreshed after the reload.
            curTrack.TrackStatOpts.FromOptions(OptionManager.Opts());
            ReLoadTrack(curTrack);
            UpdateGoogle();
            ZgSetTrack(curTrack);
        }

        /// <summary>
        /// Appends a separator, an "Options..." item, another separator and an "Open as separate
        /// window..." item after ZedGraph's own menu entries.
        /// </summary>
        private void MyContextMenuBuilder(ZedGraph.ZedGraphControl control, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState) {

            // Separator
            ToolStripSeparator separator = new ToolStripSeparator();
            menuStrip.Items.Add(separator);

            // Options item
            ToolStripMenuItem tsmi = new ToolStripMenuItem();
            tsmi.Name = "Options";
            tsmi.Text = "Options...";
            tsmi.Click += new System.EventHandler(OpenOptionDialog);
            menuStrip.Items.Add(tsmi);

            // Separator
            separator = new ToolStripSeparator();
            menuStrip.Items.Add(separator);

            // Separate window item
            tsmi = new ToolStripMenuItem();
            tsmi.Name = "Own window";
            tsmi.Text = "Open as separate window...";
            tsmi.Click += new System.EventHandler(OpenSeparateWindow);
            menuStrip.Items.Add(tsmi);

        }

        /// <summary>
        /// curOptions is replaced, and every chart rebuilt with the result, only when the dialog
        /// closes with OK.
        /// </summary>
        private void OpenOptionDialog(object sender, EventArgs args) {
            InfoDiaOpts dia = new InfoDiaOpts();
            dia.Options = curOptions;
            if (dia.ShowDialog() == DialogResult.OK) {
                curOptions = dia.Options;
                ZgSetTrack(curTrack, curOptions);
            }
        }

        /// <summary>
        /// The new chart fills a plain form. Its name is numbered by how many windows are in
        /// zgForms at that moment. Adding the form to zgForms lets later rebuilds and marker moves
        /// reach it. The chart is the only control added, which is why the fan-out code reads
        /// Controls[0].
        /// </summary>
        private void OpenSeparateWindow(object sender, EventArgs args) {
            AvZedGraphControl zg = new AvZedGraphControl();
            zg.Name = "avzg-" + zgForms.Count;
            zg.BorderStyle = BorderStyle.Fixed3D;
            zg.Dock = DockStyle.Fill;
            zg.Location = new Point(0, 0);
            zg.Size = new Size(540, 390);
            Form dia = new Form();
            dia.Controls.Add(zg);
            dia.ShowIcon = false;
            dia.Text = "Track Information Diagrams";
            dia.Show();
            zgForms.Add(dia);

            // The new window is drawn at once with the current track and options.
            ZgSetTrack(zg, curTrack, curOptions);
        }

        /// <summary>
        /// A double-click on the main chart does the same as the "Open as separate window..." menu
        /// item.
        /// </summary>
        private void zg1_DoubleClick(object sender, EventArgs e) {
            OpenSeparateWindow(sender, e);
        }

        private void ZgSetTrack(Track track) {
            ZgSetTrack(track, curOptions);
        }

        /// <summary>
        /// Rebuilds the main chart first, then each open detached window. Disposed forms are
        /// gathered in a second list and removed after the loop, because removing from a List while
        /// a foreach walks it throws InvalidOperationException.
        /// </summary>
        private void ZgSetTrack(Track track, List<TrackForm.ZgOption> options) {
            ZgSetTrack(zg1, track, options);
            // Handle other opened zedgraph windows
            List<Form> remove = new List<Form>();

            foreach (Form zgDia in zgForms) {
                if (zgDia.IsDisposed) {
                    remove.Add(zgDia);
                } else if (zgDia.Controls[0] != null) {
                    ZgSetTrack(zgDia.Controls[0] as ZedGraphControl, track, options);
                }
            }
            foreach (Form zgDia in remove) {
                zgForms.Remove(zgDia);
            }
        }

        /// <summary>
        /// Returns a pane with no Y axes, Y2 axes or curves; ZgSetTrack adds one axis per option.
        /// For stacked panes, the X title, X scale, border and margins are turned off so the panes
        /// sit flush. ZgSetTrack turns the X axis back on for the last pane.
        /// </summary>
        private GraphPane ZgNewPane(bool isSinglePane) {
            GraphPane gp = new GraphPane();
            gp.IsFontsScaled = false;
            gp.YAxisList.Clear();
            gp.Y2AxisList.Clear();
            gp.CurveList.Clear();
            gp.Title.IsVisible = false;
            gp.Legend.IsVisible = false;
            gp.XAxis.Title.Text = "Distance (m)";
            gp.XAxis.MajorGrid.IsVisible = true;
            gp.XAxis.MinorGrid.IsVisible = false;
            gp.Fill.IsVisible = false;
            if (!isSinglePane) {
                gp.XAxis.Title.IsVisible = false;
                gp.XAxis.Scale.IsVisible = false;
                gp.Legend.IsVisible = false;
                gp.Border.IsVisible = false;
                gp.Title.IsVisible = false;
                gp.Margin.All = 0.0f;
            }
            return gp;
        }

        /// <summary>
        /// Appends a Y axis in the option's colour and font size and returns its index in
        /// YAxisList. The caller stores that index as the curve's YAxisIndex. The 0.1 grace values
        /// pad auto-scaled ranges, but ZgSetTrack sets fixed limits whenever a track is present.
        /// </summary>
        private int ZgNewYAxis(GraphPane pane, ZgOption option) {
            YAxis ya = new YAxis();
            pane.YAxisList.Add(ya);

            ya.Scale.MinAuto = true;
            ya.Scale.MaxAuto = true;
            ya.Scale.MajorStepAuto = true;
            ya.Scale.Align = AlignP.Inside;
            ya.Scale.MinGrace = 0.1f;
            ya.Scale.MaxGrace = 0.1f;
            ya.Scale.FontSpec.Size = option.fontSize;
            ya.IsVisible = true;
            ya.Title.Text = option.label;
            ya.Scale.FontSpec.FontColor = option.color;
            ya.Title.FontSpec.FontColor = option.color;
            ya.Title.FontSpec.Size = option.fontSize;
            ya.MajorTic.IsOpposite = false;
            ya.MinorTic.IsOpposite = false;
            ya.MajorGrid.IsVisible = true;
            ya.MinorGrid.IsVisible = false;
            ya.MajorGrid.IsZeroLine = false;

            return pane.YAxisList.Count - 1;
        }

        /// <summary>
        /// Same as ZgNewYAxis, but for the right-hand side: it appends to Y2AxisList and returns
        /// the index in that list.
        /// </summary>
        private int ZgNewY2Axis(GraphPane pane, ZgOption option) {
            Y2Axis ya = new Y2Axis();
            pane.Y2AxisList.Add(ya);

            ya.Scale.MinAuto = true;
            ya.Scale.MaxAuto = true;
            ya.Scale.MajorStepAuto = true;
            ya.Scale.Align = AlignP.Inside;
            ya.Scale.MinGrace = 0.1f;
            ya.Scale.MaxGrace = 0.1f;
            ya.Scale.FontSpec.Size = option.fontSize;
            ya.IsVisible = true;
            ya.Title.Text = option.label;
            ya.Scale.FontSpec.FontColor = option.color;
            ya.Title.FontSpec.FontColor = option.color;
            ya.Title.FontSpec.Size = option.fontSize;
            ya.MajorTic.IsOpposite = false;
            ya.MinorTic.IsOpposite = false;
            ya.MajorGrid.IsVisible = true;
            ya.MinorGrid.IsVisible = false;
            ya.MajorGrid.IsZeroLine = false;

            return pane.Y2AxisList.Count - 1;
        }

        private void ZgSetTrack(ZedGraphControl zgc, Track track, List<ZgOption> options) {
            // With no options, the two defaults are added to curOptions. The loops below read the
            // options parameter, so this fills the chart only when the caller passed curOptions
            // itself, as the other overloads do.
            if (options.Count <= 0) {
                curOptions.Add(new ZgOption("Altitude (m)", TrackColType.Altitude, Color.Red, false, 10, -1));
                curOptions.Add(new ZgOption("Pressure (hPa)", TrackColType.Pressure, Color.Blue, true, 10, -1));
            }
            zgc.IsAutoScrollRange = true;
            zgc.IsScrollY2 = true;

            MasterPane mp = zgc.MasterPane;

            // Count number of panes
            SortedList<int,int> panes = new SortedList<int,int>();
            Boolean HasY2 = false;
            foreach (ZgOption option in options) {
                
                if (!panes.ContainsKey(option.paneID))
                    panes.Add(option.paneID, 1);
                else
                    panes[option.paneID]++;

                if (option.isY2Axis)
                    HasY2 = true;
            }

            // No. of panes <= 1: 
            // - use the existing single pane GraphPane
            //
            // No. of panes > 1:
            // - re-use existing panes when possible
            bool hasSinglePane = (panes.Count <= 1);

            // Single pane: the existing pane's axes and curves are cleared, then the pane list is
            // emptied. Multiple panes: the list is emptied and rebuilt with a 10 margin and no gap
            // between panes.
            if (hasSinglePane) {
                zgc.GraphPane.YAxisList.Clear();
                zgc.GraphPane.Y2AxisList.Clear();
                zgc.GraphPane.CurveList.Clear();
                zgc.MasterPane.PaneList.Clear();
            } else {
                zgc.MasterPane.PaneList.Clear();
                zgc.MasterPane.Margin.All = 10;
                zgc.MasterPane.InnerPaneGap = 0;
            }

            int n = 0;
            for (int k = 0; k < panes.Count; k++ ) {

                GraphPane CurPane;

                // In the multi-pane case, PaneList was emptied above and gains one pane per pass
                // at MasterPane.Add below. So n equals its Count here, and each pane comes from
                // ZgNewPane. A new single pane is also set as the control's GraphPane.
                if (hasSinglePane && (zgc.GraphPane != null))
                    CurPane = zgc.GraphPane;
                else if (!hasSinglePane && (n < zgc.MasterPane.PaneList.Count))
                    CurPane = zgc.MasterPane.PaneList[n];
                else {
                    CurPane = ZgNewPane(hasSinglePane);
                    if (hasSinglePane)
                        zgc.GraphPane = CurPane;
                }

                // Keys[k] takes pane IDs in ascending order, and n counts passes, so n is the
                // pane's position from the top.
                int paneID = panes.Keys[k];
                int numOptionsForPane = panes[paneID];

                // Every option for this pane gets a new axis of its own, so two options in one
                // pane give two axes side by side. The X-axis fonts are set from each option in
                // turn, so the last option of the pane decides them.
                foreach (ZgOption option in options) {

                    if (paneID != option.paneID)
                        continue;

                    YAxis ya = null;
                    Y2Axis y2a = null;
                    int yIdx = 0;

                    CurPane.XAxis.Title.FontSpec.Size = option.fontSize;
                    CurPane.XAxis.Title.FontSpec.FontColor = Color.Black;
                    CurPane.XAxis.Scale.FontSpec.Size = option.fontSize;
                    CurPane.XAxis.Scale.FontSpec.FontColor = Color.Black;

                    if (option.isY2Axis) {
                        yIdx = ZgNewY2Axis(CurPane, option);
                        y2a = CurPane.Y2AxisList[yIdx];
                    } else {
                        yIdx = ZgNewYAxis(CurPane, option);
                        ya = CurPane.YAxisList[yIdx];
                    }

                    // Without a track, only the empty axes are set up, and no curves are added.
                    if (track != null) {
                        TrackForm.ZgAdapter zgAdapter = new TrackForm.ZgAdapter(track, option.type);

                        // Scale the axis 
                        double minVal, maxVal;
                        // A flat series gets a span of 1 so the axis has a non-zero range. The
                        // limits are then padded by a tenth of the span on each side. For example,
                        // altitude 200..300 gives a pad of 10 and an axis of 190..310. A constant
                        // 500 becomes 500..501, a pad of 0.1 and an axis of 499.9..501.1.
                        zgAdapter.MinMaxValue(out minVal, out maxVal);
                        
                        if (maxVal <= minVal)
                            maxVal = minVal + 1;

                        double spanVal = (maxVal - minVal) / 10.0;
                        if (option.isY2Axis) {
                            y2a.Scale.MinAuto = false;
                            y2a.Scale.Min = minVal - spanVal;
                            y2a.Scale.MaxAuto = false;
                            y2a.Scale.Max = maxVal + spanVal;
                        } else {
                            ya.Scale.MinAuto = false;
                            ya.Scale.Min = minVal - spanVal;
                            ya.Scale.MaxAuto = false;
                            ya.Scale.Max = maxVal + spanVal;
                        }

                        // Create the curve
                        LineItem myKeyCurve = CurPane.AddCurve(option.label, zgAdapter, option.color, SymbolType.None);
                        // Turns off ZedGraph's optimized drawing so that every point of the curve
                        // is drawn.
                        myKeyCurve.Line.IsOptimizedDraw = false;
                        myKeyCurve.IsY2Axis = option.isY2Axis;
                        myKeyCurve.YAxisIndex = yIdx;
                        // The "Line" tag marks the data curve. The marker curve below instead
                        // carries its ZgAdapter in Tag, and ZgShowPoints moves only curves tagged
                        // that way.
                        myKeyCurve.Tag = "Line";

                        // Create 'Point
                        LineItem point = CurPane.AddCurve("", new double[] { 0 }, new double[] { 0 }, option.color, SymbolType.Circle);
                        point.Symbol.Size = 10; point.Symbol.Fill = new Fill(option.color);
                        point.IsY2Axis = option.isY2Axis;
                        point.YAxisIndex = yIdx;
                        point.Tag = zgAdapter;
                        point.IsVisible = false;

                        // Multiple graph panes, reset values
                        if (!hasSinglePane) {

                            // First pane has a top margin
                            if (n == 0)
                                CurPane.Margin.Top = 20;

                            // The last pane gets back the X-axis title and scale that ZgNewPane
                            // hid for stacked panes, so the distance axis is drawn once, at the
                            // bottom.
                            if (n >= panes.Count - 1) {    
                                // Last pane has a bottom margin
                                CurPane.XAxis.Title.IsVisible = true;
                                CurPane.XAxis.Scale.IsVisible = true;
                                CurPane.Margin.Bottom = 10;
                            }
                            // IsSkipLastLabel hides the highest label on each axis of every pane
                            // below the first.
                            if (n > 0) {
                                // Other panes will not draw a bottom axis
                                if (CurPane.YAxis != null)
                                    CurPane.YAxis.Scale.IsSkipLastLabel = true;
                                if (CurPane.Y2Axis != null)
                                    CurPane.Y2Axis.Scale.IsSkipLastLabel = true;
                            }
                        }
                    }
                }

                // Multiple panes -- add to master pane to display
                if (!hasSinglePane) {

                    // Scale the Y2 axis as a copy of the Y1 Axis
                    if (HasY2 && CurPane.Y2AxisList.Count <= 0) {
                        int yIdx = ZgNewY2Axis(CurPane, options[0]);
                        CurPane.Y2AxisList[yIdx].Scale.MinAuto = true;
                        CurPane.Y2AxisList[yIdx].Scale.MaxAuto = true;
                        CurPane.Y2AxisList[yIdx].Scale.Min = CurPane.YAxisList[0].Scale.Min;
                        CurPane.Y2AxisList[yIdx].Scale.Max = CurPane.YAxisList[0].Scale.Max;
                        CurPane.Y2AxisList[yIdx].MajorGrid.IsVisible = false;
                        CurPane.Y2AxisList[yIdx].MinorGrid.IsVisible = false;
                        CurPane.Y2AxisList[yIdx].Scale.IsVisible = true;
                        CurPane.Y2AxisList[yIdx].Title.IsVisible = true;
                        CurPane.Y2AxisList[yIdx].Title.Text = CurPane.YAxisList[0].Title.Text;
                    }
                  
                    // The pane is added only after its curves are built, which is also why n
                    // matched PaneList.Count above.
                    zgc.MasterPane.Add(CurPane);
                }

                n++;
            }

            // A single pane is resized to fill the whole control.
            if (hasSinglePane) {
                if (zgc.GraphPane != null) {
                    using (Graphics g = zgc.CreateGraphics())
                        zgc.GraphPane.ReSize(g, new RectangleF(0, 0, zgc.Width, zgc.Height));
                }
            } else {

                // set the size of the y-axis 
                // see: http://zedgraph.org/wiki/index.php?title=Matching_Axis_Sizes_for_Multiple_Panes

                float maxSpacePane1 = 0;
                int paneCount1 = 0;

                float maxSpacePane2 = 0;
                int paneCount2 = 0;
                                        
                // For each pane, adds up the space its Y axes need, as measured by CalcSpace plus
                // each axis gap. The largest total over all panes is kept. Right-hand Y2 axes are
                // measured the same way, separately.
                foreach (GraphPane pane in zgc.MasterPane.PaneList) {

                    // *** Y Axes: Find out the Y axis with the highest space required ***
                    float spacePane1 = 0;
                    foreach (YAxis axis in pane.YAxisList) {
                        float sB;
                        using (Graphics g = zgc.CreateGraphics())
                            axis.CalcSpace(g, pane, pane.CalcScaleFactor(), out sB);
                        spacePane1 += sB + axis.AxisGap;
                    }

                    maxSpacePane1 = Math.Max(maxSpacePane1, spacePane1);
                    paneCount1 = Math.Max(paneCount1, pane.YAxisList.Count);

                    // *** Y2 Axes: Find out the Y2 axis with the highest space required ***
                    float spacePane2 = 0; 
                    foreach (Y2Axis axis in pane.Y2AxisList) {
                        float sB;
                        using (Graphics g = zgc.CreateGraphics())
                            axis.CalcSpace(g, pane, pane.CalcScaleFactor(), out sB);
                        spacePane2 += sB + axis.AxisGap;
                    }

                    maxSpacePane2 = Math.Max(maxSpacePane2, spacePane2);
                    paneCount2 = Math.Max(paneCount2, pane.Y2AxisList.Count);
                }

                // *** Y Axes: Push the Y axis to the maximum space required ***
                foreach (GraphPane pane in zgc.MasterPane.PaneList) {
                    // Gives every axis a minimum space so that the plot areas of all panes line up
                    // vertically. For example, if the widest Y side needs 60 space units, an axis
                    // in a pane with two Y axes gets MinSpace 60, and one in a pane with a single
                    // Y axis gets 120.
                    foreach (YAxis axis in pane.YAxisList)
                        axis.MinSpace = 2.0f * maxSpacePane1 / pane.YAxisList.Count;
                    foreach (Y2Axis axis in pane.Y2AxisList)
                        axis.MinSpace = 2.0f * maxSpacePane2 / pane.Y2AxisList.Count;
                }

                // Force a redraw
                using (Graphics g = zgc.CreateGraphics())
                    zgc.MasterPane.ReSize(g, new RectangleF(0, 0, zgc.Width, zgc.Height));

                // Update layout of existing panes
                mp.AxisChange();
                using (Graphics g = zgc.CreateGraphics()) {
                    mp.SetLayout(g, PaneLayout.SingleColumn);
                    zgc.AxisChange();
                    zgc.IsAutoScrollRange = true;
                    zgc.IsShowHScrollBar = true;
                    zgc.IsShowVScrollBar = true;
                    zgc.IsSynchronizeXAxes = true;
                }
            }
            // Both layouts end with a scale recalculation and a repaint request.
            zgc.AxisChange();
            zgc.Invalidate();
        }

        /// <summary>
        /// Moves the marker on the main chart and then on each open detached window. Disposed
        /// windows are pruned afterwards, as in ZgSetTrack.
        /// </summary>
        private void ZgShowPoints(TrackPoint tp) {

            // Show mark on main Zedgraph
            ZgShowPoints(zg1, tp);

            // Handle other opened zedgraph windows
            List<Form> remove = new List<Form>();

            foreach (Form zgDia in zgForms) {
                if (zgDia.IsDisposed) {
                    remove.Add(zgDia);
                } else if ( zgDia.Controls[0] != null) {
                    ZgShowPoints(zgDia.Controls[0] as ZedGraphControl, tp);
                }
            }
            foreach (Form zgDia in remove) {
                zgForms.Remove(zgDia);
            }
        }

        private void ZgShowPoints(ZedGraphControl zgc, TrackPoint tp) {

            // Only the curves of zgc.GraphPane are scanned, and only those whose Tag is a
            // ZgAdapter, which are the markers. Each marker is moved to the adapter's point at
            // tp.idx. A null tp hides every marker.
            foreach (LineItem item in zgc.GraphPane.CurveList) {
                if (item.Tag != null && item.Tag is ZgAdapter) {
                    if (tp != null) {
                        ZgAdapter tr = item.Tag as ZgAdapter;
                        item.Points[0].X = tr[tp.idx].X;
                        item.Points[0].Y = tr[tp.idx].Y;
                        item.IsVisible = true;
                    } else {
                        item.IsVisible = false;
                    }
                }
            }
            // Refresh repaints the chart at once instead of only invalidating it.
            zgc.Refresh();
        }

        #region TrDisplay events

        /// <summary>
        /// Copies the TrDisplay selection into the grid, using tp.idx as the row index. The grid is
        /// then positioned at the first selected point. actionFromTrDisplay is true only while this
        /// handler changes the grid.
        /// </summary>
        private void trDisplay_Change(object source, TrDisplay.TrDisplayEventArgs args) {
            actionFromTrDisplay = true;
            dgvTrack.ClearSelection();
            foreach (TrackPoint tp in args.SelectedPoints) {
                dgvTrack.Rows[tp.idx].Selected = true;
            }
            if (args.SelectedPoints.Count > 0)
                SetPositionToTP(args.SelectedPoints[0].idx);
            actionFromTrDisplay = false;
        }

        #endregion



        #region Google Maps

        /// <summary>
        /// Called from the map page when a point is dragged. The message must be exactly three
        /// '\n'-separated parts: a point index, a latitude and a longitude, parsed with invariant
        /// culture so '.' is the decimal point. For example, "12\n48.1\n11.5" moves point 12 to
        /// 48.1, 11.5. An index outside the track, or any part that fails to parse, makes the call
        /// return with nothing changed.
        /// </summary>
        public void UpdatePointFromGoogle(String msg) {

            String[] tok = msg.Split('\n');
            if (tok.Length != 3)
                return;
            int ID;
            if (!int.TryParse(tok[0], out ID))
                return;
            if (ID < 0 || ID >= curTrack.Count)
                return;
            double lat;
            if (!double.TryParse(tok[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lat))
                return;
            double lon;
            if (!double.TryParse(tok[2], NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
                return;
            Position trackPositionSelect = new Position(lat, lon);

            // Move the point
            string lats;
            string lons;
            GetPosString(trackPositionSelect, out lats, out lons);
            // The point is flagged as modified, and fileSaveNeeded is set so the track counts as
            // unsaved.
            curTrack[ID].pos = trackPositionSelect;
            curTrack[ID].modified = true;
            fileSaveNeeded = true;
            UpdateFields();

            // Update display
            actionFromGoogle = true;
            dgvTrack.ClearSelection();
            SetSelectedTP(ID);
            // Only the latitude, longitude and waypoint cells of the moved row are invalidated, so
            // the virtual grid asks for those values again.
            foreach (DataGridViewColumn col in dgvTrack.Columns)
                if ((TrackColType)col.Tag == TrackColType.Latitude || (TrackColType)col.Tag == TrackColType.Longitude || (TrackColType)col.Tag == TrackColType.Waypoint )
                    dgvTrack.InvalidateCell(col.Index, ID);
            ZgSetTrack(curTrack);
            trDisplay.SetTrack(curTrack);
            actionFromGoogle = false;
        }

        /// <summary>
        /// Called from the map page when a point is clicked. The message must be a single line
        /// holding a valid point index; anything else is ignored. The matching grid row is then
        /// selected while actionFromGoogle is true.
        /// </summary>
        public void GoogleMapPointSelected(String msg) {
            String[] tok = msg.Split('\n');
            if (tok.Length != 1)
                return;
            int ID;
            if (!int.TryParse(tok[0], out ID))
                return;
            if (ID < 0 || ID >= curTrack.Count)
                return;

            // Update display
            actionFromGoogle = true;
            dgvTrack.ClearSelection();
            SetSelectedTP(ID);
            actionFromGoogle = false;
        }


        /// <summary>
        /// Regenerates the map page and points the browser at it.
        /// </summary>
        private void UpdateGoogle() {
            if (googleMaps == null)
                return;

            // Files go to the DirTEMP option's folder, which defaults to the user's Personal
            // folder.
            string outdir = OptionManager.GetVal("Main", "DirTEMP", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            string content;
            string file = CreateGoogleMapFiles(outdir, out content);

            string url = String.Format("file://{0}", file);
            // If navigation throws, the UseGoogleMaps option is turned off and the menu check mark
            // is set from the stored value, which is now false.
            try {
                googleMaps.Navigate(url);
            } catch {
                OptionManager.SetVal("Main", "UseGoogleMaps", false);
                mbShowGoogleMaps.Checked = OptionManager.GetVal("Main", "UseGoogleMaps", true);
            }
        }

        /// <summary>
        /// Reads the HTML template from the assembly's embedded resources, then replaces its
        /// placeholders: the API key from Program.googleAPIKEY, the page title, and "false" for the
        /// draggable default. The finished text is also returned through htmlStr, and the method
        /// returns the HTML file path.
        /// </summary>
        private string CreateGoogleMapFiles(string outdir, out string htmlStr) {
            string htmlfile = outdir + System.IO.Path.DirectorySeparatorChar + "TrackOnGoogleMaps.html";
            string xmlfile = outdir + System.IO.Path.DirectorySeparatorChar + "TrackOnGoogleMaps.xml";
            StringBuilder points = new StringBuilder();

            // With useTrackXML false, the XML file name in the page is empty, and any XML file
            // left from before is deleted; a failed delete is ignored. The track is then inlined
            // into the page itself.
            bool useTrackXML = false;
            using (Stream mapfile = Assembly.GetExecutingAssembly().GetManifestResourceStream("FENVERIA.Resources.GoogleMapsTrack.html")) {
                using (StreamReader sr = new StreamReader(mapfile)) {
                    htmlStr = sr.ReadToEnd();
                }
            }

            htmlStr = htmlStr.Replace("@GOOGLE_API_KEY@", Program.googleAPIKEY);
            htmlStr = htmlStr.Replace("@TrackXmlFilename@", useTrackXML ? Path.GetFileName(xmlfile) : "");
            htmlStr = htmlStr.Replace("@PageTitle@", "Track on Google Maps");
            htmlStr = htmlStr.Replace("@DraggableDefault@", "false");

            if (useTrackXML) {
                using (StreamWriter xmlresult = new StreamWriter(xmlfile, false)) {
                    xmlresult.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                    xmlresult.WriteLine("<params>");
                    if (curTrack != null) {
                        foreach (TrackPoint tp in curTrack)
                            xmlresult.WriteLine(@"    <pnt lat=""{0}"" lng=""{1}""/>", tp.pos.LatString(7), tp.pos.LngString(7));
                    }
                    xmlresult.WriteLine("</params>");
                }
            } else {
                if (File.Exists(xmlfile)) {
                    try {
                        File.Delete(xmlfile);
                    } catch {}
                }

                points.Length = 0;
                if (curTrack != null) {
                    foreach (TrackPoint tp in curTrack)
                        points.AppendFormat("{0}new GLatLng({1},{2})", (points.Length == 0 ? "" : ",\n"), tp.pos.LatString(7), tp.pos.LngString(7));
                }
                htmlStr = htmlStr.Replace("/*@TrackData@*/", points.ToString());

                using (StreamWriter htmlStream = new StreamWriter(htmlfile, false)) {
                    htmlStream.Write(htmlStr);
                }
            }

            return htmlfile;
        }

        /// <summary>
        /// Writes an OSM map page and a copy of the GPX.js loader script into outdir, and returns
        /// the page path.
        /// </summary>
        private string WriteOSM(string outdir) {

            Stream trackhtml = Assembly.GetExecutingAssembly().GetManifestResourceStream("FENVERIA.Resources.OsmTrack.html");
            Stream loaderjs = Assembly.GetExecutingAssembly().GetManifestResourceStream("FENVERIA.Resources.GPX.js");
            string htmloutfile = outdir + System.IO.Path.DirectorySeparatorChar + "TrackOnOSM.html";
            string gpxoutfile = outdir + System.IO.Path.DirectorySeparatorChar + "TrackOnOSM.xml";
            string jsoutfile = outdir + System.IO.Path.DirectorySeparatorChar + "GPX.js";


            // HTML template
            string htmltxt;
            using (StreamReader trackhtmlstream = new StreamReader(trackhtml)) {
                htmltxt = trackhtmlstream.ReadToEnd();
            }
            trackhtml.Close(); trackhtml.Dispose();
            // The page is pointed at TrackOnOSM.xml by file name only, and that XML file is not
            // written by this method.
            htmltxt = htmltxt.Replace("@TrackXmlFilename@", Path.GetFileName(gpxoutfile));
            htmltxt = htmltxt.Replace("@PageTitle@", "Track on OpenStreetMaps");
            htmltxt = htmltxt.Replace("@DraggableDefault@", "true");
            // The map is centred on the midpoint of the track's bounding box, written with seven
            // decimals in invariant culture. For example, LatMin 48.0 and LatMax 48.2 give
            // "48.1000000". Fixed fallback values are used when there is no track.
            htmltxt = htmltxt.Replace("@CenterLat@", string.Format(CultureInfo.InvariantCulture, "{0:f7}", curTrack == null ? 9.0 : curTrack.LatMin + (curTrack.LatMax - curTrack.LatMin) / 2.0));
            htmltxt = htmltxt.Replace("@CenterLng@", string.Format(CultureInfo.InvariantCulture, "{0:f7}", curTrack == null ? 48.0 : curTrack.LngMin + (curTrack.LngMax - curTrack.LngMin) / 2.0));
            using (StreamWriter htmlResult = new StreamWriter(htmloutfile)) {
                htmlResult.Write(htmltxt);
            }

            // Javascript 
            string jstxt;
            // The loader script is copied unchanged from the embedded resource into GPX.js next to
            // the page.
            using (StreamReader jsfile = new StreamReader(loaderjs)) {
                jstxt = jsfile.ReadToEnd();
            }
            loaderjs.Close(); loaderjs.Dispose();
            using (StreamWriter jsResult = new StreamWriter(jsoutfile)) {
                jsResult.Write(jstxt);
            }
            return htmloutfile;
        }

        #endregion
    }
}
