/*
 * Maps between a pixel rectangle on screen and a rectangle of logical values, which
 * PositionToPointValue treats as longitude (X) and latitude (Y) in degrees. Value Y grows upward
 * while pixel Y grows downward, so Y conversions measure from the view's bottom edge. Zoom is a
 * percentage of an initial value rectangle set by SetOriginUL with setInitRect. Zoom changes
 * resize the value rect, then CalcValues recomputes the per-pixel factors that every conversion
 * uses. Shifts only move the value rect's origin, so the factors stay valid without recalculation.
 */
using System.Drawing;

namespace FENVERIA {
    internal class CoordSystem {
 
        private RectangleF viewRect;   // in pixel
        private RectangleF valueRect;  // in logic value
        /// <summary>
        /// Baseline for zooming: at zoom 100 the value rect has this size, at zoom 200 half of it.
        /// </summary>
        private RectangleF initValueRect;
        private float initZoomX;
        private float initZoomY;
        /// <summary>
        /// Value units per pixel, e.g. value width 2 over 400 pixels gives 0.005; the value factors
        /// below are the reciprocals, pixels per value unit.
        /// </summary>
        private float pixelXFactor;
        private float pixelYFactor;
        private float valueXFactor;
        private float valueYFactor;
        private float zoomX;
        private float zoomY;
                
        /// <summary>
        /// With setInitRect false, CalcValues still resizes the given value rect from the stored
        /// baseline and current zoom, so only its location survives.
        /// </summary>
        public void SetOriginUL( RectangleF viewRect, RectangleF valueRect, bool setInitRect ) {
            this.viewRect = new RectangleF(viewRect.Location, viewRect.Size);
            this.valueRect = new RectangleF(valueRect.Location, valueRect.Size);
            if(setInitRect) {
                initValueRect = new RectangleF(valueRect.Location, valueRect.Size);
                zoomX = zoomY = initZoomX = initZoomY = 100f;
            }
            CalcValues();
        }

        /// <summary>
        /// Same as above but with explicit zoom percentages; without setInitRect the new zoom is
        /// applied to the old baseline size.
        /// </summary>
        public void SetOriginUL( RectangleF viewRect, RectangleF valueRect, bool setInitRect, float zoomX, float zoomY ) {
            this.viewRect = new RectangleF(viewRect.Location, viewRect.Size);
            this.valueRect = new RectangleF(valueRect.Location, valueRect.Size);
            this.zoomX = zoomX;
            this.zoomY = zoomY;
            if(setInitRect) {
                initValueRect = new RectangleF(valueRect.Location, valueRect.Size);
                initZoomX = zoomX;
                initZoomY = zoomY;
            }
            CalcValues();
        }

        /// <summary>
        /// Keeps the given size as is (CalcValues(false)), so the value rect may stop matching
        /// zoomX/zoomY until a zoom setter or Restore recomputes it.
        /// </summary>
        public void SetValueRect(RectangleF valueRect) {
            this.valueRect = valueRect;
            CalcValues(false);
        }

        public void Restore() {
            valueRect = new RectangleF(initValueRect.Location, initValueRect.Size);
            zoomX = initZoomX;
            zoomY = initZoomY;
            CalcValues();
        }

        public void ShiftByValue(PointF valueShift) {
            valueRect.Offset(valueShift);
        }

        public void ShiftByPixel( PointF pixelShift ) {
            PointF valueShift = new PointF(pixelShift.X*pixelXFactor, pixelShift.Y*pixelYFactor);
            valueRect.Offset(valueShift);
        }

        public void ShiftByPercent( float xPercent, float yPercent ) {
            // Percent of the view size, e.g. 10 on a 400-pixel-wide view moves 40 pixels, then
            // converted to value units.
            float pixelX = xPercent == 0 ? 0 : viewRect.Width  * (xPercent/100);
            float pixelY = yPercent == 0 ? 0 : viewRect.Height * (yPercent/100);
            PointF valueShift = new PointF( pixelX*pixelXFactor, pixelY*pixelYFactor );
            valueRect.Offset( valueShift );
        }

        public void ShiftToMidPointPixel( PointF newMidPixel ) {
            // The Y difference is reversed because pixel Y grows downward; a target pixel above
            // the center moves the value rect up.
            PointF valueShift = new PointF((newMidPixel.X - (viewRect.X + viewRect.Width/2f))*pixelXFactor, (viewRect.Y + viewRect.Height/2f - newMidPixel.Y)*pixelYFactor);
            valueRect.Offset(valueShift);
        }

