/*
 * Tests the track window's map page and its timezone guess. GeonamesStandIn finds the node script
 * by climbing up from the test base directory, starts it on a free loopback port and waits until
 * the port accepts connections. It then sends web requests there through
 * WebRequest.DefaultWebProxy; Dispose restores the old proxy and ends the process. FormWithTrack
 * builds a TrackForm on a two-point track, used directly by the map-page test and by the timezone
 * theory, which shares one server across its cases through IClassFixture.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using static FENVERIA.Tests.Reflect;

namespace FENVERIA.Tests
{
  // Starts the geonames stand-in (stubs/geonames/server.js) and sends the program's requests to it
  // through the proxy setting; the program's URL stays ws.geonames.org.
  public class GeonamesStandIn : IDisposable
  {
    private readonly Process node;
    private readonly IWebProxy oldProxy;

    public GeonamesStandIn()
    {
      string dir = AppDomain.CurrentDomain.BaseDirectory;
      while (!File.Exists(Path.Combine(dir, "stubs", "geonames", "server.js")))
        dir = Path.GetDirectoryName(dir);
      // Port 0 lets the system choose a free port, and the listener is stopped so that node can
      // bind to it.
      TcpListener l = new TcpListener(IPAddress.Loopback, 0);
      l.Start();
      int port = ((IPEndPoint)l.LocalEndpoint).Port;
      l.Stop();
      node = Process.Start(new ProcessStartInfo("node", "server.js " + port)
      {
        WorkingDirectory = Path.Combine(dir, "stubs", "geonames"),
        UseShellExecute = false
      });
      // Polls up to 100 times with 100 ms pauses, about 10 s in all; if node has exited, the
      // assertion fails at once.
      for (int i = 0; i < 100; i++)
      {
        try { using (new TcpClient("127.0.0.1", port)) break; }
        catch (SocketException) { Assert.False(node.HasExited, "geonames stand-in stopped (npm ci run?)"); Thread.Sleep(100); }
      }
      // The old proxy is kept so that Dispose can put it back for later tests.
      oldProxy = WebRequest.DefaultWebProxy;
      WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
    }

    public void Dispose()
    {
      WebRequest.DefaultWebProxy = oldProxy;
      if (!node.HasExited)
        node.Kill();
      node.Dispose();
    }
  }

  public class TimezoneMapTests
  {
    internal static TrackForm FormWithTrack(double lat, double lng, DateTime start)
    {
      Track track = new Track();
      for (int i = 0; i < 2; i++)
      {
        TrackPoint tp = new TrackPoint();
        // Two points one minute and 0.001° apart on both axes, starting at the given position and
        // time.
        tp.pos = new Position(lat + i * 0.001, lng + i * 0.001);
        tp.dateTime = start.AddMinutes(i);
        track.AddPoint(tp);
      }
      TrackSet ts = new TrackSet();
      ts.AddTrack(track);
      return new TrackForm(new WSG100Device(), ts);
    }

    // The map page is written from the embedded template with the track's points.
    [Fact]
    public void MapPageHoldsTrackPointsAndFunctions()
    {
      string dir = Path.Combine(Path.GetTempPath(), "fenveria-map-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      try
      {
        using (TrackForm form = FormWithTrack(52.52, 13.405, new DateTime(2023, 7, 15, 10, 0, 0, DateTimeKind.Utc)))
          Call(form, "CreateGoogleMapFiles", dir, null);
        string page = File.ReadAllText(Path.Combine(dir, "TrackOnGoogleMaps.html"));
        Assert.Contains("new GLatLng(52.5200000,13.4050000),\nnew GLatLng(52.5210000,13.4060000)\n];", page);
        Assert.Contains("window.external.UpdatePointFromGoogle(", page);
        Assert.Contains("window.external.GoogleMapPointSelected(", page);
        Assert.DoesNotContain("@", page);
      }
      finally
      {
        Directory.Delete(dir, true);
      }
    }
  }

  public class TimezoneGuessTests : IClassFixture<GeonamesStandIn>
  {
    // Tools > Guess timezone: the start's zone at the start time; the answer box is closed with
    // Yes. Open sea has no zone: the error box comes and the offset stays.
    [Theory]
    [InlineData(52.52, 13.405, 7, 120)]
    [InlineData(0.0, -140.0, 7, 330)]
    public void GuessTimezoneSetsOffsetOfTrackStart(double lat, double lng, int month, int minutes)
    {
      using (TrackForm form = TimezoneMapTests.FormWithTrack(lat, lng, new DateTime(2023, month, 15, 10, 0, 0, DateTimeKind.Utc)))
      {
        Track track = Get<Track>(form, "curTrack");
        // Presetting 330 minutes makes a change visible; the open-sea case expects the value to
        // stay at 330.
        track.TimeZoneOffset = TimeSpan.FromMinutes(330);
        // Boxes answers every message box with Yes and returns their texts, and each case expects
        // exactly one box.
        Assert.Single(Boxes(() => Click(form, "BtnGuessTimezoneForTrack_Click")));
        // For 52.52, 13.405 in month 7, the expected offset is summer time, UTC+2, or 120 minutes.
        Assert.Equal(TimeSpan.FromMinutes(minutes), track.TimeZoneOffset);
      }
    }
  }
}
