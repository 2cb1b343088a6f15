/*
 * A tool window that collects trackpoint filter limits and a Douglas-Peucker tolerance, then hands
 * them to its owner through a callback. Each of the three buttons calls GetFilterArgs with its own
 * FilterType. GetFilterArgs reads every checkbox and numeric box into a fresh FilterArgs, and the
 * button passes that struct to the callback given to the constructor. The form filters nothing
 * itself: what each FilterType does is left to the callback. A close by the user only hides the
 * form, so the same instance and its values serve every later show.
 */
namespace FENVERIA {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  public class FilterForm : Form {
    /// <summary>
    /// Set once by the constructor and invoked synchronously on the UI thread by each button click;
    /// if the form was built with null, every click throws a NullReferenceException.
    /// </summary>
    private Callback callback;
    public delegate void Callback(FilterArgs args);
    public enum FilterType {
      Select,
      FindNext,
      DouglasPeucker
    }
    /// <summary>
    /// A struct, so each callback receives its own copy and changes made by the receiver never
    /// reach the form.
    /// </summary>
    public struct FilterArgs {
      public FilterType filterType;
      public bool andMode;
      public double distMin,    distMax;
      public double speedMin,   speedMax;
      public double altMin,     altMax;
      public double pdopMin,    pdopMax;
      public double hdopMin,    hdopMax;
      public double vdopMin,    vdopMax;
      public int    sivMin,     sivMax;
      public int    heartRateMin, heartRateMax;
      public bool   dpMode3D;
      public double dpTolerance;

      /// <summary>
      /// Puts every limit at its "off" sentinel: double.MinValue for distance, speed and altitude,
      /// and -1 for the DOP, satellite and heart-rate limits.
      /// </summary>
      public FilterArgs(FilterType type) {
        this.filterType  = type;
        this.andMode     = false;
        this.distMin     = double.MinValue;
        this.distMax     = double.MinValue;
        this.speedMin    = double.MinValue;
        this.speedMax    = double.MinValue;
        this.altMin      = double.MinValue;
        this.altMax      = double.MinValue;
        this.pdopMin     = -1d;
        this.pdopMax     = -1d;
        this.hdopMin     = -1d;
        this.hdopMax     = -1d;
        this.vdopMin     = -1d;
        this.vdopMax     = -1d;
        this.sivMin      = -1;
        this.sivMax      = -1;
        this.heartRateMin= -1;
        this.heartRateMax= -1;
        this.dpMode3D    = false;
        this.dpTolerance = 0.0d;
      }
    }

    // constructor (callback method as param)
    public FilterForm(Callback callback) {
      this.InitializeComponent();
      this.callback = callback;
    }

    private FilterArgs GetFilterArgs(FilterType filterType) {
      // The constructor's sentinels are overwritten below, because every field is assigned from
      // the controls on each call.
      FilterArgs args = new FilterArgs(filterType);

      // AND or OR comparison of filter values
      args.andMode = this.rbMatchModeAllRows.Checked;

      // coordinate filtering
      args.distMin  = cbDistMin.Checked  ? (double)this.nudDistMin.Value  : double.MinValue;
      // An unchecked maximum gets the same double.MinValue sentinel as an unchecked minimum, not
      // double.MaxValue. That sentinel marks the limit as off and is not a usable bound. Altitude
      // needs a sentinel outside any real value because its boxes allow -9999 to 9999, so neither
      // -1 nor 0 could mean "off".
      args.distMax  = cbDistMax.Checked  ? (double)this.nudDistMax.Value  : double.MinValue;
      args.speedMin = cbSpeedMin.Checked ? (double)this.nudSpeedMin.Value : double.MinValue; 
      args.speedMax = cbSpeedMax.Checked ? (double)this.nudSpeedMax.Value : double.MinValue;
      args.altMin   = cbAltMin.Checked   ? (double)this.nudAltMin.Value   : double.MinValue;
      args.altMax   = cbAltMax.Checked   ? (double)this.nudAltMax.Value   : double.MinValue;
      // Using -1 as "off" cannot collide with real input here. These boxes keep the NumericUpDown
      // default minimum of 0, so a checked PDOP of 0.0 yields 0, never -1.
      args.pdopMin  = cbPdopMin.Checked  ? (double)this.nudPdopMin.Value  : -1d;
      args.pdopMax  = cbPdopMax.Checked  ? (double)this.nudPdopMax.Value  : -1d;
      args.hdopMin  = cbHdopMin.Checked  ? (double)this.nudHdopMin.Value  : -1d;
      args.hdopMax  = cbHdopMax.Checked  ? (double)this.nudHdopMax.Value  : -1d;
      args.vdopMin  = cbVdopMin.Checked  ? (double)this.nudVdopMin.Value  : -1d;
      args.vdopMax  = cbVdopMax.Checked  ? (double)this.nudVdopMax.Value  : -1d;
      // The cast truncates the decimal, but these boxes show no decimal places, so a displayed 7
      // arrives as exactly 7.
      args.sivMin   = cbSivMin.Checked   ? (int)this.nudSivMin.Value      : -1;
      args.sivMax   = cbSivMax.Checked   ? (int)this.nudSivMax.Value      : -1;
      // Heart-rate boxes accept 0 to 300, so any checked value stays at or above 0 and apart from
      // the -1 sentinel.
      args.heartRateMin = cbHeartRateMin.Checked ? (int)this.nudHeartRateMin.Value : -1;
      args.heartRateMax = cbHeartRateMax.Checked ? (int)this.nudHeartRateMax.Value : -1;

      // DouglasPeucker
      args.dpMode3D    = this.cbDouglasPeucker3D.Checked;
      // Read on every call, even for Select and FindNext. The box starts at 2 m, steps by 0.5 and
      // has a minimum of 0.5, so the tolerance is never zero or negative.
      args.dpTolerance = (double)this.nudDouglasPeucker.Value; 

      return args;
    }