        public void ShiftToMidPointValue( PointF newMidValue ) {
            PointF valueShift = new PointF(newMidValue.X - (valueRect.X + valueRect.Width/2f), newMidValue.Y - (valueRect.Y + valueRect.Height/2f));
            valueRect.Offset(valueShift);
        }

        public float Zoom {
            get { return zoomX; }
            set {
                zoomX = value;
                zoomY = value;
                // Example: initial width 10 at zoom 200 gives 10 / 2 = 5 value units across the
                // view.
                valueRect.Width = initValueRect.Width / (zoomX/100f);
                valueRect.Height = initValueRect.Height / (zoomY/100f);
                CalcValues();
            }
        }

        public float ZoomX {
            get { return zoomX; }
            set {
                zoomX = value;
                valueRect.Width = initValueRect.Width / (zoomX/100f);
                CalcValues();
            }
        }

        public float ZoomY {
            get { return zoomY; }
            set {
                zoomY = value;
                valueRect.Height = initValueRect.Height / (zoomY/100f);
                CalcValues();
            }
        }

        public float ViewRectX {
            get { return viewRect.X; }
        }

        public float ViewRectY {
            get { return viewRect.Y; }
        }

        public float ViewRectHeight {
            get { return viewRect.Height; }
        }
        
        public float ViewRectWidth {
            get { return viewRect.Width; }
        }

        public RectangleF ViewRect {
            get { return viewRect; }
        }

        public PointF MidPointPixel() {
            return new PointF(viewRect.X + viewRect.Width/2, viewRect.Y + viewRect.Height/2f);
        }

        public PointF MidPointPixel( float xShiftPercent, float yShiftPercent ) {
            return new PointF( viewRect.X + viewRect.Width/2f + viewRect.Width*(xShiftPercent/100f), viewRect.Y + viewRect.Height/2f + viewRect.Height*(yShiftPercent/100f) );
        }

        public RectangleF ValueRect {
            get { return valueRect; }
        }

        public PointF MidPointValue() {
            return new PointF(valueRect.X + valueRect.Width/2f, valueRect.Y + valueRect.Height/2f);
        }

        /// <summary>
        /// Callers that pass false keep an explicitly set value size; a zero view or value
        /// dimension makes the factors infinite or NaN.
        /// </summary>
        private void CalcValues( bool calcValueRect ) {
            if( calcValueRect ) {
                valueRect.Width = initValueRect.Width / (zoomX/100f);
                valueRect.Height = initValueRect.Height / (zoomY/100f);
            }
            pixelXFactor = valueRect.Width / viewRect.Width;
            pixelYFactor = valueRect.Height / viewRect.Height;
            valueXFactor = viewRect.Width / valueRect.Width;
            valueYFactor = viewRect.Height / valueRect.Height;
        }

        private void CalcValues() {
            CalcValues(true);
        }

        public PointF PointPixelToValue( PointF pixelPoint ) {
            // Pixel Y counts from the bottom edge: view Y 0, height 400, value Y 40, factor 0.01
            // and pixel Y 100 give 40 + 300 * 0.01 = 43.
            return new PointF( valueRect.X + (pixelPoint.X-viewRect.X)*pixelXFactor, valueRect.Y + (viewRect.Y + viewRect.Height - pixelPoint.Y)*pixelYFactor );
        }

        public SizeF SizePixelToValue( SizeF pixelSize ) {
            return new SizeF( pixelSize.Width*pixelXFactor, pixelSize.Height*pixelYFactor );
        }

        public float PixelXToValueX(float pixels) {
            return pixels*pixelXFactor;
        }

        public float PixelYToValueY(float pixels) {
            return pixels*pixelYFactor;
        }

        /// <summary>
        /// Returns a pixel point: longitude maps to X and latitude to Y, with the same bottom-up
        /// flip as ValueYToPixelY.
        /// </summary>
        public PointF PositionToPointValue(Position pos) {
            float lng = (float)pos.LngDeg();
            float lat = (float)pos.LatDeg();
            return new PointF( viewRect.X + (lng-valueRect.X)*valueXFactor, viewRect.Y + viewRect.Height - (lat-valueRect.Y)*valueYFactor );
        }

        public float ValueXToPixelX( float x ) {
            return viewRect.X + (x - valueRect.X)*valueXFactor;
        }

        public float ValueYToPixelY( float y ) {
            // Inverse of the Y part of PointPixelToValue.
            return viewRect.Y + viewRect.Height - (y - valueRect.Y)*valueYFactor;
        }
    }
}
