using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static FENVERIA.Tests.Reflect;

namespace FENVERIA.Tests
{
  public class CoreTests
  {

    static double Num(string s)
    {
      return double.Parse(s, CultureInfo.InvariantCulture);
    }

    static byte[] Hex(string s)
    {
      return s.Split(' ').Select(h => Convert.ToByte(h, 16)).ToArray();
    }

    // UTM calculator: lat/lng to UTM and MGRS, and the UTM boxes back to lat/lng
    [Fact]
    public void UtmCalculatorConvertsToUtmMgrsAndBack()
    {
      using (UtmCalcForm f = new UtmCalcForm())
      {
        Get<TextBox>(f, "tbLat").Text = "48.858222";
        Get<TextBox>(f, "tbLng").Text = "2.2945";
        Call(f, "BtnToUTM_Click", f, EventArgs.Empty);
        // Krueger series on WGS84 gives E 448251.818, N 5411935.123; UTM.cs adds 0.5 m to both
        Assert.Equal("31U 0448252 5411936", Get<TextBox>(f, "tbUtmString").Text);
        Assert.InRange(Num(Get<TextBox>(f, "tbEasting").Text), 448252.2, 448252.4);
        Assert.InRange(Num(Get<TextBox>(f, "tbNorthing").Text), 5411935.5, 5411935.7);

        Call(f, "BtnToMGRS_Click", f, EventArgs.Empty);
        Assert.Equal("31U DQ 48252 11935", Get<TextBox>(f, "tbMgrsString").Text);

        Get<TextBox>(f, "tbLat").Text = "";
        Get<TextBox>(f, "tbLng").Text = "";
        Call(f, "BtnToLatLng_Click", f, EventArgs.Empty);
        // back within the half metre added on the way
        Assert.InRange(Coord.Parse(Get<TextBox>(f, "tbLat").Text).TotalDegrees - 48.858222, 0, 1e-5);
        Assert.InRange(Coord.Parse(Get<TextBox>(f, "tbLng").Text).TotalDegrees - 2.2945, 0, 1e-5);
      }
      // A southern MGRS reference reads back to its UTM northing, false northing included
      UTM south = new UTM(-33.8568, 151.2153), back;
      Assert.True(UTM.TryParse(south.ToString(UTM.UtmFormat.MGRS_Spacy), out back));
      Assert.InRange(back.Northing - south.Northing, -1, 1);
      // Four digits an axis are the leading digits of the offsets 34901 and 52289 (10 m)
      Assert.Equal("56HLH34905228", south.ToString(UTM.UtmFormat.MGRS, 4));
      Assert.True(UTM.TryParse("56HLH34905228", out back));
      Assert.Equal(new[] { 34900.0, 52280.0 }, new[] { back.MgrsEasting, back.MgrsNorthing });
    }

    // SBAS settings file: settings set on the form go to a .sbs file and come back on a new form
    [Fact]
    public void SbasSettingsFileRoundTrip()
    {
      string path = Path.Combine(Path.GetTempPath(), "fenveria-" + Guid.NewGuid().ToString("N") + ".sbs");
      try
      {
        using (SbasForm f = new SbasForm(new WSG100Device()))
        {
          Get<RadioButton>(f, "rbSBASEnabled").Checked = true;
          Get<RadioButton>(f, "rbChannels3").Checked = true;
          Get<CheckBox>(f, "cbUseGEOs").Checked = true;
          Call(f, "btnSetEGNOS_Click", f, EventArgs.Empty);
          Get<CheckBox>(f, "cbPrn135").Checked = true;
          Assert.True((bool)Call(f, "SaveToFile", path));
        }
        using (SbasForm f = new SbasForm(new WSG100Device()))
        {
          Assert.True((bool)Call(f, "ReadFromFile", path));
          Call(f, "UpdateFields");
          SBAS_Config cfg = Get<SBAS_Config>(f, "cfg");
          Assert.Equal(SBAS_Prn.PRN120 | SBAS_Prn.PRN124 | SBAS_Prn.PRN126 | SBAS_Prn.PRN131 | SBAS_Prn.PRN135, cfg.scanmode);
          Assert.True(cfg.sbasEnabled && cfg.useGEOs && !cfg.useDataInTestMode && !cfg.useDifferentialCorrections);
          Assert.Equal(3, cfg.sbasChannels);
          Assert.True(Get<CheckBox>(f, "cbPrn131").Checked && Get<CheckBox>(f, "cbPrn135").Checked);
          Assert.False(Get<CheckBox>(f, "cbPrn121").Checked || Get<CheckBox>(f, "cbAutoScan").Checked);
          Assert.True(Get<RadioButton>(f, "rbChannels3").Checked);
        }
      }
      finally
      {
        File.Delete(path);
      }
    }

