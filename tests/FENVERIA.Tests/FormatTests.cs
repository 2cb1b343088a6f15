/*
 * Checks the track file readers and writers against small files built in a temporary folder for
 * each test. An NMEA log, with or without leading UBX bytes, is decoded, its values are checked
 * against numbers worked out from the sentences, and then it is encoded and decoded again.
 * One-sentence NMEA files test sentences that must be rejected. Hand-written IKT and ITM files
 * test those readers, and the multi-file save dialog is driven through its private controls.
 * WriteNmea supplies the shared two-epoch log, and AssertSamePoints is the round-trip check used
 * after each encode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static FENVERIA.Tests.Reflect;

namespace FENVERIA.Tests
{
  public class FormatTests : IDisposable
  {
    /// <summary>
    /// A new GUID for each instance keeps the folder unique, since xUnit builds one instance per
    /// test, and Dispose deletes it with everything in it.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "fenveria-fmt-" + Guid.NewGuid().ToString("N"));

    public FormatTests() { Directory.CreateDirectory(dir); }
    public void Dispose() { Directory.Delete(dir, true); }

    // Two epochs as the logger writes them, in a .ubx log with binary UBX bytes before the first
    // sentence.
    private string WriteNmea(bool ubx = true)
    {
      // The extension follows the flag, so only the .ubx file gets the binary bytes written ahead
      // of the text.
      string file = Path.Combine(dir, ubx ? "log.ubx" : "log.nmea");
      // CreatePacket adds the framing and checksum to each body, and the trailing empty string
      // makes Join end the last sentence with CRLF too. The sentences up to the SMD one form the
      // first epoch; the last two form the second, which lies in the southern and western
      // hemispheres.
      string text = string.Join("\r\n", new[] {
        NMEA.CreatePacket("GPRMC,123456.00,A,4807.40740,N,01130.00000,E,0.52,54.70,170524,,,A"),
        NMEA.CreatePacket("GPGGA,123456.00,4807.40740,N,01130.00000,E,1,08,1.01,520.0,M,46.9,M,,"),
        NMEA.CreatePacket("GPGSA,A,3,04,05,09,12,17,24,25,29,,,,,1.80,1.01,1.49"),
        NMEA.CreatePacket("GPGSV,2,1,08,04,40,083,46,05,17,308,41,09,07,344,39,12,33,216,44"),
        NMEA.CreatePacket("IISMD,52.3,955.2,521.0,21.5"),
        NMEA.CreatePacket("GPRMC,123457.00,A,4807.41000,S,01130.01000,W,0.52,54.70,170524,,,A"),
        NMEA.CreatePacket("GPGGA,123457.00,4807.41000,S,01130.01000,W,2,08,1.01,521.5,M,46.9,M,,"), "" });
      // Written ahead of the text only in the .ubx variant; the decode test expects no errors or
      // warnings from it, so the reader must pass over these bytes.
      byte[] frame = { 0xB5, 0x62, 0x01, 0x02, 0x24, 0x00, 0x0A, 0x41, 0x24, 0x01, 0xFF };
      using (FileStream fs = File.Create(file))
      {
        if (ubx) fs.Write(frame, 0, frame.Length);
        byte[] b = Encoding.ASCII.GetBytes(text);
        fs.Write(b, 0, b.Length);
      }
      return file;
    }

    /// <summary>
    /// Compares two tracks point by point: equal counts, equal times, latitude and longitude to 7
    /// decimal places, and the remaining fields exactly, packed into two arrays so that one
    /// assertion covers them all.
    /// </summary>
    private static void AssertSamePoints(Track a, Track b)
    {
      Assert.Equal(a.Count, b.Count);
      for (int i = 0; i < a.Count; i++)
      {
        Assert.Equal(a[i].dateTime, b[i].dateTime);
        Assert.Equal(a[i].pos.LatDeg(), b[i].pos.LatDeg(), 7);
        Assert.Equal(a[i].pos.LngDeg(), b[i].pos.LngDeg(), 7);
        Assert.Equal(new object[] { a[i].altitude, a[i].fixMode, a[i].satsInView, a[i].pdop, a[i].hdop, a[i].vdop, a[i].airPressure, a[i].temperature },
                     new object[] { b[i].altitude, b[i].fixMode, b[i].satsInView, b[i].pdop, b[i].hdop, b[i].vdop, b[i].airPressure, b[i].temperature });
      }
    }

    [Fact]
    public void NmeaFileDecodesAndEncodesBackToSamePoints()
    {
      List<string> errors, warnings;
      TrackSet ts = FileNMEA.Decode(WriteNmea(), out errors, out warnings);
      Assert.Empty(errors);
      Assert.Empty(warnings);
      Assert.Equal(TrackFormat.NMEA, ts.Format);
      Track t = ts[0];
      Assert.Equal(2, t.Count);
      // The time field 123456.00 gives 12:34:56, and the result is expected with UTC kind.
      Assert.Equal(new DateTime(2024, 5, 17, 12, 34, 56, DateTimeKind.Utc), t[0].dateTime);
      // The field is degrees followed by minutes: 4807.40740 gives 48 + 7.4074/60 ≈ 48.1234567,
      // and 01130.00000 gives 11 + 30/60 = 11.5.
      Assert.Equal(48 + 7.4074 / 60, t[0].pos.LatDeg(), 7);
      Assert.Equal(11.5, t[0].pos.LngDeg(), 7);
      // Every expected value is in the first epoch's sentences: altitude 520.0 in the GGA, mode 3
      // and the three dilutions in the GSA, 8 satellites, and 955.2 and 21.5 as the SMD sentence's
      // second and fourth fields.
      Assert.Equal(new object[] { 520.0, TrackPoint.FixMode.ThreeD, 8, 1.8, 1.01, 1.49, 955.2, 21.5 },
                   new object[] { t[0].altitude, t[0].fixMode, t[0].satsInView, t[0].pdop, t[0].hdop, t[0].vdop, t[0].airPressure, t[0].temperature });
      // S and W make both coordinates negative, giving -(48 + 7.41/60) and -(11 + 30.01/60).
      Assert.Equal(-(48 + 7.41 / 60), t[1].pos.LatDeg(), 7);
      Assert.Equal(-(11 + 30.01 / 60), t[1].pos.LngDeg(), 7);
      // The second epoch's GGA quality field of 2 is expected to decode as DGPS.
      Assert.Equal(TrackPoint.FixMode.DGPS, t[1].fixMode);

      // Saved as NMEA and opened again, with a point that shares the last one's time
      TrackPoint dup = new TrackPoint();
      dup.dateTime = t[1].dateTime;
      dup.pos = new Position(47.5, 10.2);
      // The added point carries only a time and a position. The count check in AssertSamePoints
      // requires it to come back as a third point rather than be merged into the second.
      t.AddPoint(dup);
      string saved = Path.Combine(dir, "saved.nmea");
      using (FileStream fs = File.Create(saved))
        Assert.True(FileNMEA.Encode(fs, ts, 0));
      AssertSamePoints(t, FileNMEA.Decode(saved, out errors, out warnings)[0]);
    }

    [Theory]
    [InlineData("GPRMC,120000.00,A,4807.4074,N,01130.0000,E,0.0,0.0,170524,,,A", false, "checksum")]
    [InlineData("GPRMC,120000.00,V,,,,,,,170524,,,N", true, "no fix")]
    [InlineData("GPGGA,120000.00,4807.4074,N,01130.0000,E,0,00,99.99,,M,,M,,", true, "no fix")]
    public void NmeaSentenceWithoutFixOrChecksumGivesNoPoint(string body, bool goodChecksum, string warning)
    {
      string line = NMEA.CreatePacket(body);
      // Only the two checksum characters change: they become 00, or 11 when they already were 00,
      // so the checksum can never match.
      if (!goodChecksum) line = line.Substring(0, line.Length - 2) + (line.EndsWith("00") ? "11" : "00");
      string file = Path.Combine(dir, "bad.nmea");
      File.WriteAllText(file, line + "\r\n");
      List<string> errors, warnings;
      // None of the cases yields a point, so Decode is expected to return null with exactly one
      // error and one warning naming the reason: a checksum mismatch, an RMC with status V, or a
      // GGA with quality 0.
      Assert.Null(FileNMEA.Decode(file, out errors, out warnings));
      Assert.Single(errors);
      Assert.Contains(warning, Assert.Single(warnings));
    }

    [Fact]
    public void IktGivesOneTrackPerTrackObject()
    {
      string file = Path.Combine(dir, "p.ikt");
      // Objects of type 1 carry PathPoints and are expected to become tracks. Type 0 is a single
      // position that gives neither a track nor a warning, and type 7 gives the one unknown-type
      // warning.
      File.WriteAllText(file,
        "<Root><Content><MMGeoObjects>" +
        "<MMGeoObject_0><GeoObjectType>1</GeoObjectType><Name>Hike</Name><PathPoints>" +
        "<Point_0><GeoPosition X=\"11.5\" Y=\"48.1\"/></Point_0><Point_1><GeoPosition X=\"11.6\" Y=\"48.2\"/></Point_1>" +
        "</PathPoints></MMGeoObject_0>" +
        "<MMGeoObject_1><GeoObjectType>0</GeoObjectType><Name>Hut</Name><GeoPosition X=\"11.7\" Y=\"48.3\"/></MMGeoObject_1>" +
        "<MMGeoObject_2><GeoObjectType>7</GeoObjectType><Name>Area</Name></MMGeoObject_2>" +
        "<MMGeoObject_3><GeoObjectType>1</GeoObjectType><Name>Back</Name><PathPoints>" +
        "<Point_0><GeoPosition X=\"11.8\" Y=\"48.4\"/></Point_0></PathPoints></MMGeoObject_3>" +
        "</MMGeoObjects></Content></Root>");
      List<string> errors, warnings;
      TrackSet ts = FileIKT.Decode(file, out errors, out warnings);
      Assert.Equal(2, ts.Count);
      // Each track's Comment is expected to be the object's Name, in file order.
      Assert.Equal(new[] { "Hike", "Back" }, new[] { ts[0].Comment, ts[1].Comment });
      Assert.Equal(2, ts[0].Count);
      // X is read as longitude and Y as latitude, so Point_1 gives 48.2 and 11.6.
      Assert.Equal(48.2, ts[0][1].pos.LatDeg(), 7);
      Assert.Equal(11.6, ts[0][1].pos.LngDeg(), 7);
      Assert.Contains("unknown object type", Assert.Single(warnings));
    }

    [Fact]
    public void ItmArchiveDecodes()
    {
      string dbDir = Path.Combine(dir, "db");
      Directory.CreateDirectory(dbDir);
      string dbFile = Path.Combine(dbDir, "fenveria-test-poi.db");
      // The file time is split into its high and low 32 bits for the two GPSLog columns; unchecked
      // keeps the low half as a signed int even when bit 31 is set.
      long ft = new DateTime(2024, 5, 17, 12, 0, 0, DateTimeKind.Utc).ToFileTimeUtc();
      SQLiteWrapper.SQLiteBase db = new SQLiteWrapper.SQLiteBase(dbFile);
      // WP row 1 has fZero 0 and real coordinates, row 2 has fZero 1 and zeros, and the test
      // expects a single point back. Both GPSLog rows share the same time.
      foreach (string sql in new[] {
        "CREATE TABLE WP (fID INTEGER, fZero INTEGER, fLatitude FLOAT, fLongitude FLOAT, fAltitude FLOAT)",
        "CREATE TABLE GPSLog (fID INTEGER, fGPSTime1 INTEGER, fGPSTime2 INTEGER)",
        "INSERT INTO WP VALUES (1, 0, 48.1, 11.5, 520), (2, 1, 0, 0, 0)",
        string.Format("INSERT INTO GPSLog VALUES (1, {0}, {1}), (2, {0}, {1})", (int)(ft >> 32), unchecked((int)ft)) })
        db.ExecuteQuery(sql);
      db.CloseDatabase();
      string itm = Path.Combine(dir, "t.itm");
      using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
      {
        // The ituser.itx entry names the database through its poi attribute, and the database file
        // is stored at the archive root.
        zip.AddEntry("ituser.itx", "<ituser poi=\"fenveria-test-poi.db\"/>");
        zip.AddFile(dbFile, "");
        zip.Save(itm);
      }

      List<string> errors, warnings;
      TrackSet ts = FileITM.Decode(itm, out errors, out warnings);
      Assert.Empty(errors);
      TrackPoint tp = Assert.Single(ts[0].TrackPoints);
      // The expected value has no UTC kind, but DateTime equality compares ticks only, so this
      // checks the clock time 12:00:00. Latitude is compared to 5 places only.
      Assert.Equal(new DateTime(2024, 5, 17, 12, 0, 0), tp.dateTime);
      Assert.Equal(48.1, tp.pos.LatDeg(), 5);
      Assert.Equal(520.0, tp.altitude);
    }

    [Fact]
    public void SaveTracksAsFilesWritesOneFilePerTrack()
    {
      List<string> errors, warnings;
      TrackSet ts = FileNMEA.Decode(WriteNmea(), out errors, out warnings);
      // Splitting the first track at 1 and adding the result gives the set two tracks to save.
      ts.AddTrack(ts[0].Split(1));
      string outDir = Path.Combine(dir, "out");
      Directory.CreateDirectory(outDir);
      using (SaveTracksAsFiles form = new SaveTracksAsFiles(ts))
      {
        // The fields are set directly and the handler is invoked with a null sender, so the form
        // is never shown.
        Get<TextBox>(form, "tbDestDir").Text = outDir;
        Get<RadioButton>(form, "rbNMEA").Checked = true;
        Click(form, "btnSave_Click");
      }
      // Each track is expected in its own file named by DefaultFileBaseName plus .nmea, and the
      // count check rules out any extra file.
      for (int i = 0; i < 2; i++)
        AssertSamePoints(ts[i], FileNMEA.Decode(Path.Combine(outDir, ts[i].DefaultFileBaseName() + ".nmea"), out errors, out warnings)[0]);
      Assert.Equal(2, Directory.GetFiles(outDir).Length);
    }
  }
}
