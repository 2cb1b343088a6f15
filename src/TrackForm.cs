/*
 * Declares the private state and the control fields of a Windows Forms window, plus the disposal
 * override that releases them. The class is marked ComVisible(true), which exposes it to COM. It
 * also carries a class-level FullTrust PermissionSet demand, which under .NET Framework code
 * access security applies to all of its members and requires every caller in the stack to hold
 * full trust. The state fields are typed CoordFormat, TrackColList, TrackSet, Track, WSG100Device,
 * Keys and Control, and several bool flags. None of them is assigned here apart from the explicit
 * defaults, so each starts at null or false. Dispose then releases the components container before
 * handing control to the base form.
 */
#region Using Directives

using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;

#endregion

namespace FENVERIA
{
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]

    public partial class TrackForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Being a field, posFormat starts at the enum's zero value, if CoordFormat is an enum, or
        /// at null if it is a class, until something assigns it.
        /// </summary>
        private CoordFormat posFormat;				// position format

        // columns for TrackSet-dataGridView
        private TrackColList trackColumns;

        /// <summary>
        /// No initializer here, so this and the next three fields read null, or the zero Keys value
        /// for keyCode, until assigned.
        /// </summary>
        private TrackSet ts;
        private Track curTrack;
        private WSG100Device evmetix;
        private Keys keyCode;
        /// <summary>
        /// This flag and the other bare bool fields below start false, just like
        /// ignoreDgvTrackSelectionChanged. The explicit "= false" on that field and on
        /// fileSaveNeeded and inColUpdate does not change their starting value.
        /// </summary>
        private bool actionFromDgvTrack;
        private bool ignoreDgvTrackSelectionChanged = false;

        /// <summary>
        /// actionFromTrDisplay and actionFromGoogle start false along with the other flags. Any
        /// branch that tests them sees false until some handler sets them.
        /// </summary>
        private bool actionFromTrDisplay;
        private bool actionFromGoogle;
        /// <summary>
        /// Starts false, so a freshly constructed form has nothing flagged for saving until code
        /// sets this field.
        /// </summary>
        private bool fileSaveNeeded = false;
        /// <summary>
        /// Unlike most flags this one is not named in camel case. It is still a plain instance
        /// field with no initializer, so it reads false until assigned.
        /// </summary>
        private bool IsLinux;
        /// <summary>
        /// Holds a reference to a Control and starts null. Code reading it must allow for null
        /// before the first assignment.
        /// </summary>
        private Control mouseControl;
        private bool inColUpdate = false;
        /// <summary>
        /// Both start null. A FilterForm or WebBrowser must be created and assigned before members
        /// are called on them, or a NullReferenceException results.
        /// </summary>
        private FilterForm filterForm = null;
        private WebBrowser googleMaps = null;

        // Designer-Entries
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// From here to mbShowGoogleMaps the fields are the form's menus, strips, containers,
        /// labels, text boxes, buttons, grids and custom controls. Each stays null until it is
        /// created and assigned, so no code may touch them before that happens.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip cmsRightButton;
        private System.Windows.Forms.ToolStripMenuItem cmdDeleteSelectedPoints;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private TrDisplay trDisplay;
        private System.Windows.Forms.ToolStripMenuItem photoToolToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar tsProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel tsStatusText;
        private System.Windows.Forms.TextBox tbPushPoints;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbMovingTime;
        private System.Windows.Forms.TextBox tbDuration;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbRestingTime;
        private System.Windows.Forms.TextBox tbAltDown;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbAltMin;
        private System.Windows.Forms.TextBox tbAltUp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbAltMax;
        private System.Windows.Forms.TextBox tbDistance;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbSpeedMin;
        private System.Windows.Forms.TextBox tbEndDate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbSpeedMax;
        private System.Windows.Forms.TextBox tbStartDate;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbExportDate;
        private System.Windows.Forms.TextBox tbPoints;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbTrackNo;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tbTempMin;
        private System.Windows.Forms.TextBox tbTempMax;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox tbSpeedNetto;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox tbSpeedBrutto;
        private System.Windows.Forms.TextBox tbPressureMin;
        private System.Windows.Forms.TextBox tbPressureMax;
        private System.Windows.Forms.TextBox tbFormat;
        private System.Windows.Forms.Label labFormat;
        private System.Windows.Forms.TextBox tbFile;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button btnSelectWaypoints;
        private System.Windows.Forms.Button btnDeselectAll;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox tbNumTracks;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox tbVelocityMin;
        private System.Windows.Forms.TextBox tbVelocityMax;
        private System.Windows.Forms.TextBox tbIntervalMin;
        private System.Windows.Forms.TextBox tbIntervalMax;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox tbSelectedPoints;
        private System.Windows.Forms.TextBox tbComment;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox tbCommentRemaining;
        private System.Windows.Forms.Label label38;
        /// <summary>
        /// A MaskedTextBox rather than a plain TextBox, so what can be typed is limited by the mask
        /// set on it.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox tbTZ;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox tbEndPoint;
        private System.Windows.Forms.TextBox tbStartPoint;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TextBox tbAltCalcMethod;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox tbPauseCount;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button btnDeleteSelectedPoints;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem cmdSplitTrack;
        private System.Windows.Forms.Button btnAddItpBefore;
        private System.Windows.Forms.Button btnAddItpAfter;
        /// <summary>
        /// Declared with the short DataGridView name, which works because of the
        /// System.Windows.Forms using directive. That directive also lets the fields from label28
        /// onward omit the namespace.
        /// </summary>
        private DataGridView dgvTrack;
        private System.Windows.Forms.GroupBox groupBox5;
        private AvZedGraphControl zg1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbPdopMin;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox tbVdopMax;
        private System.Windows.Forms.TextBox tbVdopMin;
        private System.Windows.Forms.TextBox tbHdopMax;
        private System.Windows.Forms.TextBox tbHdopMin;
        private System.Windows.Forms.TextBox tbSivMax;
        private System.Windows.Forms.TextBox tbSivMin;
        private System.Windows.Forms.TextBox tbPdopMax;
        private AvGMControl avGMControl1;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.Button btnTimestampCorrection;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem btnReadFromDevice;
        private System.Windows.Forms.ToolStripMenuItem btnReadTrackFile;
        private System.Windows.Forms.ToolStripMenuItem btnAddTrackFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem btnClearDataOnDevice;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem btnSaveTrack;
        private System.Windows.Forms.ToolStripMenuItem btnSaveAsTrack;
        private System.Windows.Forms.ToolStripMenuItem btnFileSaveAsAllTracks;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem mbSaveAllTracksAsFiles;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox cbPosFormat;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mbAutoSplit;
        private System.Windows.Forms.ToolStripMenuItem mbSelectAllWaypoints;
        private System.Windows.Forms.ToolStripMenuItem mbDeselectAll;
        private System.Windows.Forms.ToolStripMenuItem mbFilter;
        private System.Windows.Forms.ToolStripMenuItem photoToolToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem createKMZFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createKMZFileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem btnGuessTimezoneForTrack;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem mbAddITPBefore;
        private System.Windows.Forms.ToolStripMenuItem mbAddITPAfter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem mbDeleteSelected;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem mbTimestampCorrection;
        private Label label28;
        private TextBox tbVertVelocityMax;
        private TextBox tbVertVelocityMin;
        private Label label27;
        private TextBox tbVertSpeedMax;
        private TextBox tbVertSpeedMin;
        private Label label23;
        private TextBox tbVertDistMax;
        private TextBox tbVertDistMin;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem mbChooseColumns;
        private Label label32;
        private TextBox tbHeartRateMax;
        private TextBox tbHeartRateMin;
        private ToolStripMenuItem mbDeleteCurrentTrack;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem dataToolStripMenuItem;
        private ToolStripMenuItem mbAddHeartRateData;
        private ToolStripMenuItem mbShowGoogleMaps;

        /// <summary>
        /// Follows the standard dispose pattern. A true argument means an explicit Dispose call,
        /// where managed objects may still be released. A false argument means finalization, where
        /// other managed objects may already be finalized and must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on explicit disposal is the components container released. When the finalizer
            // runs, this block is skipped and only the base class cleans up.
            if (disposing)
            {
                // components stays null when nothing was ever added to it, so the guard prevents a
                // NullReferenceException during disposal.
                if (components != null)
                    components.Dispose();
            }
            // Runs in both cases and must not be skipped. Form and Control disposal frees the
            // window handle and, when disposing is true, also disposes the child controls in the
            // Controls collection.
            base.Dispose(disposing);
        }
    }
}
