// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class PhotoTag : Form
  {
    public PhotoTag(Track track, string trackFile, string kmzFileName, bool interactive)
    {
    }
  }
}
