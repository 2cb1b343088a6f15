/*
 * Shows a GPS track in a Windows Forms control: a margin-inset plot area with longitude and
 * latitude tick labels, metre distances from the first labelled tick, the track drawn as joined
 * dots, and rings for the hovered and selected points. Each paint rebuilds a map from rounded
 * pixel positions to track points, and mouse hover and click search that map, so hit testing
 * always uses the pixel layout of the last paint. Mouse and keyboard input drive selection,
 * panning, zooming and a Shift+drag rectangle zoom through the Dragging helper, with Shift and
 * Ctrl state kept in fields set by key down and key up. Selection changes raise Change with a copy
 * of the selected list, and Delete raises TrackChanged with the selection before clearing it.
 * SetTrack supplies the data; without a track the axes are drawn unlabelled and hover and click
 * find no points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA {
    /// <summary>
    /// GPS Track Display.
    /// This control displays a GPS track and allows the selection of points.
    /// </summary>
    public class TrDisplay : Control, IDisposable {

        // -----------------------------------------------------

        #region Member attributes

        private CoordSystem coord;
        /// <summary>
        /// Maps each rounded pixel position of the last paint to the track points drawn there;
        /// DrawTrack rebuilds it and DictFind reads it for hover and click hit tests.
        /// </summary>
        private Dictionary<Point,List<TrackPoint>> dict;
        private Track track;
        /// <summary>
        /// Selected points in the order they were added; SelPointAdd does not test for duplicates,
        /// only AddSelectedPoints and Ctrl+click check Contains first.
        /// </summary>
        private List<TrackPoint> selPoints;
        /// <summary>
        /// Point under the hovering mouse, ringed and shown in the tooltip on every paint; null
        /// while nothing is hovered.
        /// </summary>
        private TrackPoint curPoint;
        private ToolTip trackTip;
        /// <summary>
        /// Rubber-band state for the rectangle zoom that a left drag starts while Shift is held;
        /// Escape aborts it and mouse up ends it.
        /// </summary>
        private Dragging dragging;
        /// <summary>
        /// Set in OnKeyDown and cleared in OnKeyUp, so they reflect only key events this control
        /// received while focused.
        /// </summary>
        private bool modShift;
        private bool modCtrl;

        private Brush brushBackground;
        private Brush brushNormalPoint;
        private Brush brushWayPoint;
        private Pen penPoint;
        private Pen penCurPoint;
        private Pen penSelPoint;
        private Pen penWayPoint;
        private Pen penLine;
        private Pen penAxis;
        private Brush axisFontColor;
        private Brush meterFontColor;
        /// <summary>
        /// The dashed pen and the label font are created here and released in IDisposable.Dispose;
        /// the other pens and brushes are shared stock objects and are not disposed.
        /// </summary>
        private Pen penDashes;
        private Font fontLabel;

        /// <summary>
        /// Last mouse-down arguments, read by OnDoubleClick for its button and location; null until
        /// the first press.
        /// </summary>
        private MouseEventArgs mouseDownEventArg;
        private IContainer components;

        private CoordFormat posFormat = CoordFormat.Deg;

        /// <summary>
        /// Margins between the client rectangle and the plot area: the wide left margin holds
        /// latitude labels and the bottom one holds two text rows under the X axis. With a 300x150
        /// client rectangle the plot area is at (100,5) with size 195x115.
        /// </summary>
        private int topMargin = 5;
        private int rightMargin = 5;
        private int bottomMargin = 30;
        private int leftMargin = 100;

        /// <summary>
        /// A tick is drawn every stepInterval pixels; every longInterval-th tick (every 75 pixels
        /// here) is long, gets a dashed grid line and carries the labels.
        /// </summary>
        private int smallLine = 2;
        private int longLine = 5;
        private int longInterval = 5;
        private int stepInterval = 15;

        /// <summary>
        /// Zoom factors handed to the coordinate system when a new track is fitted in SetTrack.
        /// </summary>
        private float initZoomX = 90.0f;
        private float initZoomY = 90.0f;

        /// <summary>
        /// Previous mouse position while panning with the left button; (-1,-1) means no earlier
        /// sample, and each mouse down resets it so a new drag does not jump.
        /// </summary>
        private Point lastPt = new Point(-1, -1);

        #endregion Member attributes

        // -----------------------------------------------------

        /// <summary>
        /// Constructor.
        /// </summary>
        public TrDisplay () {
            // Sets the initial 200x200 size inside a suspended layout.
            InitializeComponent();

            // Activate double buffering
            SetStyle(ControlStyles.UserPaint, true);
            // With user paint, all painting in WM_PAINT and the optimized double buffer,
            // everything is drawn in OnPaint into a back buffer, so the frequent invalidations on
            // mouse move do not flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Initialize member attributes
            this.track = null;
            this.dict = new Dictionary<Point,List<TrackPoint>>();
            this.coord = new CoordSystem();
            this.selPoints = new List<TrackPoint>();
            this.curPoint = null;

            this.dragging = new Dragging(this);
            this.modShift = false;
            this.modCtrl = false;

            this.brushBackground = Brushes.White;
            this.brushNormalPoint = Brushes.Red;
            this.brushWayPoint = Brushes.Aquamarine;
            this.penPoint = Pens.Red;
            this.penSelPoint = Pens.Magenta;
            this.penCurPoint = Pens.Green;
            this.penWayPoint = Pens.Aquamarine;
            this.penLine = Pens.Blue;
            this.penAxis = Pens.Black;
            this.axisFontColor = Brushes.Black;
            this.meterFontColor = Brushes.Blue;

            this.penDashes = new Pen(Color.Gray);
            this.penDashes.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            this.fontLabel = new System.Drawing.Font("Arial",
                                                     7.0f,
                                                     FontStyle.Regular);

            // Initial factors for zooming
            this.initZoomX = 90.0f;
            // These repeat the field initialisers, so the fit in SetTrack uses 90 on both axes.
            this.initZoomY = 90.0f;

            // Set a new default coordinate system
            this.coord.SetOriginUL(TrackArea(this.ClientRectangle),
                                   this.coord.ValueRect,
                                   true);

            // Create a new ToolTip instance
            this.trackTip = new ToolTip();
        }

        // -----------------------------------------------------

        #region Events

        public event TrDisplayEventHandler Change;
        public event TrDisplayEventHandler TrackChanged;

        #endregion Events

        // -----------------------------------------------------

        #region Event methods

        /// <summary>
        /// Event for the pos. selection changed.
        /// </summary>
        protected virtual void OnChange(TrDisplayEventArgs args) {
            // Raised with the current selection after a click, a wheel or arrow step, or a right
            // click.
            if(Change != null)
                Change(this, args);
        }

        /// <summary>
        /// Event for the track itself changed.
        /// </summary>
        protected virtual void OnTrackChanged(TrDisplayEventArgs args) {
            // Raised by the Delete key with the selected points; the control itself does not
            // change the track.
            if(TrackChanged != null)
                TrackChanged(this, args);
        }

        #endregion Event methods

        // -----------------------------------------------------

        #region Helper methods

        /// <summary>
        /// Clear the association dictionary.
        /// </summary>
        private void DictClear() {
            this.dict.Clear();
        }

        /// <summary>
        /// Associate a track point with the given pixel point.
        /// </summary>
        private void DictAdd(Point pt, TrackPoint tp) {
            // Keys are compared by X and Y; on a match the point is appended to that key's list
            // unless a point with an equal pos is already there, so points with the same position
            // at one pixel are kept once. A pixel with no key yet gets a new one-element list.
            foreach(Point p in dict.Keys) {
                if(p.X == pt.X && p.Y == pt.Y) {
                    foreach(TrackPoint t in dict[p]) {
                        if(t.pos.Equals(tp.pos)) {
                            return;
                        }
                    }
                    dict[p].Add(tp);
                    return;
                }
            }
            dict[pt] = new List<TrackPoint>(1);
            dict[pt].Add(tp);
        }

        /// <summary>
        /// Associate a track point with the given (rounded) pixel point.
        /// </summary>
        private void DictAdd(PointF pf, TrackPoint tp) {
            // Rounds to the nearest pixel, e.g. (10.4, 7.6) becomes key (10, 8).
            Point pt = new Point((int)Math.Round(pf.X), (int)Math.Round(pf.Y));
            this.DictAdd(pt, tp);
        }

        /// <summary>
        /// Find the track points near the given pixel point.
        /// </summary>
        private List<TrackPoint> DictFind(Point pt, int tolerance) {
            // Returns the list of the first key in enumeration order that lies within tolerance on
            // both axes, a square of side 2*tolerance+1, not the nearest key. With tolerance 2
            // around (50,50), key (52,49) matches and (53,50) does not. Returns null when nothing
            // is that close.
            foreach(Point p in dict.Keys) {
                if((Math.Abs(p.X - pt.X) <= tolerance) && (Math.Abs(p.Y - pt.Y) <= tolerance)) {
                    return dict[p];
                }
            }
            return null;
        }

        #endregion Helper methods

        // -----------------------------------------------------

        #region Track operations

        /// <summary>
        /// Set a new track.
        /// </summary>
        public void SetTrack(Track newTrack) {
            // Clears the selection, hides the tooltip and drops the pixel map, whose entries
            // belong to the previous track. For a non-null track the bounding box, longitude as X
            // and latitude as Y, is fitted into the plot area and then centred; a null track only
            // clears and repaints.
            this.track = newTrack;

            this.SelPointClear();
            this.trackTip.Active = false;

            this.DictClear();

            if(this.track != null) {
                this.coord.SetOriginUL(TrackArea(this.ClientRectangle),
                                       new RectangleF((float)this.track.LngMin,
                                                      (float)this.track.LatMin,
                                                      (float)(this.track.LngMax - this.track.LngMin),
                                                      (float)(this.track.LatMax - this.track.LatMin)),
                                       true,
                                       initZoomX,
                                       initZoomY);

                // Centre of the bounding box, e.g. LngMin 8.0 and LngMax 8.4 give X 8.2.
                this.coord.ShiftToMidPointValue(new PointF((float)(this.track.LngMin + (this.track.LngMax - this.track.LngMin) / 2.0), (float)(this.track.LatMin + (this.track.LatMax - this.track.LatMin) / 2.0)));
            }

            this.Invalidate();
        }

        /// <summary>
        /// Set the position format for display.
        /// </summary>
        public void SetPosFormat(CoordFormat posFormat) {
            // Any format other than DegMinSec or DegMin falls back to Deg before it is stored and
            // the axes repaint.
            if(posFormat != CoordFormat.DegMinSec && posFormat != CoordFormat.DegMin) {
                posFormat = CoordFormat.Deg;
            }
            this.posFormat = posFormat;
            this.Invalidate();
        }

        /// <summary>
        /// Set a single track point as selected.
        /// The given pos is the absolute pos in the track Point list.
        /// </summary>
        public void SetSelectedPoint(int tpIdx) {
            // Appends track[tpIdx] to the selection without clearing it, repainting or raising
            // Change; the track must be set and the index in range.
            this.SelPointAdd(this.track[tpIdx]);
        }

        /// <summary>
        /// Set a lot of single track points as selected.
        /// </summary>
        public void SetSelectedPoints(List<TrackPoint> tpl) {
            // Replaces the whole selection; a null list just clears it. No Change event is raised.
            this.SelPointClear();
            if(tpl != null) {
                foreach(TrackPoint tp in tpl) {
                    this.SelPointAdd(tp);
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Add a list of TrackPoints to the current selection.
        /// </summary>
        public void AddSelectedPoints(List<TrackPoint> tpl) {
            // A null or empty list returns without repainting; points already selected are
            // skipped, so this never adds duplicates.
            if(tpl == null || tpl.Count <= 0)
                return;

            foreach(TrackPoint tp in tpl) {
                if(!selPoints.Contains(tp)) {
                    this.SelPointAdd(tp);
                }
            }

            this.Invalidate();
        }

        #endregion Track operations

        // -----------------------------------------------------

        #region Display Operations

        /// <summary>
        /// Compute the track area depending on the given view area
        /// </summary>
        private Rectangle TrackArea(Rectangle view) {
            // Insets the view by the four margins; with view (0,0,300,150) the result is
            // (100,5,195,115).
            Point org = new Point(view.X + leftMargin, view.Y + topMargin);
            Size size = new Size(view.Width - leftMargin - rightMargin, view.Height - topMargin - bottomMargin);
            return new Rectangle(org, size);
        }

        /// <summary>
        /// Convert the track area to a rectangle.
        /// </summary>
        private RectangleF TrackAreaF(Rectangle view) {
            Rectangle a = this.TrackArea(view);
            return new RectangleF(a.X, a.Y, a.Width, a.Height);
        }

        //------------------------------------------------------

        /// <summary>
        /// Return the preferred size.
        /// </summary>
        public override Size GetPreferredSize(Size szProposed) {
            // Always 300x150, whatever size is proposed.
            return new Size(300, 150);
        }

        //------------------------------------------------------

        /// <summary>
        /// Handle the resize event.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);

            if(this != null) {
                if(this.coord != null) {
                    // Re-maps the current value rectangle onto the resized plot area; the flag
                    // passed is false here while SetTrack and the constructor pass true.
                    coord.SetOriginUL(TrackArea(this.ClientRectangle), coord.ValueRect, false);
                }
                this.Invalidate();
            }
        }
        #endregion Display Operations

        //------------------------------------------------------

        #region Draw Methods

        // Draw the X-Axis
        private void DrawXAxis(Graphics grfx, RectangleF rect) {
            // Walks from the left edge to the right edge in stepInterval steps. lastPos is set
            // only at the first labelled tick, so each metre label is the distance from the
            // leftmost tick, not from the previous one: with ticks at x = 100, 175 and 250 the
            // labels read 0, d(100,175) and d(100,250).
            Position lastPos = new Position();
            bool first = true;

            int num = 0;
            for(float x = rect.X; x <= rect.X + rect.Width; x += stepInterval, num++) {
                // Draw dashed line for the long axis-lines
                if(x != rect.X && x != rect.X + rect.Width && num % longInterval == 0) {
                    grfx.DrawLine(penDashes, x, rect.Y, x, rect.Y + rect.Height);
                }

                // Draw the axis-lines
                grfx.DrawLine(penAxis, x, rect.Y + rect.Height, x, rect.Y + rect.Height + ((num % longInterval == 0) ? longLine : smallLine));

                // Draw position labels.
                if(track != null && (num % longInterval == 0)) {
                    // Convert pixel point into a position point (X=Lng,Y=Lat)
                    PointF pfPos = coord.PointPixelToValue(new PointF(x, rect.Y + rect.Height));
                    // The pixel converts to X = longitude and Y = latitude, so the Position is
                    // built from Y then X.
                    Position pos = new Position(pfPos.Y, pfPos.X);
                    Coord lng = pos.Lng();
                    String xStr = lng.ToString(posFormat);
                    Size strSz = TextRenderer.MeasureText(grfx, xStr, fontLabel, new Size(int.MaxValue,int.MaxValue), TextFormatFlags.NoPadding);

                    // Centres the longitude label under its tick, just below the long tick mark.
                    grfx.DrawString(xStr, fontLabel, axisFontColor, x - strSz.Width / 2, rect.Y + rect.Height + longLine);

                    // Now compute the distance between the last and this one
                    double dist;
                    if(first) {
                        lastPos = pos;
                        first = false;
                        dist = 0;
                    }
                    else {
                        dist = lastPos.Distance(pos);
                    }

                    // Formats with one decimal, e.g. 1234.56 becomes "1234.6 m", and draws it one
                    // text row below the coordinate label.
                    xStr = dist.ToString("f1") + " m";
                    int strHeight = strSz.Height;
                    strSz = TextRenderer.MeasureText(grfx, xStr, fontLabel, new Size(int.MaxValue,int.MaxValue), TextFormatFlags.NoPadding);
                    grfx.DrawString(xStr, fontLabel, meterFontColor, x - strSz.Width / 2, rect.Y + rect.Height + longLine + strHeight);
                }
            }
        }

        // Draw the Y-Axis
        private void DrawYAxis(Graphics grfx, RectangleF rect) {
            // Same scheme as the X axis, walking upward from the bottom edge; distances are
            // measured from the bottom labelled tick.
            Position lastPos = new Position();
            bool first = true;

            int num = 0;
            for(float y = rect.Y + rect.Height; y >= rect.Y; y -= stepInterval, num++) {
                if(y != rect.Y && y != rect.Y + rect.Height && num % longInterval == 0) {
                    grfx.DrawLine(penDashes, rect.X, y, rect.X + rect.Width, y);
                }
                grfx.DrawLine(penAxis, rect.X - ((num % longInterval == 0) ? longLine : smallLine), y, rect.X, y);

                if(track != null && (num % longInterval == 0)) {
                    PointF pfPos = coord.PointPixelToValue(new PointF(rect.X, y));
                    Position pos = new Position(pfPos.Y, pfPos.X);
                    Coord lat = pos.Lat();
                    string yStr = lat.ToString(posFormat);
                    Size strSz = TextRenderer.MeasureText(grfx, yStr, fontLabel, new Size(int.MaxValue,int.MaxValue), TextFormatFlags.NoPadding);
                    grfx.DrawString(yStr, fontLabel, axisFontColor, rect.X - longLine - strSz.Width, y - strSz.Height / 2);

                    // Now compute the distance between the last and this one
                    double dist;
                    if(first) {
                        lastPos = pos;
                        first = false;
                        dist = 0;
                    }
                    else {
                        dist = lastPos.Distance(pos);
                    }

                    yStr = dist.ToString("f1") + " m";
                    int strWidth = strSz.Width;
                    int strHeight = strSz.Height;
                    strSz = TextRenderer.MeasureText(grfx, yStr, fontLabel, new Size(int.MaxValue,int.MaxValue), TextFormatFlags.NoPadding);
                    // The metre label is right-aligned where the coordinate label starts; when the
                    // distance is 0, at the bottom tick, it sits one text height above the tick
                    // label, and otherwise one text height below it.
                    grfx.DrawString(yStr, fontLabel, meterFontColor, rect.X - longLine - strWidth, y - strSz.Height / 2 - ((dist == 0) ? strHeight : -strHeight));
                }
            }
        }

        // Draw the track in the given track area.
        private void DrawTrack(Graphics grfx, RectangleF rect) {
            // Clips to the plot area so lines and dots outside it do not paint over the axes. The
            // clip stays set for the rest of OnPaint, so the hover and selection rings drawn
            // afterwards are clipped too.
            grfx.Clip = new Region(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height));

            if(track != null) {
                float size = 4.0f;
                int num = 0;
                PointF last = new PointF();

                // The pixel map is rebuilt from scratch on every paint, and every point is added,
                // including those outside the clip; PointsAtPosition filters those out.
                DictClear();
                foreach(TrackPoint tp in track) {
                    PointF pt = coord.PositionToPointValue(tp.pos);
                    DictAdd(pt, tp);

                    // A point whose float pixel position equals the previous one is neither joined
                    // nor dotted again, but it is still mapped and becomes the new previous point.
                    // The first point is always dotted, with no line.
                    if(num == 0 || (num > 0 && !last.Equals(pt))) {
                        // An exception while drawing one segment or dot is caught, so the rest of
                        // the track is still drawn.
                        try {
                            if(num > 0) {
                                grfx.DrawLines(penLine, new PointF[] { last, pt });
                            }

                            // Point as a small filled ellipse
                            RectangleF r = new RectangleF(pt.X - size / 2.0f, pt.Y - size / 2.0f, size, size);
                            // 4-pixel dot centred on the point, in the waypoint colour when
                            // isWaypoint is set.
                            grfx.FillEllipse(tp.isWaypoint ? brushWayPoint : brushNormalPoint, r);
                        }
                        catch(Exception) {
                        }
                    }
                    last.X = pt.X;
                    last.Y = pt.Y;
                    num++;
                }

            }

        }

        // Main drawing method
        protected override void OnPaint(PaintEventArgs pe) {
            base.OnPaint(pe);
            Graphics g = pe.Graphics;
            Rectangle rect = this.ClientRectangle;

            // Drawing order is background, border, frame, axes, track, then rings, so the rings
            // sit on top of the track.
            g.FillRectangle(brushBackground, rect);
            ControlPaint.DrawBorder3D(g, rect, Border3DStyle.Sunken);

            RectangleF trackArea = TrackArea(rect);
            g.DrawRectangles(penAxis, new RectangleF[] { trackArea });

            DrawXAxis(g, trackArea);
            DrawYAxis(g, trackArea);
            DrawTrack(g, trackArea);

            // The hover ring is the 15-pixel selection square grown by 3 on each side to 21
            // pixels, so it stays visible around a selection ring on the same point. The tooltip
            // is re-shown on each paint while a point is hovered.
            if(curPoint != null) {
                RectangleF rectTP = SelPointRect(curPoint);
                rectTP.Inflate(3, 3);
                if(trackArea.IntersectsWith(rectTP)) {
                    using(Pen p = new Pen(penCurPoint.Color, 2.0f)) {
                        g.DrawEllipse(p, rectTP);
                    }
                }

                this.ToolTipShow(curPoint);
            }

            // Draw the selected PTs
            foreach(TrackPoint selPT in selPoints) {
                // Selection rings are drawn only for points whose square touches the plot area;
                // drawing errors for one ring are caught so the others still draw.
                RectangleF rectTP = SelPointRect(selPT);
                try {
                    if(trackArea.IntersectsWith(rectTP)) {
                        using(Pen p = new Pen(penSelPoint.Color, 2.0f)) {
                            g.DrawEllipse(p, rectTP);
                        }
                    }
                }
                catch(Exception) {
                }
            }
        }

        #endregion Draw Methods

        //------------------------------------------------------

        #region ToolTip Methods

        /// <summary>
        /// Hide ToolTip
        /// </summary>
        private void ToolTipHide() {
            // Deactivating the tooltip hides it without clearing its text.
            this.trackTip.Active = false;
        }

        /// <summary>
        /// Show ToolTip at position given in TrackPoint
        /// </summary>
        private void ToolTipShow(TrackPoint tp) {
            // Places the tooltip 10 pixels right of and below the point; if the point's pixel lies
            // outside the coordinate system's view rectangle it returns without changing the
            // tooltip.
            PointF pf = coord.PositionToPointValue(tp.pos);
            Point pos = new Point((int)pf.X + 10, (int)pf.Y + 10);

            if(!coord.ViewRect.Contains(pf))
                return;

            // Relative distance is shown in metres with 2 decimals; the absolute distance is
            // divided by 1000 and shown in kilometres with 3 decimals, e.g. 12345 m reads 12.345
            // km.
            string st = String.Format("Point {0} @({1},{2})\n" +
                                      "Date: {3}\n" +
                                      "Latitude: {4}\n" +
                                      "Longitude: {5}\n" +
                                      "Altitude: {6} m\n" +
                                      "Rel. Time: {7} sec\n" +
                                      "Abs. Time: {8} sec\n" +
                                      "Rel. Dist: {9:f2} m\n" +
                                      "Abs. Dist: {10:f3} km\n" +
                                      "Rel. Speed: {11:f2} km/h\n" +
                                      "Abs. Speed: {12:f2} km/h",
                                      tp.idx, pos.X, pos.Y,
                                      track.TimeUtcToLocalStr(tp.dateTime, false),
                                      tp.pos.LatString(this.posFormat),
                                      tp.pos.LngString(this.posFormat),
                                      tp.altitude,
                                      tp.relTimeSpan,tp.trackTimeSpan,
                                      tp.relDistance,tp.absDistance/1000.0,
                                      tp.relSpeed,tp.absSpeed);
            trackTip.Active = true;
            trackTip.Show(st, this, pos);
        }
        #endregion ToolTip Methods

        //------------------------------------------------------

        #region Mouse operations

        /// <summary>
        /// Double Click with the left mouse button center the track to this point.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e) {
            // Centres the view on the pixel of the preceding mouse down. A middle-button double
            // click is ignored; the middle press has already reset the view. mouseDownEventArg is
            // set by the mouse down that precedes the double click.
            base.OnDoubleClick(e);

            if(track == null)
                return;
            if(mouseDownEventArg.Button == MouseButtons.Middle)
                return;

            coord.ShiftToMidPointPixel(new PointF(mouseDownEventArg.Location.X, mouseDownEventArg.Location.Y));
            this.Invalidate();
        }

        /// <summary>
        /// Clear the list of selected points.
        /// </summary>
        private void SelPointClear() {
            this.selPoints.Clear();
        }

        /// <summary>
        /// Add a new point to the list of selected points.
        /// </summary>
        private void SelPointAdd(TrackPoint tp) {
            this.selPoints.Add(tp);
        }

        /// <summary>
        /// Get a list of the selected points.
        /// </summary>
        private List<TrackPoint> SelPointGet() {
            // Returns the live list, not a copy; TrDisplayEventArgs copies it before it leaves the
            // control.
            return this.selPoints;
        }

        /// <summary>
        /// Compute the selection rectangle around a track point.
        /// </summary>
        private RectangleF SelPointRect(TrackPoint tp) {
            // 15-pixel square centred on the point's current pixel position.
            float size = 15;
            PointF pf = coord.PositionToPointValue(tp.pos);
            return new RectangleF(pf.X - size / 2.0f, pf.Y - size / 2.0f, size, size);
        }

        /// <summary>
        /// Hit test: rejects pixels outside the view rectangle and values outside the track's
        /// bounding box widened by one pixel's worth of value on each side, then looks up the pixel
        /// map with a 2-pixel tolerance. A miss also hides the tooltip; a hit returns a list with
        /// at least one point.
        /// </summary>
        private List<TrackPoint> PointsAtPosition(Point pt) {
            if(track == null)
                return null;

            // Clicked within the X-Axis
            if(pt.X < coord.ViewRectX || pt.X > coord.ViewRectX + coord.ViewRectWidth)
                return null;
            // Clicked within the Y-Axis
            if(pt.Y < coord.ViewRectY || pt.Y > coord.ViewRectY + coord.ViewRectHeight)
                return null;
            // Convert the clicked position into a Position
            PointF pfPos = coord.PointPixelToValue(new PointF(pt.X, pt.Y));
            // The one-pixel margin keeps points that lie exactly on the bounding-box edge
            // reachable.
            if(pfPos.X < track.LngMin - coord.PixelXToValueX(1) || pfPos.X > track.LngMax + coord.PixelXToValueX(1))
                return null;
            if(pfPos.Y < track.LatMin - coord.PixelYToValueY(1) || pfPos.Y > track.LatMax + coord.PixelYToValueY(1))
                return null;

            List<TrackPoint> tp;
            if((tp = DictFind(pt, 2)) != null && tp.Count > 0) {
                return tp;
            }
            this.ToolTipHide();

            return null;
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseDown(e);

            // Kept for OnDoubleClick; lastPt is reset so panning starts fresh with this press.
            mouseDownEventArg = e;

            this.lastPt.X = -1;
            this.lastPt.Y = -1;

            // Left mouse button -------------------------
            if(e.Button == MouseButtons.Left) {
                List<TrackPoint> tp;

                // Only the first point mapped at the pixel is used. Ctrl toggles it in or out of
                // the selection, otherwise it becomes the only selected point; Change is raised
                // only when a point was hit.
                if((tp = PointsAtPosition(e.Location)) != null) {
                    if(modCtrl == true) {
                        if(selPoints.Contains(tp[0])) {
                            selPoints.Remove(tp[0]);
                        }
                        else {
                            SelPointAdd(tp[0]);
                        }
                    }
                    else {
                        SelPointClear();
                        SelPointAdd(tp[0]);
                    }
                    OnChange(new TrDisplayEventArgs(SelPointGet()));
                }
            }

            // Middle mouse buttom (actually wheel)
            else if(e.Button == MouseButtons.Middle) {
                if(track != null) {
                    // Resets the view through coord.Restore and re-centres on the track's bounding
                    // box, as Home does.
                    coord.Restore();
                    coord.ShiftToMidPointValue(new PointF((float)(track.LngMin + (track.LngMax - track.LngMin) / 2.0), (float)(track.LatMin + (track.LatMax - track.LatMin) / 2.0)));
                    Invalidate();
                }
            }

            // Right mouse button
            else if(e.Button == MouseButtons.Right) {
                // Re-raises Change with the unchanged selection.
                OnChange(new TrDisplayEventArgs(SelPointGet()));
            }
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseMove(e);

            // Left mouse button -------------------------
            if(e.Button == MouseButtons.Left) {
                // With Shift held or a drag under way, the pointer is clamped to the view
                // rectangle plus one pixel before it feeds the rubber band; with ViewRectX 100 and
                // width 195, X is held within 100 to 296.
                if(modShift == true || dragging.State != Dragging.DragState.Idle) {
                    Point pt = new Point();
                    pt.X = Math.Max(e.X, (int)coord.ViewRectX);
                    pt.X = Math.Min(pt.X, (int)(coord.ViewRectX + coord.ViewRectWidth + 1));

                    pt.Y = Math.Max(e.Y, (int)coord.ViewRectY);
                    pt.Y = Math.Min(pt.Y, (int)(coord.ViewRectY + coord.ViewRectHeight + 1));

                    if(dragging.State == Dragging.DragState.Idle) {
                        dragging.Start(pt);
                    }
                    else if(dragging.State == Dragging.DragState.Active) {
                        dragging.Continue(pt);
                    }
                }
                else {
                    // Without Shift the left button pans by the pixel movement since the last
                    // sample; X uses last minus current and Y uses current minus last, so moving
                    // from (200,50) to (210,45) shifts by (-10,-5).
                    int xDiff = 0;
                    int yDiff = 0;
                    this.Cursor = Cursors.NoMove2D;
                    // The first sample after a mouse down has lastPt at (-1,-1), so it only
                    // records the position.
                    if(this.lastPt.X >= 0 && this.lastPt.Y >= 0) {
                        xDiff = this.lastPt.X - e.X;
                        yDiff = e.Y - this.lastPt.Y;
                    }

                    if(xDiff != 0 || yDiff != 0) {
                        coord.ShiftByPixel(new PointF(xDiff, yDiff));
                        this.Invalidate();
                    }

                    this.lastPt.X = e.X;
                    this.lastPt.Y = e.Y;
                }
            }
            else if(e.Button == MouseButtons.None) {
                // Only if we have a trace
                if(track != null) {
                    List<TrackPoint> tp;

                    // A hit sets the hovered point and repaints. Otherwise the hovered point stays
                    // until the pointer is more than 5 pixels from it on either axis, then it is
                    // cleared and the tooltip hidden.
                    if((tp = PointsAtPosition(e.Location)) != null) {
                        curPoint = tp[0];
                        this.Invalidate();
                    }
                    else if(this.curPoint != null) {
                        PointF pf = coord.PositionToPointValue(this.curPoint.pos);
                        int Tolerance = 5;
                        if(Math.Abs(pf.X - (float)e.X) > Tolerance || Math.Abs(pf.Y - (float)e.Y) > Tolerance) {
                            curPoint = null;
                            this.Invalidate();
                            this.ToolTipHide();
                        }
                    }
                }
            }
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseUp(e);

            this.Cursor = Cursors.Default;

            // A drag rectangle under 5 pixels in width or height is dropped without zooming.
            // Otherwise its bottom-left pixel corner becomes the value origin and its pixel size
            // is converted to value units, and that rectangle becomes the new view.
            if(dragging.State != Dragging.DragState.Idle) {
                Rectangle dragRect = dragging.Stop(e.Location);

                // Ignore small selection rectangles
                if(dragRect.Width < 5 || dragRect.Height < 5) {
                    return;
                }

                // Convert the pixel point in a position
                PointF pfMin = coord.PointPixelToValue(new PointF(dragRect.X, dragRect.Y + dragRect.Height));
                SizeF sfSize = coord.SizePixelToValue(new SizeF(dragRect.Width, dragRect.Height));
                coord.SetValueRect(new RectangleF(pfMin, sfSize));

                this.Invalidate();
            }
        }

        /// <summary>
        /// Steps the selection only when exactly one point is selected, using its idx as the index
        /// into the track, and wraps at both ends. With 10 points, idx 0 and incr -1 give -1 + 10 =
        /// 9, and idx 9 with incr 1 gives 10 % 10 = 0.
        /// </summary>
        private void NextTrackPoint(int incr) {
            List<TrackPoint> selPts = SelPointGet();

            if(this.track != null) {
                if(selPts.Count == 1) {
                    TrackPoint tp = selPts[0];
                    int nextIdx = tp.idx + incr;
                    if(nextIdx < 0) {
                        nextIdx += this.track.Count;
                    }
                    nextIdx = nextIdx % this.track.Count;

                    tp = this.track[nextIdx];
                    this.SelPointClear();
                    this.SelPointAdd(tp);
                    this.Invalidate();
                    OnChange(new TrDisplayEventArgs(SelPointGet()));
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e) {
            base.OnMouseWheel(e);

            // With Ctrl, wheel down adds 10 to coord.Zoom and wheel up subtracts 10, keeping the
            // value at the view centre fixed. Without Ctrl the wheel steps the single selected
            // point, back on a negative delta and forward otherwise.
            float percent = 10.0f;
            if(modCtrl == true) {
                if(e.Delta < 0) {
                    PointF midPoint = coord.MidPointValue();
                    coord.Zoom += percent;
                    coord.ShiftToMidPointValue(midPoint);
                    Invalidate();
                }
                else if(e.Delta > 0) {
                    PointF midPoint = coord.MidPointValue();
                    coord.Zoom -= percent;
                    coord.ShiftToMidPointValue(midPoint);
                    Invalidate();
                }
            }
            else {
                NextTrackPoint(e.Delta < 0 ? -1 : 1);
            }
        }

        #endregion Mouse operations

        //------------------------------------------------------

        #region Key operations

        /// <summary>
        /// Some keys are not event sent, so define this
        /// here and override the events
        /// </summary>
        protected override bool IsInputKey(Keys keyData) {
            // Reporting these keys as input keys sends them to OnKeyDown instead of letting the
            // form use them for focus navigation.
            switch(keyData) {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Shift:
                case Keys.ShiftKey:
                case Keys.Control:
                case Keys.ControlKey:
                case Keys.Alt:
                case Keys.Home:
                case Keys.Prior:
                case Keys.Next:
                case Keys.Escape:
                case Keys.Delete:
                    return true;
            }
            return false;
        }

        protected override Boolean ProcessDialogKey(Keys keyData) {
            // Leave use of Shift/Control+Arrow alone
            if((keyData & (Keys.Shift | Keys.Control)) != 0) {
                // Keys combined with Shift or Control are reported unhandled, so they reach the
                // key events instead of the dialog processing.
                return false;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            // Percentages for keyboard panning and zooming.
            float percShift = 10.0f;
            float percZoom = 10.0f;

            switch(e.KeyCode) {
                case Keys.Shift:
                case Keys.ShiftKey:
                    modShift = true;
                    break;

                case Keys.Control:
                case Keys.ControlKey:
                    modCtrl = true;
                    break;

                case Keys.Escape:
                    // Aborts a rubber-band drag in progress.
                    dragging.Abort();
                    break;

                case Keys.Home:
                    if(track != null) {
                        coord.Restore();
                        coord.ShiftToMidPointValue(new PointF((float)(track.LngMin + (track.LngMax - track.LngMin) / 2.0), (float)(track.LatMin + (track.LatMax - track.LatMin) / 2.0)));
                        Invalidate();
                    }
                    break;

                // Page Up adds to coord.Zoom and Page Down subtracts, each re-centring on the
                // previous centre value, matching Ctrl with wheel down and up.
                case Keys.Prior: {
                        PointF midPoint = coord.MidPointValue();
                        coord.Zoom += percZoom;
                        coord.ShiftToMidPointValue(midPoint);
                        Invalidate();
                    }
                    break;

                case Keys.Next: {
                        PointF midPoint = coord.MidPointValue();
                        coord.Zoom -= percZoom;
                        coord.ShiftToMidPointValue(midPoint);
                        Invalidate();
                    }
                    break;

                // With Shift the arrows pan the view by 10 percent; without it Up and Right step
                // to the next point and Down and Left to the previous one.
                case Keys.Up:
                    if(modShift == true) {
                        this.coord.ShiftByPercent(0, -percShift);
                        this.Invalidate();
                    }
                    else {
                        this.NextTrackPoint(1);
                    }
                    break;
                case Keys.Down:
                    if(modShift == true) {
                        this.coord.ShiftByPercent(0, percShift);
                        this.Invalidate();
                    }
                    else {
                        this.NextTrackPoint(-1);
                    }
                    break;
                case Keys.Left:
                    if(modShift == true) {
                        this.coord.ShiftByPercent(percShift, 0);
                        this.Invalidate();
                    }
                    else {
                        this.NextTrackPoint(-1);
                    }
                    break;
                case Keys.Right:
                    if(modShift == true) {
                        this.coord.ShiftByPercent(-percShift, 0);
                        this.Invalidate();
                    }
                    else {
                        this.NextTrackPoint(1);
                    }
                    break;

                case Keys.Delete:
                    // Sends the selected points to TrackChanged subscribers, then clears the
                    // selection; nothing happens with an empty selection.
                    if(this.SelPointGet().Count > 0) {
                        OnTrackChanged(new TrDisplayEventArgs(SelPointGet()));
                        this.SelPointClear();
                        this.Invalidate();
                    }
                    break;

                default:
                    // Any other key goes to the base handler and the KeyDown event.
                    base.OnKeyDown(e);
                    break;
            }
        }

        protected override void OnKeyUp(KeyEventArgs e) {
            // Releasing Shift or Ctrl clears its flag; other keys go to the base handler.
            switch(e.KeyCode) {
                case Keys.Shift:
                case Keys.ShiftKey:
                    modShift = false;
                    break;
                case Keys.Control:
                case Keys.ControlKey:
                    modCtrl = false;
                    break;
                default:
                    base.OnKeyUp(e);
                    break;
            }
        }
        #endregion Key operations

        //------------------------------------------------------

        #region Focus toggling

        protected override void OnEnter(EventArgs e) {
            base.OnEnter(e);
            // Taking focus on enter and click lets the keyboard navigation above work once the
            // control is clicked.
            Focus();
        }

        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
            Focus();
        }
        #endregion Focus toggling

        /// <summary>
        /// Dispose.
        /// </summary>
        void IDisposable.Dispose() {
            // Releases the base control first, then the font and the dashed pen this control
            // created.
            base.Dispose();
            if(this.fontLabel != null) {
                this.fontLabel.Dispose();
            }
            if(this.penDashes != null) {
                this.penDashes.Dispose();
            }
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Releases the components container when disposing, then the base control.
            if(disposing && (components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.Size = new Size(200, 200);
            this.ResumeLayout(false);
        }

        //------------------------------------------------------

        /// <summary>
        /// Event arguments carrying the selected track points.
        /// </summary>
        public class TrDisplayEventArgs : EventArgs {
            private List<TrackPoint> selPoints;

            public TrDisplayEventArgs(List<TrackPoint> tpl) {
                // Copies the list, so later changes to the control's selection do not alter
                // arguments already handed out; the setter replaces the copy.
                this.selPoints = new List<TrackPoint>(tpl);
            }

            public List<TrackPoint> SelectedPoints {
                get {
                    return this.selPoints;
                }
                set {
                    this.selPoints = value;
                }
            }
        }

        /// <summary>
        /// Signature of both Change and TrackChanged handlers.
        /// </summary>
        public delegate void TrDisplayEventHandler(object source, TrDisplayEventArgs args);

    }

}
