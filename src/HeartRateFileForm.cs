// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class HeartRateFileForm : Form
  {
    public HeartRateFileForm(Track track)
    {
    }
    public List<HeartRateElem> HeartRateData() { return null; }
    public HeartRateAdjustMode AdjustMode() { return HeartRateAdjustMode.None; }
    public int AdjustModeTrackpoint() { return 0; }
    public HeartRateAssignMode AssignMode() { return HeartRateAssignMode.None; }
  }
}
