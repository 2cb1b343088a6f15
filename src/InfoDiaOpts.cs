/*
 * Dialog for building an ordered list of diagram entries, each pairing a track attribute with a
 * pane number, a left or right axis and a color. The Add, Remove, UP and DOWN handlers edit two
 * sequences in step, the options list and the rows of lvInfos, so row i always shows options[i]. A
 * caller assigns Options to load an existing list, shows the dialog and reads Options back after
 * OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA
{
  public class InfoDiaOpts : Form
  {
    /// <summary>
    /// Maps each combo box label to its attribute type; btnAdd_Click looks up the selected label
    /// here, so every combo item must be a key.
    /// </summary>
    Dictionary<string, TrackColType> dict = new Dictionary<string,TrackColType>(); 
    List<TrackForm.ZgOption> options;
    /// <summary>
    /// One dialog is reused for every pick, so its Color carries over as the color of each entry
    /// added next.
    /// </summary>
    ColorDialog colorDialog;

    private IContainer components = null;
    private GroupBox groupBox1;
    private ComboBox cbInfoItem;
    private RadioButton rbAxisRight;
    private RadioButton rbAxisLeft;
    private Button btnColor;
    private TextBox tbColor;
    private ListView lvInfos;
    private ColumnHeader colAttrName;
    private ColumnHeader colAxisSide;
    private ColumnHeader colColor;
    private Button btnAdd;
    private Button btnRemove;
    private Label label2;
    private Label label1;
    private NumericUpDown nudPaneID;
    private ColumnHeader colPane;
    private Button btnOK;
    private Button btnCancel;
    private Button btnUp;
    private Button btnDown;

    public InfoDiaOpts()
    {
      InitializeComponent();
      dict.Add("Altitude (m)", TrackColType.Altitude);
      dict.Add("Pressure (hPa)", TrackColType.Pressure);
      dict.Add("Speed (km/h)", TrackColType.RelSpeed);
      dict.Add("Velocity (m/s2)", TrackColType.Velocity);
      dict.Add("Satellites in View", TrackColType.SatsInView);
      dict.Add("PDOP", TrackColType.PDOP);
      dict.Add("HDOP", TrackColType.HDOP);
      dict.Add("VDOP", TrackColType.VDOP);
      // Each key becomes a combo item, and selecting index 0 means SelectedItem is already set
      // when Add is first pressed.
      foreach (string str in dict.Keys)
        cbInfoItem.Items.Add(str);
      cbInfoItem.SelectedIndex = 0;
      colorDialog = new ColorDialog();
      colorDialog.AllowFullOpen = true;
      colorDialog.AnyColor = true;
      colorDialog.FullOpen = true;
      colorDialog.Color = Color.Red;
      tbColor.BackColor = Color.White;
      tbColor.ForeColor = colorDialog.Color;
      tbColor.Text = colorDialog.Color.ToString();
      options = new List<TrackForm.ZgOption>();
      UpdateBtnStatus();
    }

    /// <summary>
    /// Builds one row of pane ID, label, axis side and color name. Turning off
    /// UseItemStyleForSubItems lets the last sub-item, which lvsi holds after the final Add, draw
    /// in the entry's own color.
    /// </summary>
    private ListViewItem NewItem(TrackForm.ZgOption opt)
    {
      ListViewItem lvi = new ListViewItem(opt.paneID.ToString());
      lvi.UseItemStyleForSubItems = false;
      ListViewItem.ListViewSubItem lvsi;
      lvi.SubItems.Add(lvsi = new ListViewItem.ListViewSubItem(lvi, opt.label));
      lvi.SubItems.Add(lvsi = new ListViewItem.ListViewSubItem(lvi, opt.isY2Axis ? "Right" : "Left"));
      lvi.SubItems.Add(lvsi = new ListViewItem.ListViewSubItem(lvi, opt.color.ToString()));
      lvsi.ForeColor = opt.color;
      return lvi;
    }

    private void ShowOptions()
    {
      lvInfos.Items.Clear();
      foreach (TrackForm.ZgOption opt in options)
      {
        lvInfos.Items.Add(NewItem(opt));
      }
    }

    /// <summary>
    /// The getter hands out the live list with the dialog's edits; the setter copies the given
    /// list, so later adds, removals and moves leave the caller's list as it was, and then redraws
    /// every row.
    /// </summary>
    internal List<TrackForm.ZgOption> Options
    {
      get { return options; }
      set
      {
        options = new List<TrackForm.ZgOption>(value);
        ShowOptions();
      }
    }

    private void UpdateBtnStatus()
    {
      btnAdd.Enabled = true;
      btnRemove.Enabled = (lvInfos.SelectedItems.Count > 0);
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
			// Takes the label, its mapped type, the current dialog color, whether Axis Right is
			// checked and the pane number from the controls; row and option are both appended, so
			// they end at the same index.
			string label = cbInfoItem.SelectedItem as string;
      TrackForm.ZgOption opt = new TrackForm.ZgOption(label, dict[label], colorDialog.Color, 
        rbAxisRight.Checked, (int) nudPaneID.Value, -1);
      lvInfos.Items.Add(NewItem(opt));
      options.Add(opt);
      UpdateBtnStatus();
    }

    private void btnColor_Click(object sender, EventArgs e)
    {
      // Saved so that a cancelled dialog leaves the color for the next entry unchanged.
      Color curColor = colorDialog.Color;
      if (colorDialog.ShowDialog() == DialogResult.OK)
      {
        tbColor.Text = colorDialog.Color.ToString();
        tbColor.BackColor = Color.White;
        tbColor.ForeColor = colorDialog.Color;
      }
      else
      {
        colorDialog.Color = curColor;
      }
    }

    private void btnRemove_Click(object sender, EventArgs e)
    {
      // With MultiSelect off this runs at most once; the option is removed first, while the
      // selected index still points at the same row.
      while (lvInfos.SelectedIndices.Count > 0)
      {
        options.RemoveAt(lvInfos.SelectedIndices[0]);
        lvInfos.Items.RemoveAt(lvInfos.SelectedIndices[0]);
      }
      UpdateBtnStatus();
    }

    private void lvInfos_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateBtnStatus();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }
    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void btnUp_Click(object sender, EventArgs e)
    {
      try
      {
        // Only a single selected row that is not already at the top moves, in both the list view
        // and options, and is then reselected at its new index.
        if (lvInfos.SelectedItems.Count != 1) return;
        int selectedIndex = lvInfos.SelectedIndices[0];
        if (selectedIndex <= 0) return;
        ListViewItem curItem = lvInfos.SelectedItems[0];
        lvInfos.Items.Remove(curItem);
        lvInfos.Items.Insert(selectedIndex - 1, curItem);
        TrackForm.ZgOption curOpt = options[selectedIndex];
        options.RemoveAt(selectedIndex);
        options.Insert(selectedIndex - 1, curOpt);
        lvInfos.SelectedItems.Clear();
        lvInfos.Items[selectedIndex - 1].Selected = true;
      }
      finally
      {
        // Focus returns to the list on every path, including the early returns, so repeated clicks
        // keep working on the selection.
        lvInfos.Focus();
      }
    }

    private void btnDown_Click(object sender, EventArgs e)
    {
      try
      {
        if (lvInfos.SelectedItems.Count != 1) return;
        int selectedIndex = lvInfos.SelectedIndices[0];
        if (selectedIndex >= lvInfos.Items.Count - 1) return;
        ListViewItem curItem = lvInfos.SelectedItems[0];
        lvInfos.Items.Remove(curItem);
        lvInfos.Items.Insert(selectedIndex + 1, curItem);
        TrackForm.ZgOption curOpt = options[selectedIndex];
        options.RemoveAt(selectedIndex);
        options.Insert(selectedIndex + 1, curOpt);
        lvInfos.SelectedItems.Clear();
        lvInfos.Items[selectedIndex + 1].Selected = true;
      }
      finally
      {
        lvInfos.Focus();
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the controls and wires the click and selection handlers; HideSelection off keeps
    /// the selected row highlighted while UP or DOWN has focus.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBox1 = new GroupBox();
      this.label2 = new Label();
      this.label1 = new Label();
      this.nudPaneID = new NumericUpDown();
      this.tbColor = new TextBox();
      this.rbAxisRight = new RadioButton();
      this.rbAxisLeft = new RadioButton();
      this.btnColor = new Button();
      this.cbInfoItem = new ComboBox();
      this.lvInfos = new ListView();
      this.colPane = new ColumnHeader();
      this.colAttrName = new ColumnHeader();
      this.colAxisSide = new ColumnHeader();
      this.colColor = new ColumnHeader();
      this.btnAdd = new Button();
      this.btnRemove = new Button();
      this.btnOK = new Button();
      this.btnCancel = new Button();
      this.btnUp = new Button();
      this.btnDown = new Button();
      this.groupBox1.SuspendLayout();
      ((ISupportInitialize)(this.nudPaneID)).BeginInit();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.nudPaneID);
      this.groupBox1.Controls.Add(this.tbColor);
      this.groupBox1.Controls.Add(this.rbAxisRight);
      this.groupBox1.Controls.Add(this.rbAxisLeft);
      this.groupBox1.Controls.Add(this.btnColor);
      this.groupBox1.Controls.Add(this.cbInfoItem);
      this.groupBox1.Location = new Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new Size(562, 64);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Info Diagramm Entry";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new Point(76, 23);
      this.label2.Name = "label2";
      this.label2.Size = new Size(77, 13);
      this.label2.TabIndex = 8;
      this.label2.Text = "Attribute Name";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new Point(6, 23);
      this.label1.Name = "label1";
      this.label1.Size = new Size(46, 13);
      this.label1.TabIndex = 7;
      this.label1.Text = "Pane ID";
      // 
      // nudPaneID
      // 
      this.nudPaneID.Location = new Point(6, 38);
      this.nudPaneID.Name = "nudPaneID";
      this.nudPaneID.Size = new Size(64, 20);
      this.nudPaneID.TabIndex = 6;
      // 
      // tbColor
      // 
      this.tbColor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
      this.tbColor.Location = new Point(391, 37);
      this.tbColor.Name = "tbColor";
      this.tbColor.ReadOnly = true;
      this.tbColor.Size = new Size(75, 20);
      this.tbColor.TabIndex = 5;
      // 
      // rbAxisRight
      // 
      this.rbAxisRight.AutoSize = true;
      this.rbAxisRight.Location = new Point(313, 38);
      this.rbAxisRight.Name = "rbAxisRight";
      this.rbAxisRight.Size = new Size(72, 17);
      this.rbAxisRight.TabIndex = 4;
      this.rbAxisRight.Text = "Axis Right";
      this.rbAxisRight.UseVisualStyleBackColor = true;
      // 
      // rbAxisLeft
      // 
      this.rbAxisLeft.AutoSize = true;
      this.rbAxisLeft.Checked = true;
      this.rbAxisLeft.Location = new Point(242, 38);
      this.rbAxisLeft.Name = "rbAxisLeft";
      this.rbAxisLeft.Size = new Size(65, 17);
      this.rbAxisLeft.TabIndex = 3;
      this.rbAxisLeft.TabStop = true;
      this.rbAxisLeft.Text = "Axis Left";
      this.rbAxisLeft.UseVisualStyleBackColor = true;
      // 
      // btnColor
      // 
      this.btnColor.Location = new Point(472, 35);
      this.btnColor.Name = "btnColor";
      this.btnColor.Size = new Size(75, 23);
      this.btnColor.TabIndex = 2;
      this.btnColor.Text = "Color....";
      this.btnColor.UseVisualStyleBackColor = true;
      this.btnColor.Click += new EventHandler(this.btnColor_Click);
      // 
      // cbInfoItem
      // 
      this.cbInfoItem.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cbInfoItem.FormattingEnabled = true;
      this.cbInfoItem.Location = new Point(76, 37);
      this.cbInfoItem.Name = "cbInfoItem";
      this.cbInfoItem.Size = new Size(160, 21);
      this.cbInfoItem.TabIndex = 0;
      // 
      // lvInfos
      // 
      this.lvInfos.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
      this.lvInfos.Columns.AddRange(new ColumnHeader[] {
        this.colPane,
        this.colAttrName,
        this.colAxisSide,
        this.colColor});
      this.lvInfos.FullRowSelect = true;
      this.lvInfos.HideSelection = false;
      this.lvInfos.Location = new Point(12, 111);
      this.lvInfos.MultiSelect = false;
      this.lvInfos.Name = "lvInfos";
      this.lvInfos.Size = new Size(519, 171);
      this.lvInfos.TabIndex = 1;
      this.lvInfos.UseCompatibleStateImageBehavior = false;
      this.lvInfos.View = View.Details;
      this.lvInfos.SelectedIndexChanged += new EventHandler(this.lvInfos_SelectedIndexChanged);
      // 
      // colPane
      // 
      this.colPane.Text = "Pane ID";
      // 
      // colAttrName
      // 
      this.colAttrName.Text = "Attribute Name";
      this.colAttrName.Width = 128;
      // 
      // colAxisSide
      // 
      this.colAxisSide.Text = "Axis Side";
      this.colAxisSide.Width = 93;
      // 
      // colColor
      // 
      this.colColor.Text = "Color";
      this.colColor.Width = 86;
      // 
      // btnAdd
      // 
      this.btnAdd.Location = new Point(12, 82);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new Size(75, 23);
      this.btnAdd.TabIndex = 6;
      this.btnAdd.Text = "Add";
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
      // 
      // btnRemove
      // 
      this.btnRemove.Location = new Point(114, 82);
      this.btnRemove.Name = "btnRemove";
      this.btnRemove.Size = new Size(75, 23);
      this.btnRemove.TabIndex = 7;
      this.btnRemove.Text = "Remove";
      this.btnRemove.UseVisualStyleBackColor = true;
      this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.btnOK.Location = new Point(12, 288);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(75, 23);
      this.btnOK.TabIndex = 8;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
      this.btnCancel.Location = new Point(114, 288);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 23);
      this.btnCancel.TabIndex = 9;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
      // 
      // btnUp
      // 
      this.btnUp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.btnUp.Location = new Point(537, 133);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new Size(37, 28);
      this.btnUp.TabIndex = 10;
      this.btnUp.Text = "UP";
      this.btnUp.UseVisualStyleBackColor = true;
      this.btnUp.Click += new EventHandler(this.btnUp_Click);
      // 
      // btnDown
      // 
      this.btnDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
      this.btnDown.Location = new Point(537, 167);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new Size(37, 28);
      this.btnDown.TabIndex = 11;
      this.btnDown.Text = "DOWN";
      this.btnDown.UseVisualStyleBackColor = true;
      this.btnDown.Click += new EventHandler(this.btnDown_Click);
      // 
      // InfoDiaOpts
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(586, 315);
      this.Controls.Add(this.btnDown);
      this.Controls.Add(this.btnUp);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnRemove);
      this.Controls.Add(this.btnAdd);
      this.Controls.Add(this.lvInfos);
      this.Controls.Add(this.groupBox1);
      this.Name = "InfoDiaOpts";
      this.ShowIcon = false;
      this.Text = "Info Diagramm Setup & Options";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((ISupportInitialize)(this.nudPaneID)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
