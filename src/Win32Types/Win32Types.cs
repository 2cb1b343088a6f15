/*
 * Plain value types laid out like the Win32 POINT, RECT and WINDOWPOS structures, with
 * SetWindowPos flag names for reading WINDOWPOS.flags. RECT stores raw edges and derives its
 * location and size from them.
 */
using System;
using System.Drawing;

namespace Win32Types {
    internal struct POINT {
        public Int32 x;
        public Int32 y;

        public POINT(Int32 x, Int32 y) {
            this.x = x;
            this.y = y;
        }

        public POINT(Point point) {
            x = point.X;
            y = point.Y;
        }
    }

    internal struct RECT {
        public Int32 left;
        public Int32 top;
        public Int32 right;
        public Int32 bottom;

        public POINT Location {
            get {
                return new Win32Types.POINT(left, top);
            }
            set {
                // Right and bottom shift by the move distance before left and top are overwritten,
                // which keeps the size; e.g. left 10 and right 50 moved to x 30 gives right 70, so
                // the width stays 40.
                right -= left - value.x;
                bottom -= top - value.y;
                left = value.x;
                top = value.y;
            }
        }

        internal UInt32 Width {
            get {
                // Abs makes an inverted rectangle report a positive width.
                return (UInt32)Math.Abs(right - left);
            }
            set {
                // Setting the width moves the right edge and leaves left fixed.
                right = left + (Int32)value;
            }
        }

        internal UInt32 Height {
            get {
                return (UInt32)Math.Abs(bottom - top);
            }
            set {
                bottom = top + (Int32)value;
            }
        }

        public override String ToString() {
            return left + ":" + top + ":" + right + ":" + bottom;
        }
    }

    internal struct WINDOWPOS {
        public IntPtr hwnd;
        public IntPtr hwndAfter;
        public Int32 x;
        public Int32 y;
        public Int32 cx;
        public Int32 cy;
        public UInt32 flags;

        public override String ToString() {
            // Casting to the [Flags] enum prints the set bits by name, e.g. "SWP_NOSIZE,
            // SWP_NOMOVE" for 3.
            return x + ":" + y + ":" + cx + ":" + cy + ":" + ((SWP_Flags)flags);
        }
    }

    [Flags]
    internal enum SWP_Flags : uint {
        SWP_NOSIZE = 0x0001,
        SWP_NOMOVE = 0x0002,
        SWP_NOZORDER = 0x0004,
        SWP_NOREDRAW = 0x0008,
        SWP_NOACTIVATE = 0x0010,
        SWP_FRAMECHANGED = 0x0020,
        SWP_SHOWWINDOW = 0x0040,
        SWP_HIDEWINDOW = 0x0080,
        SWP_NOCOPYBITS = 0x0100,
        SWP_NOOWNERZORDER = 0x0200,
        SWP_NOSENDCHANGING = 0x0400
    }
}