    private void btnApplyFilter_Click(object sender, EventArgs e) {
      // Select, FindNext and DouglasPeucker differ only in the FilterType; all three send the same
      // limits and tolerance from the current control state.
      this.callback(this.GetFilterArgs(FilterType.Select));
    }
    private void btnFindNext_Click(object sender, EventArgs e) {
      this.callback(this.GetFilterArgs(FilterType.FindNext));
    }
    private void btnDouglasPeucker_Click(object sender, EventArgs e) {
      this.callback(this.GetFilterArgs(FilterType.DouglasPeucker));
    }
    /// <summary>
    /// Cancelling the close keeps the instance and its entered limits alive for the next Show.
    /// Because of this, a close by the user never reaches Dispose.
    /// </summary>
    private void FilterForm_FormClosing(object sender, FormClosingEventArgs e) {
      // Only a user close is cancelled. Other reasons, such as application exit or Windows
      // shutdown, let the form close and dispose normally.
      if (e.CloseReason == CloseReason.UserClosing) {
        this.Hide();
        e.Cancel = true;
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // InitializeComponent never assigns components, so it stays null and only the base disposal
      // runs.
      if (disposing && (this.components != null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.CheckBox cbDouglasPeucker3D;
    private System.Windows.Forms.Label label36;
    private System.Windows.Forms.NumericUpDown nudDouglasPeucker;
    private System.Windows.Forms.Button btnDouglasPeucker;
    private System.Windows.Forms.Label label23;
    private System.Windows.Forms.Button btnApplyFilter;
    private System.Windows.Forms.Label label27;
    private System.Windows.Forms.Label label28;
    private System.Windows.Forms.CheckBox cbDistMin;
    private System.Windows.Forms.CheckBox cbSpeedMin;
    private System.Windows.Forms.CheckBox cbAltMax;
    private System.Windows.Forms.CheckBox cbAltMin;
    private System.Windows.Forms.CheckBox cbSpeedMax;
    private System.Windows.Forms.CheckBox cbDistMax;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.CheckBox cbPdopMax;
    private System.Windows.Forms.CheckBox cbPdopMin;
    private System.Windows.Forms.NumericUpDown nudPdopMin;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.NumericUpDown nudPdopMax;
    private System.Windows.Forms.NumericUpDown nudDistMin;
    private System.Windows.Forms.NumericUpDown nudDistMax;
    private System.Windows.Forms.NumericUpDown nudSpeedMin;
    private System.Windows.Forms.NumericUpDown nudAltMin;
    private System.Windows.Forms.NumericUpDown nudSpeedMax;
    private System.Windows.Forms.NumericUpDown nudAltMax;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.NumericUpDown nudHdopMax;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.NumericUpDown nudHdopMin;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.CheckBox cbHdopMax;
    private System.Windows.Forms.CheckBox cbHdopMin;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.NumericUpDown nudVdopMax;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.NumericUpDown nudVdopMin;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.CheckBox cbVdopMax;
    private System.Windows.Forms.CheckBox cbVdopMin;
    private System.Windows.Forms.Label label19;
    private System.Windows.Forms.NumericUpDown nudSivMax;
    private System.Windows.Forms.Label label20;
    private System.Windows.Forms.NumericUpDown nudSivMin;
    private System.Windows.Forms.Label label21;
    private System.Windows.Forms.CheckBox cbSivMax;
    private System.Windows.Forms.CheckBox cbSivMin;
    private System.Windows.Forms.Label label22;
    private System.Windows.Forms.Label label24;
    private System.Windows.Forms.Label label25;
    private System.Windows.Forms.Label label26;
    private System.Windows.Forms.Label label29;
    private System.Windows.Forms.Label label30;
    private System.Windows.Forms.Label label31;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Button btnFindNext;
    /// <summary>
    /// Only this radio button is read; the "at least one row" button affects the result just by
    /// being its opposite in the same group.
    /// </summary>
    private System.Windows.Forms.RadioButton rbMatchModeAllRows;
    private System.Windows.Forms.RadioButton rbMatchModeOneRow;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.NumericUpDown nudHeartRateMax;
    private System.Windows.Forms.NumericUpDown nudHeartRateMin;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.CheckBox cbHeartRateMax;
    private System.Windows.Forms.CheckBox cbHeartRateMin;
    private System.Windows.Forms.Label label7;

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.cbDouglasPeucker3D = new System.Windows.Forms.CheckBox();
      this.label36 = new System.Windows.Forms.Label();
      this.nudDouglasPeucker = new System.Windows.Forms.NumericUpDown();
      this.btnDouglasPeucker = new System.Windows.Forms.Button();
      this.label23 = new System.Windows.Forms.Label();
      this.btnApplyFilter = new System.Windows.Forms.Button();
      this.label27 = new System.Windows.Forms.Label();
      this.label28 = new System.Windows.Forms.Label();
      this.cbDistMin = new System.Windows.Forms.CheckBox();
      this.cbSpeedMin = new System.Windows.Forms.CheckBox();
      this.cbAltMax = new System.Windows.Forms.CheckBox();
      this.cbAltMin = new System.Windows.Forms.CheckBox();
      this.cbSpeedMax = new System.Windows.Forms.CheckBox();
      this.cbDistMax = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.cbPdopMax = new System.Windows.Forms.CheckBox();
      this.cbPdopMin = new System.Windows.Forms.CheckBox();
      this.nudPdopMin = new System.Windows.Forms.NumericUpDown();
      this.label2 = new System.Windows.Forms.Label();
      this.nudPdopMax = new System.Windows.Forms.NumericUpDown();
      this.nudDistMin = new System.Windows.Forms.NumericUpDown();
      this.nudDistMax = new System.Windows.Forms.NumericUpDown();
      this.nudSpeedMin = new System.Windows.Forms.NumericUpDown();
      this.nudAltMin = new System.Windows.Forms.NumericUpDown();
      this.nudSpeedMax = new System.Windows.Forms.NumericUpDown();
      this.nudAltMax = new System.Windows.Forms.NumericUpDown();
      this.label9 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.nudHdopMax = new System.Windows.Forms.NumericUpDown();
      this.label14 = new System.Windows.Forms.Label();
      this.nudHdopMin = new System.Windows.Forms.NumericUpDown();
      this.label15 = new System.Windows.Forms.Label();
      this.cbHdopMax = new System.Windows.Forms.CheckBox();
      this.cbHdopMin = new System.Windows.Forms.CheckBox();
      this.label16 = new System.Windows.Forms.Label();
      this.nudVdopMax = new System.Windows.Forms.NumericUpDown();
      this.label17 = new System.Windows.Forms.Label();
      this.nudVdopMin = new System.Windows.Forms.NumericUpDown();
      this.label18 = new System.Windows.Forms.Label();
      this.cbVdopMax = new System.Windows.Forms.CheckBox();
      this.cbVdopMin = new System.Windows.Forms.CheckBox();
      this.label19 = new System.Windows.Forms.Label();
      this.nudSivMax = new System.Windows.Forms.NumericUpDown();
      this.label20 = new System.Windows.Forms.Label();
      this.nudSivMin = new System.Windows.Forms.NumericUpDown();
      this.label21 = new System.Windows.Forms.Label();
      this.cbSivMax = new System.Windows.Forms.CheckBox();
      this.cbSivMin = new System.Windows.Forms.CheckBox();
      this.label22 = new System.Windows.Forms.Label();
      this.label24 = new System.Windows.Forms.Label();
      this.label25 = new System.Windows.Forms.Label();
      this.label26 = new System.Windows.Forms.Label();
      this.label29 = new System.Windows.Forms.Label();
      this.label30 = new System.Windows.Forms.Label();
      this.label31 = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.btnFindNext = new System.Windows.Forms.Button();
      this.rbMatchModeAllRows = new System.Windows.Forms.RadioButton();
      this.rbMatchModeOneRow = new System.Windows.Forms.RadioButton();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.nudHeartRateMax = new System.Windows.Forms.NumericUpDown();
      this.nudHeartRateMin = new System.Windows.Forms.NumericUpDown();
      this.label6 = new System.Windows.Forms.Label();
      this.cbHeartRateMax = new System.Windows.Forms.CheckBox();
      this.cbHeartRateMin = new System.Windows.Forms.CheckBox();
      this.label7 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.nudDouglasPeucker)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudPdopMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudPdopMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudDistMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudDistMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudAltMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudAltMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudHdopMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudHdopMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudVdopMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudVdopMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSivMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSivMin)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudHeartRateMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudHeartRateMin)).BeginInit();
      this.SuspendLayout();
      // 
      // cbDouglasPeucker3D
      // 
      this.cbDouglasPeucker3D.AutoSize = true;
      this.cbDouglasPeucker3D.Checked = true;
      this.cbDouglasPeucker3D.CheckState = System.Windows.Forms.CheckState.Checked;
      this.cbDouglasPeucker3D.Location = new System.Drawing.Point(102, 20);
      this.cbDouglasPeucker3D.Name = "cbDouglasPeucker3D";
      this.cbDouglasPeucker3D.Size = new System.Drawing.Size(70, 17);
      this.cbDouglasPeucker3D.TabIndex = 109;
      this.cbDouglasPeucker3D.Text = "3D Mode";
      this.cbDouglasPeucker3D.UseVisualStyleBackColor = true;
      // 
      // label36
      // 
      this.label36.AutoSize = true;
      this.label36.Location = new System.Drawing.Point(72, 21);
      this.label36.Name = "label36";
      this.label36.Size = new System.Drawing.Size(15, 13);
      this.label36.TabIndex = 108;
      this.label36.Text = "m";
      // 
      // nudDouglasPeucker
      // 
      this.nudDouglasPeucker.DecimalPlaces = 1;
      this.nudDouglasPeucker.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudDouglasPeucker.Location = new System.Drawing.Point(10, 19);
      this.nudDouglasPeucker.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudDouglasPeucker.Name = "nudDouglasPeucker";
      this.nudDouglasPeucker.Size = new System.Drawing.Size(60, 20);
      this.nudDouglasPeucker.TabIndex = 107;
      this.nudDouglasPeucker.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
      // 
      // btnDouglasPeucker
      // 
      this.btnDouglasPeucker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDouglasPeucker.Location = new System.Drawing.Point(203, 16);
      this.btnDouglasPeucker.Name = "btnDouglasPeucker";
      this.btnDouglasPeucker.Size = new System.Drawing.Size(112, 23);
      this.btnDouglasPeucker.TabIndex = 106;
      this.btnDouglasPeucker.Text = "Douglas-Peucker";
      this.btnDouglasPeucker.UseVisualStyleBackColor = true;
      this.btnDouglasPeucker.Click += new System.EventHandler(this.btnDouglasPeucker_Click);
      // 
      // label23
      // 
      this.label23.AutoSize = true;
      this.label23.Location = new System.Drawing.Point(7, 15);
      this.label23.Name = "label23";
      this.label23.Size = new System.Drawing.Size(66, 13);
      this.label23.TabIndex = 0;
      this.label23.Text = "Distance [m]";
      // 
      // btnApplyFilter
      // 
      this.btnApplyFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnApplyFilter.Location = new System.Drawing.Point(124, 218);
      this.btnApplyFilter.Name = "btnApplyFilter";
      this.btnApplyFilter.Size = new System.Drawing.Size(196, 23);
      this.btnApplyFilter.TabIndex = 92;
      this.btnApplyFilter.Text = "Select trackpoints using above filter";
      this.btnApplyFilter.UseVisualStyleBackColor = true;
      this.btnApplyFilter.Click += new System.EventHandler(this.btnApplyFilter_Click);
      // 
      // label27
      // 
      this.label27.AutoSize = true;
      this.label27.Location = new System.Drawing.Point(7, 37);
      this.label27.Name = "label27";
      this.label27.Size = new System.Drawing.Size(72, 13);
      this.label27.TabIndex = 94;
      this.label27.Text = "Speed [km/h]";
      // 
      // label28
      // 
      this.label28.AutoSize = true;
      this.label28.Location = new System.Drawing.Point(7, 59);
      this.label28.Name = "label28";
      this.label28.Size = new System.Drawing.Size(59, 13);
      this.label28.TabIndex = 97;
      this.label28.Text = "Altitude [m]";
      // 
      // cbDistMin
      // 
      this.cbDistMin.AutoSize = true;
      this.cbDistMin.Location = new System.Drawing.Point(84, 15);
      this.cbDistMin.Name = "cbDistMin";
      this.cbDistMin.Size = new System.Drawing.Size(15, 14);
      this.cbDistMin.TabIndex = 0;
      this.cbDistMin.UseVisualStyleBackColor = true;
      // 
      // cbSpeedMin
      // 
      this.cbSpeedMin.AutoSize = true;
      this.cbSpeedMin.Location = new System.Drawing.Point(84, 37);
      this.cbSpeedMin.Name = "cbSpeedMin";
      this.cbSpeedMin.Size = new System.Drawing.Size(15, 14);
      this.cbSpeedMin.TabIndex = 101;
      this.cbSpeedMin.UseVisualStyleBackColor = true;
      // 
      // cbAltMax
      // 
      this.cbAltMax.AutoSize = true;
      this.cbAltMax.Location = new System.Drawing.Point(209, 59);
      this.cbAltMax.Name = "cbAltMax";
      this.cbAltMax.Size = new System.Drawing.Size(15, 14);
      this.cbAltMax.TabIndex = 105;
      this.cbAltMax.UseVisualStyleBackColor = true;
      // 
      // cbAltMin
      // 
      this.cbAltMin.AutoSize = true;
      this.cbAltMin.Location = new System.Drawing.Point(84, 59);
      this.cbAltMin.Name = "cbAltMin";
      this.cbAltMin.Size = new System.Drawing.Size(15, 14);
      this.cbAltMin.TabIndex = 102;
      this.cbAltMin.UseVisualStyleBackColor = true;
      // 
      // cbSpeedMax
      // 
      this.cbSpeedMax.AutoSize = true;
      this.cbSpeedMax.Location = new System.Drawing.Point(209, 37);
      this.cbSpeedMax.Name = "cbSpeedMax";
      this.cbSpeedMax.Size = new System.Drawing.Size(15, 14);
      this.cbSpeedMax.TabIndex = 104;
      this.cbSpeedMax.UseVisualStyleBackColor = true;
      // 
      // cbDistMax
      // 
      this.cbDistMax.AutoSize = true;
      this.cbDistMax.Location = new System.Drawing.Point(209, 15);
      this.cbDistMax.Name = "cbDistMax";
      this.cbDistMax.Size = new System.Drawing.Size(15, 14);
      this.cbDistMax.TabIndex = 2;
      this.cbDistMax.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(7, 81);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(37, 13);
      this.label1.TabIndex = 110;
      this.label1.Text = "PDOP";
      // 
      // cbPdopMax
      // 
      this.cbPdopMax.AutoSize = true;
      this.cbPdopMax.Location = new System.Drawing.Point(209, 81);
      this.cbPdopMax.Name = "cbPdopMax";
      this.cbPdopMax.Size = new System.Drawing.Size(15, 14);
      this.cbPdopMax.TabIndex = 114;
      this.cbPdopMax.UseVisualStyleBackColor = true;
      // 
      // cbPdopMin
      // 
      this.cbPdopMin.AutoSize = true;
      this.cbPdopMin.Location = new System.Drawing.Point(84, 81);
      this.cbPdopMin.Name = "cbPdopMin";
      this.cbPdopMin.Size = new System.Drawing.Size(15, 14);
      this.cbPdopMin.TabIndex = 113;
      this.cbPdopMin.UseVisualStyleBackColor = true;
      // 
      // nudPdopMin
      // 
      this.nudPdopMin.DecimalPlaces = 1;
      this.nudPdopMin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudPdopMin.Location = new System.Drawing.Point(119, 79);
      this.nudPdopMin.Name = "nudPdopMin";
      this.nudPdopMin.Size = new System.Drawing.Size(71, 20);
      this.nudPdopMin.TabIndex = 115;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(209, 118);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(0, 13);
      this.label2.TabIndex = 116;
      // 
      // nudPdopMax
      // 
      this.nudPdopMax.DecimalPlaces = 1;
      this.nudPdopMax.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudPdopMax.Location = new System.Drawing.Point(244, 79);
      this.nudPdopMax.Name = "nudPdopMax";
      this.nudPdopMax.Size = new System.Drawing.Size(71, 20);
      this.nudPdopMax.TabIndex = 117;
      // 
      // nudDistMin
      // 
      this.nudDistMin.DecimalPlaces = 1;
      this.nudDistMin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudDistMin.Location = new System.Drawing.Point(119, 13);
      this.nudDistMin.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
      this.nudDistMin.Name = "nudDistMin";
      this.nudDistMin.Size = new System.Drawing.Size(71, 20);
      this.nudDistMin.TabIndex = 1;
      // 
      // nudDistMax
      // 
      this.nudDistMax.DecimalPlaces = 1;
      this.nudDistMax.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudDistMax.Location = new System.Drawing.Point(245, 13);
      this.nudDistMax.Maximum = new decimal(new int[] {
            99999999,
            0,
            0,
            0});
      this.nudDistMax.Name = "nudDistMax";
      this.nudDistMax.Size = new System.Drawing.Size(71, 20);
      this.nudDistMax.TabIndex = 3;
      // 
      // nudSpeedMin
      // 
      this.nudSpeedMin.DecimalPlaces = 1;
      this.nudSpeedMin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudSpeedMin.Location = new System.Drawing.Point(119, 35);
      this.nudSpeedMin.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
      this.nudSpeedMin.Name = "nudSpeedMin";
      this.nudSpeedMin.Size = new System.Drawing.Size(71, 20);
      this.nudSpeedMin.TabIndex = 126;
      // 
      // nudAltMin
      // 
      this.nudAltMin.DecimalPlaces = 1;
      this.nudAltMin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudAltMin.Location = new System.Drawing.Point(119, 57);
      this.nudAltMin.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
      this.nudAltMin.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
      this.nudAltMin.Name = "nudAltMin";
      this.nudAltMin.Size = new System.Drawing.Size(71, 20);
      this.nudAltMin.TabIndex = 127;
      // 
      // nudSpeedMax
      // 
      this.nudSpeedMax.DecimalPlaces = 1;
      this.nudSpeedMax.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudSpeedMax.Location = new System.Drawing.Point(244, 35);
      this.nudSpeedMax.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
      this.nudSpeedMax.Name = "nudSpeedMax";
      this.nudSpeedMax.Size = new System.Drawing.Size(71, 20);
      this.nudSpeedMax.TabIndex = 128;
      // 
      // nudAltMax
      // 
      this.nudAltMax.DecimalPlaces = 1;
      this.nudAltMax.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudAltMax.Location = new System.Drawing.Point(244, 57);
      this.nudAltMax.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
      this.nudAltMax.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
      this.nudAltMax.Name = "nudAltMax";
      this.nudAltMax.Size = new System.Drawing.Size(71, 20);
      this.nudAltMax.TabIndex = 129;
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(224, 15);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(19, 13);
      this.label9.TabIndex = 130;
      this.label9.Text = ">=";
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Location = new System.Drawing.Point(224, 37);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(19, 13);
      this.label10.TabIndex = 131;
      this.label10.Text = ">=";
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Location = new System.Drawing.Point(224, 59);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(19, 13);
      this.label11.TabIndex = 132;
      this.label11.Text = ">=";
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.Location = new System.Drawing.Point(224, 81);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(19, 13);
      this.label12.TabIndex = 133;
      this.label12.Text = ">=";
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(224, 103);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(19, 13);
      this.label13.TabIndex = 140;
      this.label13.Text = ">=";
      // 
      // nudHdopMax
      // 
      this.nudHdopMax.DecimalPlaces = 1;
      this.nudHdopMax.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudHdopMax.Location = new System.Drawing.Point(244, 101);
      this.nudHdopMax.Name = "nudHdopMax";
      this.nudHdopMax.Size = new System.Drawing.Size(71, 20);
      this.nudHdopMax.TabIndex = 139;
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(209, 140);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(0, 13);
      this.label14.TabIndex = 138;
      // 
      // nudHdopMin
      // 
      this.nudHdopMin.DecimalPlaces = 1;
      this.nudHdopMin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudHdopMin.Location = new System.Drawing.Point(119, 101);
      this.nudHdopMin.Name = "nudHdopMin";
      this.nudHdopMin.Size = new System.Drawing.Size(71, 20);
      this.nudHdopMin.TabIndex = 137;
      // 
      // label15
      // 
      this.label15.AutoSize = true;
      this.label15.Location = new System.Drawing.Point(7, 103);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(38, 13);
      this.label15.TabIndex = 134;
      this.label15.Text = "HDOP";
      // 
      // cbHdopMax
      // 
      this.cbHdopMax.AutoSize = true;
      this.cbHdopMax.Location = new System.Drawing.Point(209, 103);
      this.cbHdopMax.Name = "cbHdopMax";
      this.cbHdopMax.Size = new System.Drawing.Size(15, 14);
      this.cbHdopMax.TabIndex = 136;
      this.cbHdopMax.UseVisualStyleBackColor = true;
      // 
      // cbHdopMin
      // 
      this.cbHdopMin.AutoSize = true;
      this.cbHdopMin.Location = new System.Drawing.Point(84, 103);
      this.cbHdopMin.Name = "cbHdopMin";
      this.cbHdopMin.Size = new System.Drawing.Size(15, 14);
      this.cbHdopMin.TabIndex = 135;
      this.cbHdopMin.UseVisualStyleBackColor = true;
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.Location = new System.Drawing.Point(224, 125);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(19, 13);
      this.label16.TabIndex = 147;
      this.label16.Text = ">=";
      // 
      // nudVdopMax
      // 
      this.nudVdopMax.DecimalPlaces = 1;
      this.nudVdopMax.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudVdopMax.Location = new System.Drawing.Point(244, 123);
      this.nudVdopMax.Name = "nudVdopMax";
      this.nudVdopMax.Size = new System.Drawing.Size(71, 20);
      this.nudVdopMax.TabIndex = 146;
      // 
      // label17
      // 
      this.label17.AutoSize = true;
      this.label17.Location = new System.Drawing.Point(209, 162);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(0, 13);
      this.label17.TabIndex = 145;
      // 
      // nudVdopMin
      // 
      this.nudVdopMin.DecimalPlaces = 1;
      this.nudVdopMin.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      this.nudVdopMin.Location = new System.Drawing.Point(119, 123);
      this.nudVdopMin.Name = "nudVdopMin";
      this.nudVdopMin.Size = new System.Drawing.Size(71, 20);
      this.nudVdopMin.TabIndex = 144;
      // 
      // label18
      // 
      this.label18.AutoSize = true;
      this.label18.Location = new System.Drawing.Point(7, 125);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(37, 13);
      this.label18.TabIndex = 141;
      this.label18.Text = "VDOP";
      // 
      // cbVdopMax
      // 
      this.cbVdopMax.AutoSize = true;
      this.cbVdopMax.Location = new System.Drawing.Point(209, 125);
      this.cbVdopMax.Name = "cbVdopMax";
      this.cbVdopMax.Size = new System.Drawing.Size(15, 14);
      this.cbVdopMax.TabIndex = 143;
      this.cbVdopMax.UseVisualStyleBackColor = true;
      // 
      // cbVdopMin
      // 
      this.cbVdopMin.AutoSize = true;
      this.cbVdopMin.Location = new System.Drawing.Point(84, 125);
      this.cbVdopMin.Name = "cbVdopMin";
      this.cbVdopMin.Size = new System.Drawing.Size(15, 14);
      this.cbVdopMin.TabIndex = 142;
      this.cbVdopMin.UseVisualStyleBackColor = true;
      // 
      // label19
      // 
      this.label19.AutoSize = true;
      this.label19.Location = new System.Drawing.Point(224, 147);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(19, 13);
      this.label19.TabIndex = 154;
      this.label19.Text = ">=";
      // 
      // nudSivMax
      // 
      this.nudSivMax.Location = new System.Drawing.Point(244, 145);
      this.nudSivMax.Name = "nudSivMax";
      this.nudSivMax.Size = new System.Drawing.Size(71, 20);
      this.nudSivMax.TabIndex = 153;
      // 
      // label20
      // 
      this.label20.AutoSize = true;
      this.label20.Location = new System.Drawing.Point(209, 270);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(0, 13);
      this.label20.TabIndex = 152;
      // 
      // nudSivMin
      // 
      this.nudSivMin.Location = new System.Drawing.Point(119, 145);
      this.nudSivMin.Name = "nudSivMin";
      this.nudSivMin.Size = new System.Drawing.Size(71, 20);
      this.nudSivMin.TabIndex = 151;
      // 
      // label21
      // 
      this.label21.AutoSize = true;
      this.label21.Location = new System.Drawing.Point(7, 147);
      this.label21.Name = "label21";
      this.label21.Size = new System.Drawing.Size(66, 13);
      this.label21.TabIndex = 148;
      this.label21.Text = "Sats In View";
      // 
      // cbSivMax
      // 
      this.cbSivMax.AutoSize = true;
      this.cbSivMax.Location = new System.Drawing.Point(209, 147);
      this.cbSivMax.Name = "cbSivMax";
      this.cbSivMax.Size = new System.Drawing.Size(15, 14);
      this.cbSivMax.TabIndex = 150;
      this.cbSivMax.UseVisualStyleBackColor = true;
      // 
      // cbSivMin
      // 
      this.cbSivMin.AutoSize = true;
      this.cbSivMin.Location = new System.Drawing.Point(84, 147);
      this.cbSivMin.Name = "cbSivMin";
      this.cbSivMin.Size = new System.Drawing.Size(15, 14);
      this.cbSivMin.TabIndex = 149;
      this.cbSivMin.UseVisualStyleBackColor = true;
      // 
      // label22
      // 
      this.label22.AutoSize = true;
      this.label22.Location = new System.Drawing.Point(99, 147);
      this.label22.Name = "label22";
      this.label22.Size = new System.Drawing.Size(19, 13);
      this.label22.TabIndex = 155;
      this.label22.Text = "<=";
      // 
      // label24
      // 
      this.label24.AutoSize = true;
      this.label24.Location = new System.Drawing.Point(99, 125);
      this.label24.Name = "label24";
      this.label24.Size = new System.Drawing.Size(19, 13);
      this.label24.TabIndex = 156;
      this.label24.Text = "<=";
      // 
      // label25
      // 
      this.label25.AutoSize = true;
      this.label25.Location = new System.Drawing.Point(99, 103);
      this.label25.Name = "label25";
      this.label25.Size = new System.Drawing.Size(19, 13);
      this.label25.TabIndex = 157;
      this.label25.Text = "<=";
      // 
      // label26
      // 
      this.label26.AutoSize = true;
      this.label26.Location = new System.Drawing.Point(99, 81);
      this.label26.Name = "label26";
      this.label26.Size = new System.Drawing.Size(19, 13);
      this.label26.TabIndex = 158;
      this.label26.Text = "<=";
      // 
      // label29
      // 
      this.label29.AutoSize = true;
      this.label29.Location = new System.Drawing.Point(99, 59);
      this.label29.Name = "label29";
      this.label29.Size = new System.Drawing.Size(19, 13);
      this.label29.TabIndex = 159;
      this.label29.Text = "<=";
      // 
      // label30
      // 
      this.label30.AutoSize = true;
      this.label30.Location = new System.Drawing.Point(99, 37);
      this.label30.Name = "label30";
      this.label30.Size = new System.Drawing.Size(19, 13);
      this.label30.TabIndex = 160;
      this.label30.Text = "<=";
      // 
      // label31
      // 
      this.label31.AutoSize = true;
      this.label31.Location = new System.Drawing.Point(99, 15);
      this.label31.Name = "label31";
      this.label31.Size = new System.Drawing.Size(19, 13);
      this.label31.TabIndex = 161;
      this.label31.Text = "<=";
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.nudDouglasPeucker);
      this.groupBox1.Controls.Add(this.label36);
      this.groupBox1.Controls.Add(this.cbDouglasPeucker3D);
      this.groupBox1.Controls.Add(this.btnDouglasPeucker);
      this.groupBox1.Location = new System.Drawing.Point(12, 263);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(326, 46);
      this.groupBox1.TabIndex = 162;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Douglas-Peucker Filter";
      // 
      // groupBox2
      // 
      this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox2.Controls.Add(this.label4);
      this.groupBox2.Controls.Add(this.label5);
      this.groupBox2.Controls.Add(this.nudHeartRateMax);
      this.groupBox2.Controls.Add(this.nudHeartRateMin);
      this.groupBox2.Controls.Add(this.label6);
      this.groupBox2.Controls.Add(this.cbHeartRateMax);
      this.groupBox2.Controls.Add(this.cbHeartRateMin);
      this.groupBox2.Controls.Add(this.label7);
      this.groupBox2.Controls.Add(this.rbMatchModeAllRows);
      this.groupBox2.Controls.Add(this.rbMatchModeOneRow);
      this.groupBox2.Controls.Add(this.label3);
      this.groupBox2.Controls.Add(this.btnFindNext);
      this.groupBox2.Controls.Add(this.label23);
      this.groupBox2.Controls.Add(this.cbDistMax);
      this.groupBox2.Controls.Add(this.label31);
      this.groupBox2.Controls.Add(this.cbSpeedMax);
      this.groupBox2.Controls.Add(this.label30);
      this.groupBox2.Controls.Add(this.cbAltMin);
      this.groupBox2.Controls.Add(this.label29);
      this.groupBox2.Controls.Add(this.cbAltMax);
      this.groupBox2.Controls.Add(this.label26);
      this.groupBox2.Controls.Add(this.cbSpeedMin);
      this.groupBox2.Controls.Add(this.label25);
      this.groupBox2.Controls.Add(this.cbDistMin);
      this.groupBox2.Controls.Add(this.label24);
      this.groupBox2.Controls.Add(this.label28);
      this.groupBox2.Controls.Add(this.label22);
      this.groupBox2.Controls.Add(this.label27);
      this.groupBox2.Controls.Add(this.label19);
      this.groupBox2.Controls.Add(this.btnApplyFilter);
      this.groupBox2.Controls.Add(this.nudSivMax);
      this.groupBox2.Controls.Add(this.cbPdopMin);
      this.groupBox2.Controls.Add(this.label20);
      this.groupBox2.Controls.Add(this.cbPdopMax);
      this.groupBox2.Controls.Add(this.nudSivMin);
      this.groupBox2.Controls.Add(this.label1);
      this.groupBox2.Controls.Add(this.label21);
      this.groupBox2.Controls.Add(this.nudPdopMin);
      this.groupBox2.Controls.Add(this.cbSivMax);
      this.groupBox2.Controls.Add(this.label2);
      this.groupBox2.Controls.Add(this.cbSivMin);
      this.groupBox2.Controls.Add(this.nudPdopMax);
      this.groupBox2.Controls.Add(this.label16);
      this.groupBox2.Controls.Add(this.nudVdopMax);
      this.groupBox2.Controls.Add(this.label17);
      this.groupBox2.Controls.Add(this.nudVdopMin);
      this.groupBox2.Controls.Add(this.label18);
      this.groupBox2.Controls.Add(this.cbVdopMax);
      this.groupBox2.Controls.Add(this.cbVdopMin);
      this.groupBox2.Controls.Add(this.nudDistMin);
      this.groupBox2.Controls.Add(this.label13);
      this.groupBox2.Controls.Add(this.nudDistMax);
      this.groupBox2.Controls.Add(this.nudHdopMax);
      this.groupBox2.Controls.Add(this.nudSpeedMin);
      this.groupBox2.Controls.Add(this.label14);
      this.groupBox2.Controls.Add(this.nudAltMin);
      this.groupBox2.Controls.Add(this.nudHdopMin);
      this.groupBox2.Controls.Add(this.nudSpeedMax);
      this.groupBox2.Controls.Add(this.label15);
      this.groupBox2.Controls.Add(this.nudAltMax);
      this.groupBox2.Controls.Add(this.cbHdopMax);
      this.groupBox2.Controls.Add(this.label9);
      this.groupBox2.Controls.Add(this.cbHdopMin);
      this.groupBox2.Controls.Add(this.label10);
      this.groupBox2.Controls.Add(this.label12);
      this.groupBox2.Controls.Add(this.label11);
      this.groupBox2.Location = new System.Drawing.Point(12, 12);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(326, 245);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Trackpoint Filter";
      // 
      // btnFindNext
      // 
      this.btnFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnFindNext.Location = new System.Drawing.Point(6, 218);
      this.btnFindNext.Name = "btnFindNext";
      this.btnFindNext.Size = new System.Drawing.Size(93, 23);
      this.btnFindNext.TabIndex = 162;
      this.btnFindNext.Text = "Find next";
      this.btnFindNext.UseVisualStyleBackColor = true;
      this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(7, 195);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(70, 13);
      this.label3.TabIndex = 163;
      this.label3.Text = "Match Mode:";
      // 
      // rbMatchModeOneRow
      // 
      this.rbMatchModeOneRow.AutoSize = true;
      this.rbMatchModeOneRow.Checked = true;
      this.rbMatchModeOneRow.Location = new System.Drawing.Point(84, 193);
      this.rbMatchModeOneRow.Name = "rbMatchModeOneRow";
      this.rbMatchModeOneRow.Size = new System.Drawing.Size(100, 17);
      this.rbMatchModeOneRow.TabIndex = 164;
      this.rbMatchModeOneRow.TabStop = true;
      this.rbMatchModeOneRow.Text = "at least one row";
      this.rbMatchModeOneRow.UseVisualStyleBackColor = true;
      // 
      // rbMatchModeAllRows
      // 
      this.rbMatchModeAllRows.AutoSize = true;
      this.rbMatchModeAllRows.Location = new System.Drawing.Point(190, 193);
      this.rbMatchModeAllRows.Name = "rbMatchModeAllRows";
      this.rbMatchModeAllRows.Size = new System.Drawing.Size(60, 17);
      this.rbMatchModeAllRows.TabIndex = 165;
      this.rbMatchModeAllRows.Text = "all rows";
      this.rbMatchModeAllRows.UseVisualStyleBackColor = true;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(99, 169);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(19, 13);
      this.label4.TabIndex = 173;
      this.label4.Text = "<=";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(224, 169);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(19, 13);
      this.label5.TabIndex = 172;
      this.label5.Text = ">=";
      // 
      // nudHeartRateMax
      // 
      this.nudHeartRateMax.Location = new System.Drawing.Point(244, 167);
      this.nudHeartRateMax.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
      this.nudHeartRateMax.Name = "nudHeartRateMax";
      this.nudHeartRateMax.Size = new System.Drawing.Size(71, 20);
      this.nudHeartRateMax.TabIndex = 171;
      // 
      // nudHeartRateMin
      // 
      this.nudHeartRateMin.Location = new System.Drawing.Point(119, 167);
      this.nudHeartRateMin.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
      this.nudHeartRateMin.Name = "nudHeartRateMin";
      this.nudHeartRateMin.Size = new System.Drawing.Size(71, 20);
      this.nudHeartRateMin.TabIndex = 170;
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
      this.label6.Location = new System.Drawing.Point(7, 169);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(59, 13);
      this.label6.TabIndex = 167;
      this.label6.Text = "Heart Rate";
      // 
      // cbHeartRateMax
      // 
      this.cbHeartRateMax.AutoSize = true;
      this.cbHeartRateMax.Location = new System.Drawing.Point(209, 169);
      this.cbHeartRateMax.Name = "cbHeartRateMax";
      this.cbHeartRateMax.Size = new System.Drawing.Size(15, 14);
      this.cbHeartRateMax.TabIndex = 169;
      this.cbHeartRateMax.UseVisualStyleBackColor = true;
      // 
      // cbHeartRateMin
      // 
      this.cbHeartRateMin.AutoSize = true;
      this.cbHeartRateMin.Location = new System.Drawing.Point(84, 169);
      this.cbHeartRateMin.Name = "cbHeartRateMin";
      this.cbHeartRateMin.Size = new System.Drawing.Size(15, 14);
      this.cbHeartRateMin.TabIndex = 168;
      this.cbHeartRateMin.UseVisualStyleBackColor = true;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(209, 162);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(0, 13);
      this.label7.TabIndex = 166;
      // 
      // FilterForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(345, 313);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.groupBox1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "FilterForm";
      this.Text = "Trackpoint Selection By Filter";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FilterForm_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this.nudDouglasPeucker)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudPdopMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudPdopMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudDistMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudDistMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudAltMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSpeedMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudAltMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudHdopMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudHdopMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudVdopMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudVdopMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSivMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudSivMin)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.nudHeartRateMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nudHeartRateMin)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

  }

}
