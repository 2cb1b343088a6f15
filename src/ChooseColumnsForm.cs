/*
 * Lets the user check, reorder and reset the track list columns in a checked list box. The
 * constructor fills the list from the caller's TrackColList plus every missing column type. Up and
 * Down move the selected entry, and Default refills the list from TrackColList.Default(). TcList
 * builds a fresh list from the final order and check marks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FENVERIA
{
  /// <summary>
  /// Modal dialog for the track list columns: the user checks the columns to show and orders
  /// them. After OK the caller reads TcList, which holds every column type in the chosen order,
  /// and AutoHideColumns.
  /// </summary>
  public class ChooseColumnsForm : Form
  {
    private IContainer components;
    private CheckedListBox clbColumns;
    private Button btnUp;
    private Button btnDown;
    private Button btnDefault;
    private CheckBox cbAutoHide;
    private Button btnOk;
    private Button btnCancel;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.clbColumns = new System.Windows.Forms.CheckedListBox();
      this.btnUp = new System.Windows.Forms.Button();
      this.btnDown = new System.Windows.Forms.Button();
      this.btnDefault = new System.Windows.Forms.Button();
      this.cbAutoHide = new System.Windows.Forms.CheckBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // clbColumns
      //
      this.clbColumns.FormattingEnabled = true;
      this.clbColumns.Location = new System.Drawing.Point(12, 12);
      this.clbColumns.Name = "clbColumns";
      this.clbColumns.Size = new System.Drawing.Size(160, 304);
      this.clbColumns.TabIndex = 0;
      //
      // btnUp
      //
      this.btnUp.Location = new System.Drawing.Point(180, 12);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new System.Drawing.Size(75, 23);
      this.btnUp.TabIndex = 1;
      this.btnUp.Text = "Up";
      this.btnUp.UseVisualStyleBackColor = true;
      this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
      //
      // btnDown
      //
      this.btnDown.Location = new System.Drawing.Point(180, 41);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new System.Drawing.Size(75, 23);
      this.btnDown.TabIndex = 2;
      this.btnDown.Text = "Down";
      this.btnDown.UseVisualStyleBackColor = true;
      this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
      //
      // btnDefault
      //
      this.btnDefault.Location = new System.Drawing.Point(180, 80);
      this.btnDefault.Name = "btnDefault";
      this.btnDefault.Size = new System.Drawing.Size(75, 23);
      this.btnDefault.TabIndex = 3;
      this.btnDefault.Text = "Default";
      this.btnDefault.UseVisualStyleBackColor = true;
      this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
      //
      // cbAutoHide
      //
      this.cbAutoHide.AutoSize = true;
      this.cbAutoHide.Location = new System.Drawing.Point(12, 324);
      this.cbAutoHide.Name = "cbAutoHide";
      this.cbAutoHide.Size = new System.Drawing.Size(240, 17);
      this.cbAutoHide.TabIndex = 4;
      this.cbAutoHide.Text = "Show only columns with data (ignores the checks)";
      this.cbAutoHide.UseVisualStyleBackColor = true;
      //
      // btnOk
      //
      this.btnOk.Location = new System.Drawing.Point(12, 350);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 23);
      this.btnOk.TabIndex = 5;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      //
      // btnCancel
      //
      this.btnCancel.Location = new System.Drawing.Point(180, 350);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 6;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      //
      // ChooseColumnsForm
      //
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(267, 385);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.cbAutoHide);
      this.Controls.Add(this.btnDefault);
      this.Controls.Add(this.btnDown);
      this.Controls.Add(this.btnUp);
      this.Controls.Add(this.clbColumns);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "ChooseColumnsForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Choose Columns";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    public ChooseColumnsForm(TrackColList columns, bool autoHideColumns)
    {
      InitializeComponent();
      FillList(columns);
      cbAutoHide.Checked = autoHideColumns;
    }

    /// <summary>
    /// The columns in list order, each checked as in the list.
    /// </summary>
    public TrackColList TcList
    {
      get
      {
        TrackColList ret = new TrackColList();
        for (int i = 0; i < clbColumns.Items.Count; i++)
        {
          // The check state is read from the box, not from the item's IsChecked, which keeps the
          // value from filling and is not updated when the user toggles an entry.
          ret.Add(((TrackCol)clbColumns.Items[i]).Type, clbColumns.GetItemChecked(i));
        }
        return ret;
      }
    }

    public bool AutoHideColumns
    {
      get { return cbAutoHide.Checked; }
    }

    // Lists the given columns in their order, then every known column type they lack, unchecked.
    private void FillList(TrackColList columns)
    {
      clbColumns.Items.Clear();
      foreach (TrackCol tc in columns)
      {
        clbColumns.Items.Add(new TrackCol(tc.Type, tc.IsChecked), tc.IsChecked);
      }
      foreach (TrackColType tct in TrackCol.Types)
      {
        if (!columns.Contains(tct))
        {
          clbColumns.Items.Add(new TrackCol(tct, false), false);
        }
      }
    }

    private void MoveSelected(int step)
    {
      int idx = clbColumns.SelectedIndex;
      int newIdx = idx + step;
      // Nothing happens when no entry is selected (idx is -1) or when the move would leave the
      // list; e.g. with 5 entries, Down on index 4 gives newIdx 5 and returns.
      if (idx < 0 || newIdx < 0 || newIdx >= clbColumns.Items.Count)
      {
        return;
      }
      object item = clbColumns.Items[idx];
      // Removing and re-inserting an entry drops its check mark, so it is saved here and restored
      // after the insert.
      bool isChecked = clbColumns.GetItemChecked(idx);
      clbColumns.Items.RemoveAt(idx);
      clbColumns.Items.Insert(newIdx, item);
      clbColumns.SetItemChecked(newIdx, isChecked);
      // Keeping the moved entry selected lets repeated clicks move it further.
      clbColumns.SelectedIndex = newIdx;
    }

    private void btnUp_Click(object sender, EventArgs e)
    {
      MoveSelected(-1);
    }

    private void btnDown_Click(object sender, EventArgs e)
    {
      MoveSelected(1);
    }

    private void btnDefault_Click(object sender, EventArgs e)
    {
      // Discards the user's order and checks but leaves the auto-hide box as it is.
      FillList(TrackColList.Default());
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
    }
  }
}
