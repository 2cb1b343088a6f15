// SKELETON: to be written
using System;
using System.Windows.Forms;

namespace FENVERIA
{
  public class TrackOpenFileDialog : UserControl
  {
    public string FileDlgInitialDirectory { get; set; }
    public string FileDlgFilter { get; set; }
    public int FileDlgFilterIndex { get; set; }
    public bool FileDlgCheckFileExists { get; set; }
    public string FileDlgCaption { get; set; }
    public FileDialog MSDialog { get { return null; } }
    public DialogResult ShowDialog(IWin32Window owner) { return DialogResult.Cancel; }
  }
}
