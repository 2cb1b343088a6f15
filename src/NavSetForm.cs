// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class NavSetForm : Form
  {
    public NavSetForm(WSG100Device device)
    {
    }
  }
}
