/*
 * Fetches a screen image from a device, shows it at a chosen width, and saves it to a file or
 * copies it to the clipboard. curImage holds the image as fetched. The picture box shows either
 * that same object (width 120) or a resized copy, so every disposal first checks which one is
 * displayed. RbCheck stores the chosen width under ScreenDumpForm/PictureWidth, and the
 * constructor and SetImage read it back. During a fetch, progress arrives through an event that is
 * subscribed only around GetScreen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

namespace FENVERIA
{
  public partial class ScreenDumpTool : Form
  {
    private WSG100Device evmetix;
    /// <summary>
    /// Owned by this form. It is disposed when it is replaced or when Close Tool is chosen.
    /// </summary>
    private Image curImage;

    public ScreenDumpTool(WSG100Device wd)
    {
      InitializeComponent();

      evmetix = wd;
      curImage = null;

      tsProgressBar.Minimum = 0;
      tsProgressBar.Maximum = 0;
      tsProgressBar.Value = 0;

      // Text is filled before a radio button is checked because checking fires RbCheck, which in
      // manual mode parses this box. Any width other than the four presets selects manual mode,
      // for example 300.
      int picWidth = OptionManager.GetVal("ScreenDumpForm", "PictureWidth", 120);
      tbManualWidth.Text = picWidth.ToString();
      if (picWidth == 120)
        rbOriginalSize.Checked = true;
      else if (picWidth == 180)
        rbSize180x240.Checked = true;
      else if (picWidth == 240)
        rbSize240x320.Checked = true;
      else if (picWidth == 480)
        rbSize480x640.Checked = true;
      else
        rbManualSize.Checked = true;
      
      // The device state is checked only here, so opening the device later does not enable the
      // menu item.
      readFromWGS1000ToolStripMenuItem.Enabled = evmetix.IsOpen();
      // No image is shown yet, so both items start disabled.
      saveAsToolStripMenuItem.Enabled = !(pbScreenDump.Image == null);
      pasteToClipboardToolStripMenuItem.Enabled = !(pbScreenDump.Image == null);

      SetImage();
    }

    /// <summary>
    /// A negative curItem starts a run with totalItems as the maximum, and curItem at or past
    /// totalItems clears the bar. With totalItems 100, the events -1, 0..99 and 100 fill the bar
    /// and then reset it. DoEvents repaints the bar while GetScreen blocks the UI thread.
    /// </summary>
    private void evmetix_screenDumpCallback(object sender, WSG100Device.ScreenDumpEventArg e)
    {
      if (e.curItem < 0)
      {
        tsProgressBar.Minimum = 0;
        tsProgressBar.Maximum = e.totalItems;
        tsProgressBar.Value = 0;
      }
      else if (e.curItem >= e.totalItems)
      {
        tsProgressBar.Value = 0;
      }
      else
      {
        tsProgressBar.Value = e.curItem;
      }
      Application.DoEvents();
    }

    // ---------------------------------------------------.
    // "Close": Remove tool window
    private void closeToolToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (curImage != null)
        curImage.Dispose();
      this.Close();
    }

    // ---------------------------------------------------.
    // "Screen dump":  Get current screen dump from WSG-1000 and display.
    private void BtnScreenDump_Click(object sender, EventArgs e)
    {
      // A resized copy is disposed here, while the fetched image itself is disposed through
      // curImage just below.
      if (pbScreenDump.Image != null && pbScreenDump.Image != curImage)
        pbScreenDump.Image.Dispose();
      pbScreenDump.Image = null;

      if (curImage != null)
        curImage.Dispose();
      // Unsubscribing afterwards keeps repeated reads from stacking handlers. If GetScreen returns
      // null, the display stays empty and the label keeps its previous text.
      evmetix.screenDumpCallback += new EventHandler<WSG100Device.ScreenDumpEventArg>(evmetix_screenDumpCallback);
      if((curImage = evmetix.GetScreen()) != null)
        SetImage();
      evmetix.screenDumpCallback -= evmetix_screenDumpCallback;

      saveAsToolStripMenuItem.Enabled = !(pbScreenDump.Image == null);
      pasteToClipboardToolStripMenuItem.Enabled = !(pbScreenDump.Image == null);
    }

    // ---------------------------------------------------.
    private void SetImage()
    {
      // At width 120 the fetched image is shown as is. Any other width shows a resized copy,
      // passing int.MaxValue as the second size argument.
      if (pbScreenDump.Image != null && pbScreenDump.Image != curImage)
        pbScreenDump.Image.Dispose();
      pbScreenDump.Image = null;
      if (curImage != null)
      {
        int picWidth = OptionManager.GetVal("ScreenDumpForm", "PictureWidth", 120);
        if (picWidth == 120)
          pbScreenDump.Image = curImage;
        else
          // A copy is resized: libgdiplus fails in RotateFlip on an image that has been drawn.
          using (Bitmap copy = new Bitmap(curImage))
            pbScreenDump.Image = Utils.ResizeImage(copy, picWidth, int.MaxValue, false);
      }

      if (pbScreenDump.Image != null)
        labPicInfo.Text = string.Format("Dimension: {0}x{1}",
          pbScreenDump.Image.Width, pbScreenDump.Image.Height);
      else
        labPicInfo.Text = "No screen dump image!";
    }

    // ---------------------------------------------------.
    // "Save as...":  Save displayed image to file.
    private void BtnScreenDumpSave_Click(object sender, EventArgs e)
    {
      if (pbScreenDump.Image == null)
      {
        MessageBox.Show("ERROR: no screen dump image available!");
        return;
      }
      // Tries the last save folder first, then Main/BaseDir, then the Personal folder.
      string initDir = OptionManager.GetVal("ScreenDumpForm", "SaveFileDir", "");
      if (initDir == "")
      {
        initDir = OptionManager.GetVal("Main", "BaseDir", "");
        if (initDir == "")
          initDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      }

      SaveFileDialog saveFileDialog1 = new SaveFileDialog();

      saveFileDialog1.InitialDirectory = initDir;
      saveFileDialog1.Filter = "BMP Files (*.bmp)|*.bmp" +
          "|JPG Files (*.jpg)|*.jpg" +
          "|PNG Files (*.png)|*.png" +
          "|TIFF Files (*.tiff)|*.tiff" +
          "|GIF Files (*.gif)|*.gif";
      saveFileDialog1.FilterIndex = 1;
      saveFileDialog1.RestoreDirectory = true;

      if (saveFileDialog1.ShowDialog() == DialogResult.OK)
      {
        // FilterIndex is 1-based, and the format follows the chosen filter rather than the file
        // name: index 3 with "x.bmp" writes PNG. Unmatched indexes keep JPEG.
        ImageFormat imgFmt = ImageFormat.Jpeg;
        if (saveFileDialog1.FilterIndex == 1)
          imgFmt = ImageFormat.Bmp;
        else if (saveFileDialog1.FilterIndex == 2)
          imgFmt = ImageFormat.Jpeg;
        else if (saveFileDialog1.FilterIndex == 3)
          imgFmt = ImageFormat.Png;
        else if (saveFileDialog1.FilterIndex == 4)
          imgFmt = ImageFormat.Tiff;
        else if (saveFileDialog1.FilterIndex == 5)
          imgFmt = ImageFormat.Gif;

        Stream fileStream;
        if ((fileStream = saveFileDialog1.OpenFile()) != null)
        {
          // Saves the displayed image, which is the resized copy when the width is not 120.
          pbScreenDump.Image.Save(fileStream, imgFmt);
          fileStream.Close();
          OptionManager.AddVal("ScreenDumpForm", "SaveFileDir", Path.GetDirectoryName(saveFileDialog1.FileName), 10);
        }
      }
    }

    // ---------------------------------------------------.
    // "Paste": Paste displayed image to Windows clipboard
    private void BtnScreenDumpToClipboard_Click(object sender, EventArgs e)
    {
      if (pbScreenDump.Image == null)
      {
        MessageBox.Show("ERROR: no screen dump image available!");
        return;
      }
      Clipboard.SetImage(pbScreenDump.Image);
    }

    // ---------------------------------------------------.
    // "Manual size" RETURN KEY: compute picture width
    private void tbManualWidth_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Enter applies the typed width. Setting Handled stops further handling of the key.
      if (e.KeyChar == '\r')
      {
        RbCheck(sender, EventArgs.Empty);
        e.Handled = true;
      }
    }

    // ---------------------------------------------------.
    private void RbCheck(object sender, EventArgs e)
    {
      // CheckedChanged fires on the button being unchecked as well as on the one being checked, so
      // this runs twice per switch, and both times it reads the now-checked button. Manual text
      // that does not parse, such as an empty box, leaves the stored width unchanged.
      int picWidth;
      if (rbManualSize.Checked)
      {
        if (!int.TryParse(tbManualWidth.Text, out picWidth))
          return;
      }
      else if (rbSize180x240.Checked)
        picWidth = 180;
      else if (rbSize240x320.Checked)
        picWidth = 240;
      else if (rbSize480x640.Checked)
        picWidth = 480;
      else
        picWidth = 120;

      // The width is stored before SetImage because SetImage reads it back from the options.
      OptionManager.SetVal("ScreenDumpForm", "PictureWidth", picWidth);
      SetImage();
    }
  }
}
