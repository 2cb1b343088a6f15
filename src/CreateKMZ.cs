// SKELETON: to be written
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FENVERIA
{
  public class CreateKMZ : Form
  {
    public CreateKMZ(Track track, SortedDictionary<string, FileProp> photos, string fileName, bool interactive)
    {
    }
  }
}
