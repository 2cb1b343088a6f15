/*
 * Tracks a rubber-band mouse drag over a control and draws it as a dashed reversible frame in
 * screen coordinates. Callers run Start on mouse down, Continue on each move, and Stop or Abort on
 * release. Each redraw first draws the previous frame again to erase it, since the reversible
 * frame toggles pixels. Stop returns the normalized rectangle in control coordinates and resets to
 * Idle; after Abort, Start is ignored until Stop resets the state.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA
{
    public class Dragging {        

	    public enum DragState { Idle, Active, Aborted };
        
        private DragState state;

	    private Point ptOrig;	// The origin (i.e., MouseDown) of the rubberband
	    private Point ptLast;	// The last point the mouse was in
	    private Control control; // Control where mouse events are captured
        
        public Dragging(Control control) {
            this.control = control;
            ptOrig = new Point();
            ptLast = new Point();
            state = DragState.Idle;
        }

        public DragState State {
            get { return state; }
        }

        public void Start( Point ptCurrent ){
            if ( state != DragState.Idle ) return;
            state = DragState.Active;
		    ptOrig.X = ptCurrent.X;
		    ptOrig.Y = ptCurrent.Y;
		    // -1 means no frame is on screen yet, so the first Continue draws without erasing.
		    ptLast.X = ptLast.Y = -1;		    
        }

        public void Continue( Point ptCurrent ) {
            if ( state != DragState.Active ) return;
            if( ptLast.X != -1 ) {
                MyDrawReversibleRectangle( ptOrig, ptLast );
            }
            ptLast = ptCurrent;
            MyDrawReversibleRectangle( ptOrig, ptCurrent );
        }

        public void Abort() {
            if ( state != DragState.Active ) return;
            if( ptLast.X != -1 ) {
                MyDrawReversibleRectangle( ptOrig, ptLast );
            }
            state = DragState.Aborted;            
        }

        public Rectangle Stop( Point ptCurrent ) {
            DragState last = state;
            state = DragState.Idle;
            // An empty rectangle comes back when no drag was active, e.g. after Abort.
            if ( last != DragState.Active ) return new Rectangle(0,0,0,0);
            if( ptLast.X != -1 ) {
                MyDrawReversibleRectangle( ptOrig, ptLast );
            }
            Rectangle re = NormRect( ptOrig, ptCurrent );
            ptLast.X = ptLast.Y = -1;
            ptOrig.X = ptOrig.Y = -1;            
            return re;
        }

	    /// <summary>
	    /// Orders corners so width and height are never negative: (50,10) and (20,30) give X 20, Y
	    /// 10, width 30, height 20.
	    /// </summary>
	    public static Rectangle NormRect( Point p1, Point p2 ) {		
		    Rectangle re = new Rectangle();
		    if( p1.X < p2.X ) {
			    re.X = p1.X;
			    re.Width = p2.X - p1.X;
		    } else {
			    re.X = p2.X;
			    re.Width = p1.X - p2.X;
		    }
		    if( p1.Y < p2.Y ) {
			    re.Y = p1.Y;
			    re.Height = p2.Y - p1.Y;
		    } else {
			    re.Y = p2.Y;
			    re.Height = p1.Y - p2.Y;
		    }		    
		    return re;
	    }

        private void MyDrawReversibleRectangle( Point p1, Point p2 ) {
            p1 = control.PointToScreen( p1 );
            p2 = control.PointToScreen( p2 );
            Rectangle re = NormRect( p1, p2 );
            ControlPaint.DrawReversibleFrame( re, Color.Green, FrameStyle.Dashed );
        }
    }
}
