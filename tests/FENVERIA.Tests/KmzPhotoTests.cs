/*
 * Checks KMZ export and photo geotagging on a four-point track whose points lie one minute, 0.001°
 * latitude, 0.002° longitude and 10 m apart, beginning at Start. Photos are blank JPEGs whose
 * capture time is written with exiftool. PhotoTag then runs with a two-hour camera offset, and the
 * tests read the results back through EXIF, the result list box and the KML entry inside the
 * written KMZ. The constructor also sets the static PhotoTag options to use exiftool from a fixed
 * path.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;
using static FENVERIA.Tests.Reflect;

namespace FENVERIA.Tests
{
  public class KmzPhotoTests : IDisposable
  {
    /// <summary>
    /// With the two-hour camera offset, the track covers camera times 10:00 to 10:03.
    /// </summary>
    static readonly DateTime Start = new DateTime(2020, 5, 1, 8, 0, 0, DateTimeKind.Utc);
    readonly string dir = Path.Combine(Path.GetTempPath(), "fenveria-kmz-" + Guid.NewGuid().ToString("N"));
    readonly Track track = new Track();

    public KmzPhotoTests()
    {
      Directory.CreateDirectory(Path.Combine(dir, "photos"));
      for (int i = 0; i < 4; i++)
      {
        TrackPoint tp = new TrackPoint();
        tp.dateTime = Start.AddMinutes(i);
        tp.pos = new Position(48.1 + i * 0.001, 11.5 + i * 0.002);
        tp.altitude = 500 + i * 10;
        track.AddPoint(tp);
      }
      OptionManager.SetVal("PhotoTag", "UseExifTool", true);
      OptionManager.SetVal("PhotoTag", "ExifToolPath", "/usr/bin/exiftool");
    }

    public void Dispose()
    {
      Directory.Delete(dir, true);
    }

    /// <summary>
    /// Returns the text of the archive's avwgs.kml entry, decoded as UTF-8.
    /// </summary>
    static string Kml(string kmz)
    {
      using (ZipFile zip = ZipFile.Read(kmz))
      using (MemoryStream ms = new MemoryStream())
      {
        zip["avwgs.kml"].Extract(ms);
        return System.Text.Encoding.UTF8.GetString(ms.ToArray());
      }
    }

    // libgdiplus writes no EXIF, so the date goes in with exiftool.
    string Photo(string name, string exifDate)
    {
      string file = Path.Combine(dir, "photos", name);
      using (Bitmap bmp = new Bitmap(80, 60))
        bmp.Save(file, ImageFormat.Jpeg);
      string err;
      if (exifDate != null)
        Assert.Equal(0, Utils.ExecuteCommand("/usr/bin/exiftool", "-q -overwrite_original -DateTimeOriginal=\"" + exifDate + "\" \"" + file + "\"", 30000, out err));
      return file;
    }

    PhotoTag TagPhotos(string kmz)
    {
      PhotoTag pt = new PhotoTag(track, Path.Combine(dir, "trip.tk1"), kmz, false);
      Get<TextBox>(pt, "tbPhotoDir").Text = Path.Combine(dir, "photos");
      Get<NumericUpDown>(pt, "nudUtcOffset").Value = 2;   // camera clock 2 h ahead of UTC
      Click(pt, "btnTag_Click");
      return pt;
    }

    static string ResultList(PhotoTag pt)
    {
      ListBox lb = Get<ListBox>(pt, "lbResult");
      // The list entries are joined with newlines so that tests can search them as one string.
      return string.Join("\n", lb.Items.Cast<object>());
    }

    [Fact]
    public void TrackSavedAsKmzHoldsTheTrackPoints()
    {
      string kmz = Path.Combine(dir, "trip.kmz");
      // The KML is expected to name the track after the file and to write points as longitude,
      // latitude and altitude, with 7 and 2 decimals; points 0 and 3 are checked.
      using (CreateKMZ f = new CreateKMZ(track, null, kmz, false))
        f.ShowDialog();
      string kml = Kml(kmz);
      Assert.Contains("<name>trip</name>", kml);
      Assert.Contains("11.5000000,48.1000000,500.00", kml);
      Assert.Contains("11.5060000,48.1030000,530.00", kml);
    }

    [Fact]
    public void KmlSettingsSavedToFileLoadBack()
    {
      KML.KmlSettings s = new KML.KmlSettings();
      s.trackColor = "112233";
      // A single setting makes the round trip through ToFile and then FromFile on a fresh
      // instance.
      Assert.True(s.ToFile(Path.Combine(dir, "kml.xml")));
      KML.KmlSettings r = new KML.KmlSettings();
      Assert.True(r.FromFile(Path.Combine(dir, "kml.xml")));
      Assert.Equal("112233", r.trackColor);
    }

    [Fact]
    public void PhotosInTrackTimeGetTrackPositionsAndGoIntoPhotoKmz()
    {
      // Camera time 10:01:00 minus 2 h is 08:01 UTC, exactly point 1: 48.101, 11.502 at 510 m.
      string a = Photo("a.jpg", "2020:05:01 10:01:00");
      // 08:02:30 UTC lies midway between point 2 (48.102, 11.504) and point 3 (48.103, 11.506), so
      // the expected position is 48.1025, 11.505.
      string b = Photo("b.jpg", "2020:05:01 10:02:30");   // halfway between the 3rd and 4th point
      string kmz = Path.Combine(dir, "photos.kmz");
      using (PhotoTag pt = TagPhotos(kmz))
      {
        foreach (var c in new[] { new { f = a, lat = 48.101, lng = 11.502 }, new { f = b, lat = 48.1025, lng = 11.505 } })
        {
          using (EXIF exif = new EXIF(c.f))
          {
            double lat, lng;
            string latRef;
            // Latitude and longitude come back as positive degrees, with the hemisphere held in
            // the separate Ref tag.
            Assert.True(exif.GetPropLatLon(EXIF.ExifTag.GpsLatitude, out lat));
            Assert.True(exif.GetPropLatLon(EXIF.ExifTag.GpsLongitude, out lng));
            Assert.True(exif.GetPropString(EXIF.ExifTag.GpsLatitudeRef, out latRef));
            Assert.Equal(c.lat, lat, 6);
            Assert.Equal(c.lng, lng, 6);
            Assert.Equal("N", latRef);
          }
        }
      }
      string kml = Kml(kmz);
      Assert.Contains("<name>a.jpg</name>", kml);
      Assert.Contains("<name>b.jpg</name>", kml);
      // Photo a's placemark is expected to carry point 1's altitude of 510.
      Assert.Contains("11.5020000,48.1010000,510", kml);
    }

    // Tools › Create Photo KMZ file… with no track loaded tags nothing
    [Fact]
    public void PhotoToolWithoutTrackTagsNothing()
    {
      Photo("a.jpg", "2020:05:01 10:01:00");
      // With no track, no track file and no KMZ path, the form is shown and its button clicked as
      // a user would.
      using (PhotoTag pt = new PhotoTag(null, null, null, true))
      {
        pt.Show();
        Get<TextBox>(pt, "tbPhotoDir").Text = Path.Combine(dir, "photos");
        Get<Button>(pt, "btnTag").PerformClick();
        Assert.Equal("", ResultList(pt));
      }
    }

    [Theory]
    [InlineData(null, "no EXIF date")]
    [InlineData("2020:05:01 09:59:00", "outside the track's time")]
    public void PhotoWithoutDateOrOutsideTrackIsListedAndLeftUntouched(string exifDate, string reason)
    {
      // A null date leaves no EXIF date, while 09:59 camera time is 07:59 UTC, one minute before
      // Start.
      string file = Photo("c.jpg", exifDate);
      byte[] before = File.ReadAllBytes(file);
      string kmz = Path.Combine(dir, "photos.kmz");
      using (PhotoTag pt = TagPhotos(kmz))
      {
        Assert.Contains("c.jpg: ", ResultList(pt));
        Assert.Contains(reason, ResultList(pt));
      }
      // A photo that is not tagged must keep its bytes, and with no tagged photo no KMZ is
      // written.
      Assert.Equal(before, File.ReadAllBytes(file));
      Assert.False(File.Exists(kmz));
    }
  }
}
