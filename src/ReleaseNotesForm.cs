// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class ReleaseNotesForm : Form
  {
    public ReleaseNotesForm()
    {
    }
  }
}
