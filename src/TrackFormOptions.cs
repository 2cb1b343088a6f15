// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class TrackFormOptions : Form
  {
    public TrackFormOptions()
    {
    }
    public TrackFormOpts TrackFormOpts() { return new TrackFormOpts(); }
  }
}
