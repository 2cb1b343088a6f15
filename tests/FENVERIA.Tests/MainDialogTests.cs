/*
 * Drives the program's entry point and several dialogs through reflection, with files in a
 * temporary folder for each test. The tests cover Program.Main run with a settings file, sorting,
 * saving and deleting in the waypoint dialog, the file reads and writes of the log and navigation
 * settings dialogs, and the release-notes and about texts. Private fields and handlers are reached
 * with the Reflect helpers, and every dialog that needs a device gets a new WSG100Device.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static FENVERIA.Tests.Reflect;

namespace FENVERIA.Tests
{
  public class MainDialogTests : IDisposable
  {
    readonly string dir = Path.Combine(Path.GetTempPath(), "fenveria-main-" + Guid.NewGuid().ToString("N"));

    public MainDialogTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }


    [Fact]
    public void ProgramReadsSettingsFileAtStartAndWritesItAtExit()
    {
      // The settings file holds only BaseDir. The program is expected to create a GPX folder under
      // it and write DirGPX back at exit.
      string cfg = Path.Combine(dir, "fenveria.cfg"), tmx = Path.Combine(dir, "TMX");
      OptionManager om = new OptionManager();
      om.SetValue("Main", "BaseDir", tmx);
      om.Save(cfg);
      // Closes the main window once its message loop runs idle.
      EventHandler close = (s, e) => { foreach (Form f in Application.OpenForms) if (f is MainForm) { f.Close(); break; } };
      // Only the closing of MainForm lets Main return here, so this handler is what ends the run.
      Application.Idle += close;
      try
      {
        // A path starting with '/' must follow "/cfg=" (CmdArgParser reads "/x" as a switch).
        typeof(MainForm).Assembly.GetType("FENVERIA.Program").GetMethod("Main", Any)
          .Invoke(null, new object[] { new string[] { "/cfg=" + cfg } });
      }
      finally
      {
        // Both are undone in finally, so that a failed run leaves neither the handler nor the
        // static config path behind for later tests.
        Application.Idle -= close;
        OptionManager.ConfigFile = null;
      }
      // The base folder came from the file; the folders made under it were saved back to it.
      om = new OptionManager();
      // A fresh OptionManager reads the file as it was saved at exit.
      Assert.True(om.Read(cfg));
      Assert.Equal(Path.Combine(tmx, "GPX"), om.GetValue("Main", "DirGPX", ""));
      Assert.True(Directory.Exists(Path.Combine(tmx, "GPX")));
    }

    [Fact]
    public void WaypointsFromTk4SortedAndSavedAsGpxReadBackTheSame()
    {
      string tk4 = Path.Combine(dir, "in.tk4"), gpx = Path.Combine(dir, "out.gpx");
      // Two records in file order, Alpha in the north and Bravo in the south.
      File.WriteAllText(tk4, "@AL,10,1,47.5000000,8.2500000,420,3,Alpha\r\n@AL,10,1,-33.9000000,151.2000000,12,7,Bravo\r\n");
      using (PoiForm pf = new PoiForm(new WSG100Device()))
      {
        pf.Show();
        ListView lv = Get<ListView>(pf, "lvPois");
        Assert.True((bool)Call(pf, "ReadFromFile", tk4));
        // Sorting on latitude puts Bravo (-33.9) above Alpha (47.5), so the order is ascending;
        // sub-item 4 holds the name.
        Call(pf, "lvPois_ColumnClick", lv, new ColumnClickEventArgs(1));   // latitude
        Assert.Equal("Bravo", lv.Items[0].SubItems[4].Text);
        // The GPX is written in the order shown, Bravo then Alpha.
        Assert.True((bool)Call(pf, "SaveToFile", gpx));
        Call(pf, "lvPois_ColumnClick", lv, new ColumnClickEventArgs(4));   // name
        Assert.Equal("Alpha", lv.Items[0].SubItems[4].Text);
        lv.Items[0].Selected = true;
        // The handler removes the selected row, which is Alpha after the name sort, so only Bravo
        // is left, and its Tag holds its TKPoi.
        Call(pf, "btnDelete_Click", pf, EventArgs.Empty);
        Assert.Equal("Bravo", ((TKPoi)((ListViewItem)Assert.Single(lv.Items)).Tag).name);
        pf.Close();
      }
      List<TKPoi> want = FileTK4.Decode(File.ReadAllBytes(tk4)), got;
      // Reversing turns the file order Alpha, Bravo into the saved order; the deletion came after
      // the save, so it does not show in the GPX.
      want.Reverse();   // saved in the latitude order shown
      using (Stream fs = File.OpenRead(gpx))
        got = FileGPX.GetWaypoints(fs);
      Assert.Equal(want.Count, got.Count);
      for (int i = 0; i < want.Count; i++)
      {
        Assert.Equal(want[i].name, got[i].name);
        Assert.Equal(want[i].pos.LatDeg(), got[i].pos.LatDeg(), 6);
        Assert.Equal(want[i].pos.LngDeg(), got[i].pos.LngDeg(), 6);
        Assert.Equal(want[i].altitude, got[i].altitude);
        Assert.Equal(want[i].symbol, got[i].symbol);
      }
    }

    [Fact]
    public void UserLogSettingsFileWrittenAndReadBackAndKeptInOptions()
    {
      string path = Path.Combine(dir, "log.uls");
      // Removing the section makes each new dialog start from its defaults, such as 200 for
      // nudSpeedMax.
      OptionManager.Opts().RemoveSection(UserLogSettings.OmSectionName);
      using (LogForm lf = new LogForm(new WSG100Device()))
      {
        Assert.Equal(200m, Get<NumericUpDown>(lf, "nudSpeedMax").Value);   // default
        Get<NumericUpDown>(lf, "nudSpeedMax").Value = 150;
        Get<NumericUpDown>(lf, "nudMeters").Value = 35;
        // SaveToFile writes only the file: the next dialog still shows the default 200.
        Assert.True((bool)Call(lf, "SaveToFile", path));
      }
      using (LogForm lf = new LogForm(new WSG100Device()))
      {
        Assert.Equal(200m, Get<NumericUpDown>(lf, "nudSpeedMax").Value);
        Assert.True((bool)Call(lf, "ReadFromFile", path));
        Assert.Equal(150m, Get<NumericUpDown>(lf, "nudSpeedMax").Value);
        Assert.Equal(35m, Get<NumericUpDown>(lf, "nudMeters").Value);
        // A file that does not exist gives false.
        Assert.False((bool)Call(lf, "ReadFromFile", Path.Combine(dir, "missing.uls")));
        // The third dialog expects 150, so showing and closing this one after the read is what
        // puts the values into the options.
        lf.Show();
        lf.Close();
      }
      using (LogForm lf = new LogForm(new WSG100Device()))
        Assert.Equal(150m, Get<NumericUpDown>(lf, "nudSpeedMax").Value);
    }

    // A hand-edited navigation settings file (platform 9, max. SVs 40) is a failed read
    [Fact]
    public void NavSettingsFileWithValuesOutOfRangeIsNotTaken()
    {
      string path = Path.Combine(dir, "hand.nav");
      OptionManager om = new OptionManager("NAV2_Settings");
      om.SetValue("NAV2", "platform", 9);
      om.SetValue("NAV2", "maxSVs", 40);
      om.Save(path);
      using (NavSetForm nf = new NavSetForm(new WSG100Device()))
      {
        // The read is refused, and the dialog's cfg keeps platform 1 instead of taking 9.
        Assert.False((bool)Call(nf, "ReadFromFile", path));
        Assert.Equal(1, Get<NAV2_Config>(nf, "cfg").platform);
      }
    }

    [Fact]
    public void ReleaseNotesAndAboutShowTheirText()
    {
      using (ReleaseNotesForm rf = new ReleaseNotesForm())
      {
        Assert.StartsWith("FENVERIA release notes", Properties.Resources.ReleaseNotes);
        Assert.Equal(Properties.Resources.ReleaseNotes, Get<TextBox>(rf, "tbNotes").Text);
      }
      using (AboutForm af = new AboutForm())
      {
        Assert.Equal("FENVERIA", Get<Label>(af, "labName").Text);
        // The version label must be four dot-separated numbers.
        Assert.Matches(@"^Version \d+\.\d+\.\d+\.\d+$", Get<Label>(af, "labVersion").Text);
      }
    }
  }
}
