// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class PoiForm : Form
  {
    public PoiForm(WSG100Device device)
    {
    }
  }
}