    // GPX track to TK1 (all tracks, as the track tool saves) or TK2 (one track, as
    // SaveTracksAsFiles saves) and back through FileTK.Decode
    [Theory]
    [InlineData(1, -1)]
    [InlineData(2, 1)]
    public void GpxTrackRoundTripsThroughTk(int tk, int trIdx)
    {
      string gpx = "<?xml version=\"1.0\"?><gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\">"
        + "<wpt lat=\"48.1000000\" lon=\"11.5000010\"><time>2023-05-01T10:00:01Z</time></wpt>"
        + "<trk><trkseg>"
        + "<trkpt lat=\"48.1000000\" lon=\"11.5000000\"><ele>520</ele><time>2023-05-01T10:00:00Z</time></trkpt>"
        + "<trkpt lat=\"48.1000123\" lon=\"11.5000010\"><ele>521</ele><time>2023-05-01T10:00:01Z</time></trkpt>"
        + "</trkseg></trk><trk><trkseg>"
        + "<trkpt lat=\"-33.8567844\" lon=\"151.2152967\"><ele>-3</ele><time>2023-05-02T23:59:58Z</time></trkpt>"
        + "<trkpt lat=\"-33.8567000\" lon=\"151.2153000\"><ele>4</ele><time>2023-05-02T23:59:59Z</time></trkpt>"
        + "<trkpt lat=\"-33.8566000\" lon=\"151.2154000\"><ele>5</ele><time>2023-05-03T00:00:01Z</time></trkpt>"
        + "</trkseg></trk></gpx>";
      string path = Path.Combine(Path.GetTempPath(), "fenveria-" + Guid.NewGuid().ToString("N") + ".gpx");
      try
      {
        File.WriteAllText(path, gpx);
        List<string> errors, warnings;
        TrackSet ts = FileGPX.Decode(path, out errors, out warnings);
        Assert.Equal(2, ts.Count);
        ts[1].TimeZoneOffset = new TimeSpan(-3, -30, 0);

        MemoryStream ms = new MemoryStream();
        Assert.True(tk == 1 ? FileTK1.Encode(ms, ts, trIdx) : FileTK2.Encode(ms, ts, trIdx));
        TrackSet back = FileTK.Decode(new MemoryStream(ms.ToArray()));

        List<Track> expected = trIdx < 0 ? new List<Track> { ts[0], ts[1] } : new List<Track> { ts[trIdx] };
        Assert.Equal(expected.Count, back.Count);
        for (int t = 0; t < expected.Count; t++)
        {
          Assert.Equal(expected[t].Count, back[t].Count);
          // TK1 keeps no time zone
          Assert.Equal(tk == 2 ? expected[t].TimeZoneOffset : TimeSpan.Zero, back[t].TimeZoneOffset);
          for (int i = 0; i < expected[t].Count; i++)
          {
            TrackPoint a = expected[t][i], b = back[t][i];
            Assert.Equal(a.pos.LatDeg(), b.pos.LatDeg(), 7);
            Assert.Equal(a.pos.LngDeg(), b.pos.LngDeg(), 7);
            Assert.Equal(a.altitude, b.altitude);
            Assert.Equal(a.dateTime, b.dateTime);
            Assert.Equal(a.isWaypoint, b.isWaypoint);
          }
        }
        Assert.Equal(trIdx < 0, back[0][1].isWaypoint);
      }
      finally
      {
        File.Delete(path);
      }
    }

