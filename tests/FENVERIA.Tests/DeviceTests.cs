/*
 * Drives MainForm, the tool forms and WSG100Device against the device behind port WSG1000 (the
 * logger) and WSG1000-LOADER (its update loader), and checks what each job shows, saves or sends.
 * xUnit builds a new instance for every test, so the constructor gives each test its own temporary
 * directory as BaseDir and DirTK1 and clears the variables that name a log, screen image or
 * firmware output file; a test sets only the ones it needs. Helpers write a log file, open and
 * close MainForm on the logger port, and pump the message loop while waiting on a condition,
 * because the forms update through that loop. Tests that click while MainForm is open first wait
 * for the end of an NMEA burst.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static FENVERIA.Tests.Reflect;

namespace FENVERIA.Tests
{
  // The device jobs against the WSG-1000 stand-in (stubs/SerialPort.cs): port WSG1000 is the
  // logger, WSG1000-LOADER the logger in its firmware-update loader.
  public class DeviceTests : IDisposable
  {
    /// <summary>
    /// A GUID in the name keeps each test's files apart from every other test and run.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "fenveria-dev-" + Guid.NewGuid().ToString("N"));

    public DeviceTests()
    {
      Directory.CreateDirectory(dir);
      // Saved TK1 files land here, where the download test looks for them and Dispose deletes
      // them.
      OptionManager.SetVal("Main", "BaseDir", dir);
      OptionManager.SetVal("Main", "DirTK1", dir);
      // Environment variables are process-wide, so a value left by an earlier test would otherwise
      // feed this test's device.
      foreach (string v in new[] { "WSG1000_LOG", "WSG1000_SCREEN", "WSG1000_FIRMWARE_OUT" })
        Environment.SetEnvironmentVariable(v, null);
    }

    public void Dispose()
    {
      // Recursive, so the log, images and saved files go too.
      Directory.Delete(dir, true);
    }

    /// <summary>
    /// Handles pending messages every 10 ms until done holds or ms milliseconds pass, then checks
    /// done once more so a condition met at the deadline still counts. It returns false on timeout,
    /// which callers assert.
    /// </summary>
    private static bool Pump(Func<bool> done, int ms = 5000)
    {
      Stopwatch sw = Stopwatch.StartNew();
      while (!done() && sw.ElapsedMilliseconds < ms)
      {
        Application.DoEvents();
        Thread.Sleep(10);
      }
      return done();
    }

    private static string Fields(object o)
    {
      // Joins the values of every public field in the order reflection returns them, so two
      // objects of one type compare as strings field by field.
      return string.Join(",", o.GetType().GetFields().Select(f => f.GetValue(o)));
    }

    private static WSG100Device OpenDevice(int baud = 57600)
    {
      WSG100Device dev = new WSG100Device();
      dev.SetComPort("WSG1000", baud);
      Assert.True(dev.OpenDevice());
      return dev;
    }

    // A WSG1000_LOG file of 16-byte points: tracks of the given lengths, one point a second
    private string WriteLog(params int[] trackLengths)
    {
      // Each point takes 16 bytes: a ushort that is 1 on the first point of a track, a packed uint
      // time, int latitude, int longitude and a short altitude. Tracks follow one another, track
      // tr starting at 10+tr o'clock.
      string path = Path.Combine(dir, "log.bin");
      using (BinaryWriter w = new BinaryWriter(File.Create(path)))
      {
        for (int tr = 0; tr < trackLengths.Length; ++tr)
        {
          for (int i = 0; i < trackLengths[tr]; ++i)
          {
            DateTime t = new DateTime(2024, 5, 17, 10 + tr, 0, 0).AddSeconds(i);
            w.Write((ushort)(i == 0 ? 1 : 0));
            // Bits from 26 up hold the year less 2000, then month from 22, day from 17, hour from
            // 12, minute from 6, second from 0. For example, 2024-05-17 11:00:59 packs 24, 5, 17,
            // 11, 0 and 59.
            w.Write((uint)((t.Year - 2000) << 26 | t.Month << 22 | t.Day << 17 | t.Hour << 12 | t.Minute << 6 | t.Second));
            // In units of 1e-7 degrees: point 59 gives 481059000, read back as 48.1059; track 1
            // gives longitude 114999000, that is 11.4999, and altitude 559.
            w.Write(481000000 + 1000 * i);
            w.Write(115000000 - 1000 * tr);
            w.Write((short)(500 + i));
          }
        }
      }
      Environment.SetEnvironmentVariable("WSG1000_LOG", path);
      return path;
    }

    private static MainForm OpenMainForm()
    {
      MainForm mf = new MainForm();
      // Picks the logger port by value and opens it through the form's own handler, so the form
      // holds the connection until CloseMainForm.
      mf.Show();
      ((ComboBox)Get(mf, "cbComPort")).SelectedValue = "WSG1000";
      Click(mf, "BtnOpen_Click");
      return mf;
    }

    private static void CloseMainForm(MainForm mf)
    {
      // The port closes through the form's handler before disposal, as it does in use.
      Click(mf, "BtnClose_Click");
      mf.Dispose();
    }

    private static MainForm.TvNmeaEntry Node(MainForm mf, string key)
    {
      // Null, through the null-conditional, while no sentence with that key has arrived, so
      // callers can wait for the first one.
      return (MainForm.TvNmeaEntry)((TreeView)Get(mf, "tvNmea")).Nodes[key]?.Tag;
    }

    // Waits for the end of the next NMEA burst ($IISMD is its last sentence), so that a click
    // does not meet the tree update of a burst
    private static DateTime NextBurst(MainForm mf)
    {
      // With no IISMD node yet, last is MinValue and the first IISMD ends the wait; inside the
      // lambda a missing node yields last, which is never greater, so waiting goes on. Fails after
      // 3 s.
      DateTime last = Node(mf, "IISMD")?.updated ?? DateTime.MinValue;
      Assert.True(Pump(() => (Node(mf, "IISMD")?.updated ?? last) > last, 3000));
      return Node(mf, "IISMD").updated;
    }

    [Fact]
    public void OpenShowsDeviceInfo()
    {
      WriteLog(3);
      MainForm mf = OpenMainForm();
      try
      {
        Assert.False(((Button)Get(mf, "btnOpen")).Enabled);
        Assert.Equal("C315", ((TextBox)Get(mf, "tbInfoMemoryID")).Text);
        Assert.Equal("3", ((TextBox)Get(mf, "tbInfoUsed")).Text);
        // 2097152 bytes at 16 bytes a point give 131072 points, formatted with group separators.
        Assert.Equal((2097152 / 16).ToString("#,0"), ((TextBox)Get(mf, "tbInfoCapacity")).Text);
        Assert.Equal("100000001", ((TextBox)Get(mf, "tbInfoSerial")).Text);
        Assert.Equal("2.0", ((TextBox)Get(mf, "tbInfoLogVersion")).Text);
      }
      finally
      {
        CloseMainForm(mf);
      }
    }

    [Fact]
    public void SetNameIsReadBack()
    {
      MainForm mf = OpenMainForm();
      try
      {
        // Waiting for the burst's end keeps the write and read-back out of the tree update.
        NextBurst(mf);
        ((TextBox)Get(mf, "tbInfoDevice")).Text = "Rider";
        Click(mf, "BtnSetDeviceName_Click");
        // The box shows the name read back after the write
        Assert.EndsWith("Ready.", ((ToolStripStatusLabel)Get(mf, "labStatus")).Text);
        Assert.Equal("Rider", ((TextBox)Get(mf, "tbInfoDevice")).Text);
      }
      finally
      {
        CloseMainForm(mf);
      }
    }

    [Fact]
    public void NmeaReachesTreeAndDisabledSentenceAnswersPoll()
    {
      WriteLog(2);
      MainForm mf = OpenMainForm();
      try
      {
        NextBurst(mf);
        string rmc = Node(mf, "GPRMC").msg;
        Assert.True(NMEA.IsValidPacket(rmc));
        // 4806.00600 is 48° 6.006′, that is 48.1001°, the log's second point (481001000);
        // 01130.00000 is 11° 30′, the 11.5° of track 0.
        Assert.Contains(",A,4806.00600,N,01130.00000,E,", rmc);
        // Pages of a multi-page GSV sit as child nodes such as GPGSV2 under GPGSV.
        Assert.NotNull(((TreeView)Get(mf, "tvNmea")).Nodes["GPGSV"].Nodes["GPGSV2"]);

        // Switch ZDA off: it stops coming with the bursts, and a poll still brings one
        ((TreeView)Get(mf, "tvNmea")).SelectedNode = ((TreeView)Get(mf, "tvNmea")).Nodes["GPZDA"];
        // Acts on the selected node, so the selection is set first.
        Click(mf, "DisableTemporary_Click");
        NextBurst(mf);
        DateTime zda = Node(mf, "GPZDA").updated;
        // A second full burst with an unchanged ZDA time shows ZDA no longer comes with the
        // bursts.
        NextBurst(mf);
        Assert.Equal(zda, Node(mf, "GPZDA").updated);
        Click(mf, "PollNMEA_Click");
        Assert.True(Pump(() => Node(mf, "GPZDA").updated > zda, 500));
        Assert.True(NMEA.IsValidPacket(Node(mf, "GPZDA").msg));
      }
      finally
      {
        CloseMainForm(mf);
      }
    }

    [Fact]
    public void TrackLogDownloadsIsSavedAsTk1AndClearEmptiesIt()
    {
      // Two tracks of 200 and 60 points; the second starts at 11:00, so its point 59 is at
      // 11:00:59.
      WriteLog(200, 60);
      WSG100Device dev = OpenDevice();
      TrackForm tf = new TrackForm(dev);
      try
      {
        List<string> boxes = Boxes(() => Click(tf, "BtnReadFromDevice_Click"));
        TrackSet ts = (TrackSet)Get(tf, "ts");
        Assert.Equal(new[] { 200, 60 }, new[] { ts[0].TrackPoints.Count, ts[ts.Count - 1].TrackPoints.Count });
        TrackPoint last = ts[1].TrackPoints[59];
        Assert.Equal(new DateTime(2024, 5, 17, 11, 0, 59), last.dateTime);
        Assert.Equal(48.1059, last.pos.LatDeg(), 6);
        Assert.Equal(11.4999, last.pos.LngDeg(), 6);
        Assert.Equal(559, last.altitude);
        Assert.StartsWith("Success: saved device data to TK1 file", Assert.Single(boxes));
        // The name comes from the track set, in the DirTK1 the constructor set.
        string tk1 = Path.Combine(dir, ts.DefaultFileBaseName() + ".tk1");
        TrackSet saved = FileTK1.Decode(File.ReadAllBytes(tk1));
        Assert.Equal(2, saved.Count);
        Assert.Equal(60, saved[1].TrackPoints.Count);
        Assert.Equal(new[] { "1.000", "1.230" }, new[] { saved[0].HwVersion, saved[0].SwVersion });

        // Clear (answered Yes), then the logger is empty
        Assert.Single(Boxes(() => Click(tf, "BtnClearDataOnDevice_Click")));
        // After Clear, a read finds no data and leaves the grid empty.
        boxes = Boxes(() => Click(tf, "BtnReadFromDevice_Click"));
        Assert.Equal("No log data available on device!", Assert.Single(boxes));
        Assert.Equal(0, ((DataGridView)Get(tf, "dgvTrack")).RowCount);
        Click(tf, "mbDeleteCurrentTrack_Click");
        Assert.Equal(0, dev.ReadDeviceInfo().logUsed);
      }
      finally
      {
        tf.Dispose();
        dev.CloseDevice();
      }
    }

    // The rows of PoiForm's waypoint list
    private static string[] PoiRows(PoiForm pf)
    {
      // Each row is its subitem texts joined with "|": index, latitude and longitude with seven
      // decimals, altitude, name and symbol.
      return ((ListView)Get(pf, "lvPois")).Items.Cast<ListViewItem>()
        .Select(it => string.Join("|", it.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(si => si.Text))).ToArray();
    }

    [Fact]
    public void WaypointsAreWrittenAndReadBackThroughPoiForm()
    {
      MainForm mf = OpenMainForm();
      // MainForm's own device object, so both forms share its open connection with the NMEA
      // bursts.
      WSG100Device dev = (WSG100Device)Get(mf, "wsg1000");
      PoiForm write = new PoiForm(dev), read = new PoiForm(dev);
      try
      {
        List<TKPoi> pois = new List<TKPoi>
        {
          new TKPoi { pos = new Position(48.1234567, 11.5), altitude = 520, symbol = 3, name = "Home" },
          new TKPoi { pos = new Position(-33.5, -70.25), altitude = 12, symbol = 0, name = "Far away" }
        };
        Call(write, "SetPois", pois);
        NextBurst(mf);
        Click(write, "btnWriteToDevice_Click");
        Assert.EndsWith("Ready.", ((ToolStripStatusLabel)Get(write, "labStatus")).Text);
        NextBurst(mf);
        Click(read, "btnReadFromDevice_Click");
        Assert.Equal(new[] { "0|48.1234567|11.5000000|520|Home|3", "1|-33.5000000|-70.2500000|12|Far away|0" }, PoiRows(read));
      }
      finally
      {
        write.Dispose();
        read.Dispose();
        CloseMainForm(mf);
      }
    }

    [Fact]
    public void ScreenDumpMatchesScreenImage()
    {
      string png = Path.Combine(dir, "screen.png");
      // A 120×160 white image with one black rectangle and one dark blue ellipse.
      using (Bitmap bmp = new Bitmap(120, 160))
      {
        using (Graphics g = Graphics.FromImage(bmp))
        {
          g.Clear(Color.White);
          g.FillRectangle(Brushes.Black, 10, 20, 37, 50);
          g.FillEllipse(Brushes.DarkBlue, 60, 90, 50, 60);
        }
        bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
      }
      // The device serves this image as its screen.
      Environment.SetEnvironmentVariable("WSG1000_SCREEN", png);
      OptionManager.SetVal("ScreenDumpForm", "PictureWidth", 120);
      // The picture width is set before the tool is created.
      WSG100Device dev = OpenDevice();
      ScreenDumpTool sd = new ScreenDumpTool(dev);
      try
      {
        sd.Show();
        Click(sd, "BtnScreenDump_Click");
        Bitmap got = (Bitmap)Get(sd, "curImage");
        using (Bitmap want = new Bitmap(png))
        {
          for (int y = 0; y < 160; ++y)
            for (int x = 0; x < 120; ++x)
              Assert.Equal(want.GetPixel(x, y).GetBrightness() < 0.5f ? Color.FromArgb(170, 170, 170).ToArgb() : Color.White.ToArgb(), got.GetPixel(x, y).ToArgb());
        }
        // The size chosen after the image has been shown
        sd.Refresh();
        ((RadioButton)Get(sd, "rbSize180x240")).Checked = true;
        // Choosing 180×240 after display rescales the shown image to 1.5 times 120×160.
        Assert.Equal(new Size(180, 240), ((PictureBox)Get(sd, "pbScreenDump")).Image.Size);
      }
      finally
      {
        sd.Dispose();
        dev.CloseDevice();
      }
    }

    // Over the main window, as its menu opens the tool. While the UI thread is busy, a burst's
    // tree update waits for it, and the device's answers must still arrive
    [Fact]
    public void SbasSettingsAreWrittenAndReadBackThroughSbasForm()
    {
      MainForm mf = OpenMainForm();
      WSG100Device dev = (WSG100Device)Get(mf, "wsg1000");
      SbasForm write = new SbasForm(dev), read = new SbasForm(dev);
      try
      {
        // Sets the form's config object itself, not its controls.
        SBAS_Config cfg = (SBAS_Config)Get(write, "cfg");
        cfg.sbasEnabled = cfg.useGEOs = cfg.useIntegrityInformation = true;
        cfg.sbasChannels = 2;
        cfg.scanmode = SBAS_Prn.PRN120 | SBAS_Prn.PRN124 | SBAS_Prn.PRN126 | SBAS_Prn.PRN131;
        string written = Fields(cfg);
        Thread.Sleep(1500);
        // After a pause while the bursts go on, a direct read must still get the device's answer.
        Assert.True(dev.ReadSBAS(out SBAS_Config _));
        Click(write, "btnWriteToDevice_Click");
        Assert.EndsWith("Ready.", ((ToolStripStatusLabel)Get(write, "labStatus")).Text);
        Click(read, "btnReadFromDevice_Click");
        Assert.Equal(written, Fields(Get(read, "cfg")));
      }
      finally
      {
        write.Dispose();
        read.Dispose();
        CloseMainForm(mf);
      }
    }

    // The values a form's NumericUpDowns and CheckBoxes show (a checked box as 1), by field name
    private static Dictionary<string, decimal> Values(Form f, IEnumerable<string> names)
    {
      // A box's text parses as decimal in the current culture, for example "-100" for
      // nudFixedAltitude.
      return names.ToDictionary(n => n, n => Get(f, n) is CheckBox cb ? (cb.Checked ? 1 : 0) : decimal.Parse(((Control)Get(f, n)).Text));
    }

    // Sets the controls of a settings form as MainForm creates it with its device (numbers typed
    // into the boxes, not yet confirmed), writes them with its Write-to-device handler and reads
    // them into a fresh form with Read-from-device
    private static void SettingsAreWrittenAndReadBack(Func<WSG100Device, Form> create, Dictionary<string, decimal> values)
    {
      MainForm mf = OpenMainForm();
      WSG100Device dev = (WSG100Device)Get(mf, "wsg1000");
      // Two forms on one device: one writes and a fresh one reads, so the read-back cannot come
      // from the writing form's own state.
      Form write = create(dev), read = create(dev);
      try
      {
        foreach (KeyValuePair<string, decimal> kv in values)
        {
          if (Get(write, kv.Key) is CheckBox cb)
            cb.Checked = kv.Value != 0;
          else
          {
            // As a key press does: the box's text and the mark of a user edit
            ((NumericUpDown)Get(write, kv.Key)).Controls.OfType<TextBox>().Single().Text = kv.Value.ToString();
            typeof(UpDownBase).GetProperty("UserEdit", Any).SetValue(Get(write, kv.Key), true);
          }
        }
        // The fresh form must show other values first, or the final comparison could pass without
        // any write.
        Assert.NotEqual(values, Values(read, values.Keys));
        NextBurst(mf);
        Click(write, "btnWriteToDevice_Click");
        Assert.EndsWith("Ready.", ((ToolStripStatusLabel)Get(write, "labStatus")).Text);
        NextBurst(mf);
        Click(read, "btnReadFromDevice_Click");
        // Compared as key/value pairs, so every control must match.
        Assert.Equal(values, Values(read, values.Keys));
      }
      finally
      {
        write.Dispose();
        read.Dispose();
        CloseMainForm(mf);
      }
    }

    [Fact]
    public void Nav2SettingsAreWrittenAndReadBackThroughNavSetForm()
    {
      // Eighteen NAV2 settings: two boxes checked, the rest numbers including a negative fixed
      // altitude.
      SettingsAreWrittenAndReadBack(dev => new NavSetForm(dev), new Dictionary<string, decimal>
      {
        { "cbRaimCheck", 1 }, { "cbAlmanachNav", 1 }, { "nudPlatform", 3 }, { "nudFixMode", 2 },
        { "nudFixedAltitude", -100 }, { "nudMinSVInitial", 4 }, { "nudMinSVs", 5 }, { "nudMaxSVs", 12 },
        { "nudMinCN0Initial", 25 }, { "nudMinCN0After", 10 }, { "nudMinELE", 7 }, { "nudPdop", 20 },
        { "nudTdop", 15 }, { "nudPacc", 50 }, { "nudTacc", 200 }, { "nudStaticThres", 3 }, { "nudDgpsto", 30 },
        { "nudMaxDR", 6 }
      });
    }

    [Fact]
    public void UserLogSettingsAreWrittenAndReadBackThroughLogForm()
    {
      // Thirteen logging settings, with speeds and times rising across the low, mid and high
      // bands.
      SettingsAreWrittenAndReadBack(dev => new LogForm(dev), new Dictionary<string, decimal>
      {
        { "nudMode", 2 }, { "nudSpeedMin", 3 }, { "nudSpeedLow", 15 }, { "nudSpeedMid", 40 }, { "nudSpeedHigh", 90 },
        { "nudSpeedMax", 150 }, { "nudTimeMinLow", 2 }, { "nudTimeLowMid", 4 }, { "nudTimeMidHigh", 8 },
        { "nudTimeHighMax", 16 }, { "nudDegrees", 11 }, { "nudSeconds", 10 }, { "nudMeters", 25 }
      });
    }

    [Fact]
    public void CommandTypedInCommandToolGetsItsReply()
    {
      MainForm mf = OpenMainForm();
      CommandTool ct = new CommandTool((WSG100Device)Get(mf, "wsg1000"));
      try
      {
        ct.Show();
        NextBurst(mf);
        Click(ct, "btnEnterCommandMode_Click");
        // Only in command mode does the tool send typed lines.
        Assert.Equal("Command mode", ((ToolStripStatusLabel)Get(ct, "labStatus")).Text);
        ((TextBox)Get(ct, "tbCommand")).Text = "@AL,8,2";
        Click(ct, "btnSend_Click");
        TextBox output = (TextBox)Get(ct, "tbOutput");
        Assert.True(Pump(() => output.Lines.Length > 2, 2000));
        // The echo of the command marked "> ", the device's reply, then the empty line after the
        // final line break.
        Assert.Equal(new[] { "> @AL,8,2", "@AL,8,2,1.23", "" }, output.Lines);
      }
      finally
      {
        Click(ct, "btnClose_Click");
        ct.Dispose();
        CloseMainForm(mf);
      }
    }

    /// <summary>
    /// Selects the port by item, as the list holds port names, and opens it through the form.
    /// </summary>
    private static FirmwareUpdateForm OpenFirmwareForm(string port)
    {
      FirmwareUpdateForm fw = new FirmwareUpdateForm();
      fw.Show();
      ((ComboBox)Get(fw, "cbComPort")).SelectedItem = port;
      Click(fw, "btnOpenComPort_Click");
      return fw;
    }

    [Fact]
    public void FirmwareUploadsByteForByte()
    {
      // 300 bytes: two full blocks and a short one, which XMODEM pads with 0xFF
      byte[] firmware = Enumerable.Range(0, 300).Select(i => (byte)(i * 7 + 1)).ToArray();
      // 300 bytes fill three 128-byte blocks, 384 bytes, so 84 bytes of 0xFF pad the last one.
      string bin = Path.Combine(dir, "fw.bin"), received = Path.Combine(dir, "received.bin");
      File.WriteAllBytes(bin, firmware);
      Environment.SetEnvironmentVariable("WSG1000_FIRMWARE_OUT", received);
      FirmwareUpdateForm fw = OpenFirmwareForm("WSG1000-LOADER");
      try
      {
        ((TextBox)Get(fw, "tbFirmwareFile")).Text = bin;
        // Start enables only once the form has taken the file; wait up to 2 s.
        Assert.True(Pump(() => ((Button)Get(fw, "btnStartUpdate")).Enabled, 2000));
        Click(fw, "btnStartUpdate_Click");
        TextBox status = (TextBox)Get(fw, "tbStatus");
        // Stops at either outcome, so a failure shows its error text in the assert below.
        Assert.True(Pump(() => status.Text.EndsWith("Finished.") || status.Text.Contains("ERROR"), 5000));
        Assert.Equal("Updating firmware... Finished.", status.Text);
        Assert.Equal(firmware.Concat(Enumerable.Repeat((byte)0xFF, 84)), File.ReadAllBytes(received));
      }
      finally
      {
        fw.Dispose();
      }
    }

    [Fact]
    public void FirmwareFormOnNormalPortSaysNotInUpdateMode()
    {
      // On the logger port rather than the loader, the form must report that the device is not in
      // update mode.
      FirmwareUpdateForm fw = OpenFirmwareForm("WSG1000");
      try
      {
        TextBox status = (TextBox)Get(fw, "tbStatus");
        Assert.True(Pump(() => status.Text.Length > 0, 3000));
        Assert.Equal("ERROR: device is not in update mode!", status.Text);
      }
      finally
      {
        fw.Dispose();
      }
    }
  }
}
