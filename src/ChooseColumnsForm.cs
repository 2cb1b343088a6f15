// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class ChooseColumnsForm : Form
  {
    public ChooseColumnsForm(TrackColList columns, bool autoHideColumns)
    {
    }
    public TrackColList TcList { get { return null; } }
    public bool AutoHideColumns { get { return false; } }
  }
}