    // RingBuffer: a line comes out only when complete, without its '\n', also across the wrap
    [Fact]
    public void RingBufferKeepsPartialLineUntilComplete()
    {
      RingBuffer rb = new RingBuffer(8);
      foreach (byte b in Encoding.ASCII.GetBytes("AB\r\nCDE"))
        rb.Write(b);
      Assert.Equal("AB\r", rb.ReadLine());
      Assert.Null(rb.ReadLine());
      foreach (byte b in Encoding.ASCII.GetBytes("F\nG"))
        rb.Write(b);
      Assert.Equal("CDEF", rb.ReadLine());
      Assert.Equal(7, rb.Free);
    }

    // RingBuffer: binary reads and line reads take from the one buffer; a full buffer refuses bytes
    [Fact]
    public void RingBufferSharesBytesWithLinesAndStopsWhenFull()
    {
      RingBuffer rb = new RingBuffer(6);
      foreach (byte b in new byte[] { 0xB5, 0x62, (byte)'o', (byte)'k', (byte)'\n', (byte)'x', (byte)'y' })
        rb.Write(b);
      Assert.Equal(0, rb.Free);
      byte[] buf = new byte[4];
      Assert.Equal(2, rb.Read(buf, 1, 2));
      Assert.Equal(new byte[] { 0, 0xB5, 0x62, 0 }, buf);
      Assert.Equal("ok", rb.ReadLine());
      Assert.Equal(1, rb.Read(buf, 0, 4));
      Assert.Equal((byte)'x', buf[0]);
      Assert.Equal(0, rb.Read(buf, 0, 4));
      Assert.Equal(6, rb.Free);
    }

    // UBX: a CFG-NAV2 poll and a CFG-CFG frame, built with the payload taken at an offset
    [Theory]
    [InlineData("B5 62 06 1A 00 00 20 66")]
    [InlineData("B5 62 06 09 0C 00 00 00 00 00 FF FF FF FF 00 00 00 00 17 75")]
    public void UbxPacketMatchesReferenceFrame(string frame)
    {
      byte[] f = Hex(frame);
      Assert.Equal(f, UBX.CreatePacket(f[2], f[3], f, 6, f.Length - 8));
      Assert.True(UBX.IsValidPacket(f));
    }

    // UBX: damaged frames are refused
    [Theory]
    [InlineData("B5 62 06 16 08 00 01 07 03 00 00 00 00 00 2F D4")]  // checksum
    [InlineData("B5 62 06 16 08 00 01 07 03 00 00 00 00 2F D5")]     // one byte short
    [InlineData("B5 63 06 1A 00 00 20 66")]                          // sync
    public void UbxRefusesDamagedFrame(string frame)
    {
      Assert.False(UBX.IsValidPacket(Hex(frame)));
    }

    // TKPoi: the line format, its decode, and the waypoint file built from it
    [Fact]
    public void TkPoiEncodeDecodeRoundTrip()
    {
      TKPoi p = new TKPoi();
      p.pos = new Position(48.1234567, -11.7654321);
      p.altitude = 523.4;
      p.symbol = 17;
      p.name = "Alm 2";
      string line = p.Encode(false);
      Assert.Equal("@AL,10,1,48.1234567,-11.7654321,523,17,Alm 2", line);

      TKPoi q = new TKPoi();
      Assert.Equal(PoiDecodeResult.Ok, q.Decode(line));
      Assert.Equal(line, q.Encode(false));

      TKPoi unnamed = new TKPoi();
      Assert.Equal(PoiDecodeResult.Ok, unnamed.Decode("@AL,10,2,3,-1.5,2.25,-7,255,"));
      List<TKPoi> back = FileTK4.Decode(FileTK4.Encode(new List<TKPoi> { p, unnamed }, false));
      Assert.Equal(2, back.Count);
      Assert.Equal(line, back[0].Encode(false));
      Assert.Equal("@AL,10,1,-1.5000000,2.2500000,-7,255,Waypoint 1", back[1].Encode(false));
    }

