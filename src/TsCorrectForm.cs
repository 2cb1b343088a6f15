// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class TsCorrectForm : Form
  {
    public TsCorrectForm()
    {
    }
    public TrackTsCorrection Value() { return TrackTsCorrection.None; }
  }
}
