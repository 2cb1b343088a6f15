// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class LogForm : Form
  {
    public LogForm(WSG100Device device)
    {
    }
  }
}