    // Encode refuses a comma, a symbol outside 0..255 and, unless allowLongNames, a name over 19
    // characters; one refused waypoint fails the whole TK4 file
    [Theory]
    [InlineData("a,b", 0, true, false)]
    [InlineData("x", 256, false, false)]
    [InlineData("Twenty chars long!!", 0, false, true)]
    [InlineData("Twenty chars long!!!", 0, false, false)]
    [InlineData("Twenty chars long!!!", 0, true, true)]
    public void TkPoiEncodeRefusals(string name, int symbol, bool allowLongNames, bool encodes)
    {
      TKPoi p = new TKPoi();
      p.name = name;
      p.symbol = symbol;
      Assert.Equal(encodes, p.Encode(allowLongNames) != null);
      Assert.Equal(encodes, FileTK4.Encode(new List<TKPoi> { new TKPoi(), p }, allowLongNames) != null);
    }

    // Decode: a device reply is Ok (its name may hold commas); the answer past the last waypoint
    // and malformed lines are Error
    [Theory]
    [InlineData("@AL,10,2,0,48.5,11.25,500,4,Home, sweet", PoiDecodeResult.Ok)]
    [InlineData("@AL,10,2,5,Error", PoiDecodeResult.Error)]
    [InlineData("@AL,10,1,48.5,11.25,500,256,Home", PoiDecodeResult.Error)]
    [InlineData("@AL,10,1,48.5,x,500,4,Home", PoiDecodeResult.Error)]
    [InlineData("", PoiDecodeResult.Error)]
    public void TkPoiDecodeResults(string line, PoiDecodeResult expected)
    {
      TKPoi p = new TKPoi();
      Assert.Equal(expected, p.Decode(line));
    }

    // NMEA view: GSV pages merge every satellite, past an empty slot and one listed before; a cut line
    // shows blank rows
    [Fact]
    public void GsvPagesShowEverySatelliteAndACutLineShowsBlankRows()
    {
      using (NmeaRMC view = new NmeaRMC())
      {
        MainForm.TvNmeaEntry gsv = new MainForm.TvNmeaEntry("GPGSV", "");
        gsv.gsvMsgs[0] = NMEA.CreatePacket("GPGSV,2,1,05,04,40,083,46,,,,,05,17,308,41,09,07,344,39");
        gsv.gsvMsgs[1] = NMEA.CreatePacket("GPGSV,2,2,05,04,40,083,46,12,33,216,44");
        view.Display(gsv);
        Assert.EndsWith("4 Sats, 2 Pages", Get<Label>(view, "labTitle").Text);
        view.Display(new MainForm.TvNmeaEntry("GPGSV1", "$GP"));
        Assert.EndsWith("Page ", Get<Label>(view, "labTitle").Text);
      }
    }

    // A 20-minute stop is a pause; moving time is the rest of the duration, also for a range that
    // starts in the stop
    [Fact]
    public void MovingAndPauseTimesAddUpToTheDuration()
    {
      double[] lats = { 48.0, 48.0005, 48.001, 48.001, 48.001, 48.0015, 48.002 };
      int[] secs = { 0, 10, 20, 620, 1220, 1230, 1240 };
      Track t = new Track();
      for (int i = 0; i < 7; i++)
        t.AddPoint(new TrackPoint { pos = new Position(lats[i], 11.0), dateTime = new DateTime(2023, 5, 1, 10, 0, 0, DateTimeKind.Utc).AddSeconds(secs[i]) });
      TrackStatOpts opts = new TrackStatOpts(TrackStatGridMode.NoGrid, false, 1, 1, 1, 0.5, 5);
      TrackStat st = t.GetStat(0, 6, opts);
      Assert.Equal(new[] { 40.0, 1200.0 }, new[] { st.MovingTime.TotalSeconds, st.RestingTime.TotalSeconds });
      Assert.Equal(1, st.PauseCount);
      st = t.GetStat(3, 6, opts);
      Assert.Equal(new[] { 20.0, 600.0 }, new[] { st.MovingTime.TotalSeconds, st.RestingTime.TotalSeconds });
    }
  }
}
