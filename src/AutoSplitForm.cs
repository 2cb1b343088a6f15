// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class AutoSplitForm : Form
  {
    public AutoSplitForm()
    {
    }
    public TimeSpan DeltaTime { get; set; }
    public bool AllTracks { get; set; }
  }
}
