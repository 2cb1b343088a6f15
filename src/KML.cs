/*
 * Turns a recorded GPS track and/or a set of geotagged photos into a KMZ archive for Google Earth.
 * KmlSettings carries every output option: it starts from SetDefaults and can be written to or
 * read from an OptionManager section. CreateKMZ makes a scratch directory and writes one KML
 * document there. AddTrack and KlmAddPhotoElemns append raw KML text to a shared StreamWriter, so
 * the order of the calls is the order of elements in the document, and they return the image files
 * they create. CreateKMZ then zips the KML and those images by bare file name and deletes the
 * scratch directory.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;

namespace FENVERIA
{
    /// <summary>
    /// Has only static members plus the nested KmlSettings type; CreateKMZ is the public entry
    /// point and every other method is a private writer it reaches through AddTrack or
    /// KlmAddPhotoElemns.
    /// </summary>
    class KML
    {
        /// <summary>
        /// Mutable bag of public option fields read directly by the KML writers. Every field except
        /// trackName has a matching key in ToOptions and FromOptions. CreateKMZ also writes
        /// trackName back into the instance it is given.
        /// </summary>
        public class KmlSettings
        {
            // static: needed to identify OptionManager to use with
            // (de-)serialize KmlSettings
            public static string OmXmlName = "KmlSettings";
            /// <summary>
            /// Default section name used by the overloads of ToOptions, ToFile, FromOptions and
            /// FromFile that take no section argument.
            /// </summary>
            public static string OmSectionName = "KML";

            /// <summary>
            /// Document name written into the KML; while null, CreateKMZ fills it from the
            /// destination file name. It is not stored by ToOptions or read by FromOptions.
            /// </summary>
            public string trackName;

            /// <summary>
            /// Format of the human-readable latitude and longitude in the description tables; the
            /// coordinates Google Earth actually places are always written as decimal degrees with
            /// seven decimals.
            /// </summary>
            public CoordFormat posFormat;
            public int tilt;                   // in degrees
            public int altitude;               // meters above point
            /// <summary>
            /// Chooses between Utils.ResizeImage to pictureWidth and a plain File.Copy when each
            /// photo is put into the scratch directory.
            /// </summary>
            public bool resizePictures;        // true: dedicated to mobiles
                                               // false: as in picture directory
            public int pictureWidth;           // Screensize mobile
            /// <summary>
            /// Controls AddPlacemark names: true gives just prefix and index such as TP-12, false
            /// appends the date and time shifted by the track's time zone offset.
            /// </summary>
            public bool simpleTrackpointTitles;// false: title includes date/time
            /// <summary>
            /// Line width of the single-colour track line written by AddFolderTrack.
            /// </summary>
            public int trackLineWidth;         // width of btack
            /// <summary>
            /// Six hex digits in red-green-blue order; GoogleColor reorders them before writing,
            /// and a string shorter than six characters makes that Substring call throw.
            /// </summary>
            public string trackColor;          // color of track in RGB format
            /// <summary>
            /// Only the visibility tags depend on this; both the Track folder and the speed track
            /// folder are written either way.
            /// </summary>
            public bool initialNormalTrack;    // when Google Earth shows first time
                                               // initialNormalTrack =
                                               //   true:   colored track is
                                               //   off, "normal" one is on
                                               //   false:  colored track is
                                               //   on, "normal" one is off

            //* FolderOptions.
            public bool incSpeedTrack;         // colored speed track
            /// <summary>
            /// Each inc flag gates one optional folder in AddTrack; Track, Trackpoints and
            /// Waypoints folders are written regardless of these flags.
            /// </summary>
            public bool incKmPosts;            // km posts distance
            public bool incMiPosts;            // miles posts distance
            public bool incTimePosts;          // time posts
            /// <summary>
            /// The AboveTrack flags each add a hidden curtain folder whose height at every point
            /// shows one measured value.
            /// </summary>
            public bool incAltAboveTrack;
            public bool incSpeedAboveTrack;
            public bool incPdopAboveTrack;
            public bool incHdopAboveTrack;
            public bool incVdopAboveTrack;
            public bool incSivAboveTrack;
            public bool incHeartRateAboveTrack;

            /// <summary>
            /// Min/max pairs set the linear mapping used by the matching above-track delegate. With
            /// min below max the min value sits at ground and max at full height; with min at or
            /// above max the mapping is inverted. Defaults 99/0 for the DOP pairs pick the inverted
            /// branch.
            /// </summary>
            public int pdopAboveTrackMin;
            public int pdopAboveTrackMax;
            public int hdopAboveTrackMin;
            public int hdopAboveTrackMax;
            public int vdopAboveTrackMin;
            public int vdopAboveTrackMax;
            /// <summary>
            /// Default 0..12 is the normal branch: 6 satellites in view gives 6/12 = 0.5 of
            /// sivAboveTrackMeters, 50 m with the default 100.
            /// </summary>
            public int sivAboveTrackMin;
            public int sivAboveTrackMax;
            /// <summary>
            /// Default 0..200: a heart rate of 150 maps to 150/200 = 0.75, i.e. 75 m at the default
            /// height.
            /// </summary>
            public int heartRateAboveTrackMin;
            public int heartRateAboveTrackMax;
            /// <summary>
            /// Converted to seconds for TrackPointListByTime: 10 minutes becomes 600.
            /// </summary>
            public int timePostMinutes;        // min
            /// <summary>
            /// Spacing in kilometres, multiplied by 1000 for TrackPointListByDistance and also used
            /// as the step of the KM-n label numbers.
            /// </summary>
            public int kmPostsKilometers;      // every km
            /// <summary>
            /// Spacing in miles, converted with 1609.344 metres per mile for
            /// TrackPointListByDistance and used as the step of the MI-n labels.
            /// </summary>
            public int miPostsMiles;           // every mile

            /// <summary>
            /// Each AboveTrackMeters value is the curtain height in metres reached when the mapped
            /// fraction is 1; fractions outside 0..1 give heights below ground or above this value.
            /// </summary>
            public int altAboveTrackMeters;
            public int speedAboveTrackMeters;
            public int pdopAboveTrackMeters;
            public int hdopAboveTrackMeters;
            public int vdopAboveTrackMeters;
            public int sivAboveTrackMeters;
            public int heartRateAboveTrackMeters;

            //* SpeedTrack Options.
            // colored track depending on speed (dataset color)
            // track segments >sptrLimits[n-1] kmh and <sptrLimits[n] kmh will be coloured sptrColors[n]
            // One additional default color for track segments >sptrLimits[n] kmh
            public List<double> sptrLimits;           // kmh: [20, 40, ...]
            // RGB type e.g.: ['D400FF', '0008FF', '00D0FF', '00FF00', 'FFE100', 'FF5900']
            public List<string> sptrColors;
            /// <summary>
            /// Line width of every coloured segment in the speed track folder.
            /// </summary>
            public int sptrLineWidth;          // display with of speed track

            /// <summary>
            /// SetDefaults also creates the two lists, which FromOptions needs because it clears
            /// and refills them instead of allocating new ones.
            /// </summary>
            public KmlSettings()
            {
                SetDefaults();
            }
            /// <summary>
            /// These values match the fallbacks passed to GetValue in FromOptions, so changing a
            /// default means changing both places. The default lists hold six speed limits and
            /// seven colours, the last colour being the one above the top limit.
            /// </summary>
            public void SetDefaults()
            {
                // Left null so CreateKMZ derives the name from the destination file.
                trackName = null;

                posFormat = CoordFormat.DegMinSec;
                tilt = 0;
                altitude = 1000;
                resizePictures = true;
                pictureWidth = 480;
                simpleTrackpointTitles = false;
                trackLineWidth = 5;
                trackColor = "cc3388";
                initialNormalTrack = true;
                incSpeedTrack = true;
                incKmPosts = true;
                incMiPosts = true;
                incTimePosts = true;
                incAltAboveTrack = true;
                incSpeedAboveTrack = true;
                incPdopAboveTrack = false;
                incHdopAboveTrack = false;
                incVdopAboveTrack = false;
                incSivAboveTrack = false;
                incHeartRateAboveTrack = false;
                // Min above max selects the inverted mapping, so lower DOP values draw higher.
                pdopAboveTrackMin = 99;
                pdopAboveTrackMax = 0;
                hdopAboveTrackMin = 99;
                hdopAboveTrackMax = 0;
                vdopAboveTrackMin = 99;
                vdopAboveTrackMax = 0;
                sivAboveTrackMin = 0;
                sivAboveTrackMax = 12;
                heartRateAboveTrackMin = 0;
                heartRateAboveTrackMax = 200;
                timePostMinutes = 10;
                kmPostsKilometers = 1;
                miPostsMiles = 1;
                altAboveTrackMeters = 100;
                speedAboveTrackMeters = 100;
                pdopAboveTrackMeters = 100;
                hdopAboveTrackMeters = 100;
                vdopAboveTrackMeters = 100;
                sivAboveTrackMeters = 100;
                heartRateAboveTrackMeters = 100;
                // Fresh lists replace any the instance already held, so lists handed out earlier
                // are no longer linked to these settings.
                sptrLimits = new List<double>();
                sptrLimits.AddRange(new double[] { 20, 40, 60, 80, 100, 120 });
                sptrColors = new List<string>();
                sptrColors.AddRange(new string[] { "D400FF", "0008FF", "00D0FF", "00FF00", "FFE100", "FF5900", "FF0000" });
                sptrLineWidth = 5;
            }
            //* (de-)serialize OptionManager (eg: KmlSettings)
            public OptionManager ToOptions()
            {
                // Uses the static root and section names so the result matches what
                // FromOptions(om) and FromFile(path) read.
                return ToOptions(OmXmlName, OmSectionName);
            }
            public OptionManager ToOptions(string xmlName, string section)
            {
                // Builds a new OptionManager under xmlName and fills one section; nothing is saved
                // until ToFile calls Save.
                OptionManager om = new OptionManager(xmlName);
                //* KML
                om.SetValue(section, "PictureWidth", pictureWidth);
                om.SetValue(section, "Tilt", tilt);
                om.SetValue(section, "Altitude", altitude);
                om.SetValue(section, "ResizePictures", resizePictures);
                // Stored as the enum value and read back with GetValueEnum in FromOptions.
                om.SetValue(section, "PosFormat", posFormat);
                om.SetValue(section, "SimpleTrackpointTitles", simpleTrackpointTitles);
                om.SetValue(section, "TrackLineWidth", trackLineWidth);
                om.SetValue(section, "TrackColor", trackColor);
                om.SetValue(section, "InitialNormalTrack", initialNormalTrack);

                om.SetValue(section, "IncSpeedTrack", incSpeedTrack);
                om.SetValue(section, "IncKmPosts", incKmPosts);
                om.SetValue(section, "IncMiPosts", incMiPosts);
                om.SetValue(section, "IncTimePosts", incTimePosts);
                om.SetValue(section, "IncAltAboveTrack", incAltAboveTrack);
                om.SetValue(section, "IncSpeedAboveTrack", incSpeedAboveTrack);
                om.SetValue(section, "IncPdopAboveTrack", incPdopAboveTrack);
                om.SetValue(section, "IncHdopAboveTrack", incHdopAboveTrack);
                om.SetValue(section, "IncVdopAboveTrack", incVdopAboveTrack);
                om.SetValue(section, "IncSivAboveTrack", incSivAboveTrack);
                om.SetValue(section, "IncHeartRateAboveTrack", incHeartRateAboveTrack);
                om.SetValue(section, "PdopAboveTrackMin", pdopAboveTrackMin);
                om.SetValue(section, "PdopAboveTrackMax", pdopAboveTrackMax);
                om.SetValue(section, "HdopAboveTrackMin", hdopAboveTrackMin);
                om.SetValue(section, "HdopAboveTrackMax", hdopAboveTrackMax);
                om.SetValue(section, "VdopAboveTrackMin", vdopAboveTrackMin);
                om.SetValue(section, "VdopAboveTrackMax", vdopAboveTrackMax);
                om.SetValue(section, "SivAboveTrackMin", sivAboveTrackMin);
                om.SetValue(section, "SivAboveTrackMax", sivAboveTrackMax);
                om.SetValue(section, "HeartRateAboveTrackMin", heartRateAboveTrackMin);
                om.SetValue(section, "HeartRateAboveTrackMax", heartRateAboveTrackMax);
                om.SetValue(section, "AltAboveTrackMeters", altAboveTrackMeters);
                om.SetValue(section, "SpeedAboveTrackMeters", speedAboveTrackMeters);
                om.SetValue(section, "PdopAboveTrackMeters", pdopAboveTrackMeters);
                om.SetValue(section, "HdopAboveTrackMeters", hdopAboveTrackMeters);
                om.SetValue(section, "VdopAboveTrackMeters", vdopAboveTrackMeters);
                om.SetValue(section, "SivAboveTrackMeters", sivAboveTrackMeters);
                om.SetValue(section, "HeartRateAboveTrackMeters", heartRateAboveTrackMeters);

                // Key is TimePostsMinutes while the field is timePostMinutes; FromOptions reads
                // the same key, so the two must change together.
                om.SetValue(section, "TimePostsMinutes", timePostMinutes);
                om.SetValue(section, "KmPostsKilometers", kmPostsKilometers);
                om.SetValue(section, "MiPostsMiles", miPostsMiles);

                // Joins the limits with ';' using one decimal and the invariant culture, so [20,
                // 40.5] becomes 20.0;40.5 on any locale and Double.Parse in FromOptions reads it
                // back. The separator is added only once the builder holds text, so there is no
                // leading ';'.
                StringBuilder sb = new StringBuilder();
                foreach (double limit in sptrLimits)
                {
                    sb.AppendFormat("{0}{1}", (sb.Length > 0) ? ";" : "",
                        limit.ToString("0.0", CultureInfo.InvariantCulture));
                }
                om.SetValue(section, "SpeedTrackLimits", sb.ToString());
                // Empties the builder so it can be reused for the colour list.
                sb.Length = 0;
                // Writes all colours except the last, which goes to SpeedTrackDefColor; the
                // default seven colours store six here plus FF0000 separately, the split that
                // FromOptions reverses by appending the default colour.
                for (int j = 0; j < (sptrColors.Count - 1); j += 1)
                {
                    sb.AppendFormat("{0}{1}", (sb.Length > 0) ? ";" : "",
                        sptrColors[j]);
                }
                om.SetValue(section, "SpeedTrackColors", sb.ToString());
                // With an empty colour list no default key is written, and FromOptions then falls
                // back to FF0000.
                if (sptrColors.Count > 0)
                {
                    om.SetValue(section, "SpeedTrackDefColor",
                        sptrColors[sptrColors.Count - 1]);
                }
                om.SetValue(section, "SpeedTrackLineWidth", sptrLineWidth);
                return om;
            }
            /// <summary>
            /// Returns whatever OptionManager.Save reports; the settings object itself is not
            /// changed.
            /// </summary>
            public bool ToFile(string path, string xmlName, string section)
            {
                return ToOptions(xmlName, section).Save(path);
            }
            public bool ToFile(string path)
            {
                return ToFile(path, OmXmlName, OmSectionName);
            }
            public void FromOptions(OptionManager om)
            {
                // Reads from the default section name.
                FromOptions(om, OmSectionName);
            }
            /// <summary>
            /// Every key is read with a fallback equal to its SetDefaults value; trackName is left
            /// as it is. The two lists must already exist because they are cleared and refilled in
            /// place.
            /// </summary>
            public void FromOptions(OptionManager om, string section)
            {
                pictureWidth
                    = om.GetValue(section, "PictureWidth", 480);

                tilt
                    = om.GetValue(section, "Tilt", 0);
                altitude
                    = om.GetValue(section, "Altitude", 1000);
                resizePictures
                    = om.GetValue(section, "ResizePictures", true);
                // GetValueEnum returns an object, hence the cast back to CoordFormat.
                posFormat = (CoordFormat)om.GetValueEnum(section,
                    "PosFormat", typeof(CoordFormat), CoordFormat.DegMinSec);
                simpleTrackpointTitles
                    = om.GetValue(section, "SimpleTrackpointTitles", false);

                trackLineWidth
                    = om.GetValue(section, "TrackLineWidth", 5);
                trackColor
                    = om.GetValue(section, "TrackColor", "cc3388");
                initialNormalTrack =
                    om.GetValue(section, "InitialNormalTrack", true);

                incSpeedTrack =
                    om.GetValue(section, "IncSpeedTrack", true);
                incKmPosts =
                    om.GetValue(section, "IncKmPosts", true);
                incMiPosts =
                    om.GetValue(section, "IncMiPosts", true);
                incTimePosts =
                    om.GetValue(section, "IncTimePosts", true);
                incAltAboveTrack =
                    om.GetValue(section, "IncAltAboveTrack", true);
                incSpeedAboveTrack =
                    om.GetValue(section, "IncSpeedAboveTrack", true);
                incPdopAboveTrack =
                    om.GetValue(section, "IncPdopAboveTrack", false);
                incHdopAboveTrack =
                    om.GetValue(section, "IncHdopAboveTrack", false);
                incVdopAboveTrack =
                    om.GetValue(section, "IncVdopAboveTrack", false);
                incSivAboveTrack =
                    om.GetValue(section, "IncSivAboveTrack", false);
                incHeartRateAboveTrack =
                    om.GetValue(section, "IncHeartRateAboveTrack", false);
                pdopAboveTrackMin =
                    om.GetValue(section, "PdopAboveTrackMin", 99);
                pdopAboveTrackMax =
                    om.GetValue(section, "PdopAboveTrackMax", 0);
                hdopAboveTrackMin =
                    om.GetValue(section, "HdopAboveTrackMin", 99);
                hdopAboveTrackMax =
                    om.GetValue(section, "HdopAboveTrackMax", 0);
                vdopAboveTrackMin =
                    om.GetValue(section, "VdopAboveTrackMin", 99);
                vdopAboveTrackMax =
                    om.GetValue(section, "VdopAboveTrackMax", 0);
                sivAboveTrackMin =
                    om.GetValue(section, "SivAboveTrackMin", 0);
                sivAboveTrackMax =
                    om.GetValue(section, "SivAboveTrackMax", 12);
                heartRateAboveTrackMin =
                    om.GetValue(section, "HeartRateAboveTrackMin", 0);
                heartRateAboveTrackMax =
                    om.GetValue(section, "HeartRateAboveTrackMax", 200);

                altAboveTrackMeters =
                    om.GetValue(section, "AltAboveTrackMeters", 100);
                speedAboveTrackMeters =
                    om.GetValue(section, "SpeedAboveTrackMeters", 100);
                pdopAboveTrackMeters =
                    om.GetValue(section, "PdopAboveTrackMeters", 100);
                hdopAboveTrackMeters =
                    om.GetValue(section, "HdopAboveTrackMeters", 100);
                vdopAboveTrackMeters =
                    om.GetValue(section, "VdopAboveTrackMeters", 100);
                sivAboveTrackMeters =
                    om.GetValue(section, "SivAboveTrackMeters", 100);
                heartRateAboveTrackMeters =
                    om.GetValue(section, "HeartRateAboveTrackMeters", 100);

                timePostMinutes =
                    om.GetValue(section, "TimePostsMinutes", 10);
                kmPostsKilometers =
                    om.GetValue(section, "KmPostsKilometers", 1);
                miPostsMiles =
                    om.GetValue(section, "MiPostsMiles", 1);

                // A stored empty string counts as missing and is replaced by the default, since
                // splitting an empty string would give one empty entry that Double.Parse rejects.
                string def = "20;40;60;80;100;120";
                string str = om.GetValue(section,
                    "SpeedTrackLimits", def);
                if (str.Equals(string.Empty)) str = def;
                this.sptrLimits.Clear();
                // Each ';'-separated entry is parsed with the invariant culture; a malformed entry
                // throws FormatException after the list has already been cleared, leaving it
                // partly filled.
                foreach (string kmh in str.Split(';'))
                {
                    sptrLimits.Add(Double.Parse(kmh,
                        CultureInfo.InvariantCulture));
                }

                // Six default colours; the default colour read below is appended as the seventh.
                def = "D400FF;0008FF;00D0FF;00FF00;FFE100;FF5900";
                str = om.GetValue(section,
                    "SpeedTrackColors", def);
                if (str.Equals(string.Empty)) str = def;
                this.sptrColors.Clear();
                foreach (string c in str.Split(';'))
                {
                    sptrColors.Add(c);
                }
                str = om.GetValue(section,
                    "SpeedTrackDefColor", "FF0000");
                // The default colour is always appended last, so after loading the list ends with
                // the colour used above the top speed limit.
                sptrColors.Add(str);
                sptrLineWidth = om.GetValue(section,
                    "SpeedTrackLineWidth", 5);
            }
            public bool FromFile(string path, string section)
            {
                // The OptionManager always uses the default root name, whatever section is
                // requested.
                OptionManager om = new OptionManager(OmXmlName);
                // On a failed read it returns false before touching any field, so the current
                // settings stay in effect.
                if (!om.Read(path)) return false;
                FromOptions(om, section);
                return true;
            }
            public bool FromFile(string path)
            {
                // Reads the default section.
                return FromFile(path, OmSectionName);
            }
        }
        
       
        // Parses an RGB format string (eg: FF3A4D - red/green/blue)
        private static Color ParseColorString(string colStr)
        {
            // Reads the first six characters as three hex pairs: FF3A4D gives red 255, green 58,
            // blue 77. A short or non-hex string throws inside the try and yields black instead.
            try
            {
                int r = int.Parse(colStr.Substring(0, 2), NumberStyles.HexNumber);
                int g = int.Parse(colStr.Substring(2, 2), NumberStyles.HexNumber);
                int b = int.Parse(colStr.Substring(4, 2), NumberStyles.HexNumber);
                return Color.FromArgb(r, g, b);
            }
            catch { return Color.Black; }
        }

        // Convert an RBG format string (eg: FF3A4D - red/green/blue)
        // into Google's BGR format (eg: FF4D3A)
        private static string GoogleColor(string rgbColor)
        {
            // Prefixes FF as full alpha and reverses the colour pairs into the
            // alpha-blue-green-red order KML uses, so cc3388 becomes FF8833cc. No exception
            // handling here, so input shorter than six characters throws.
            return string.Format("FF{0}{1}{2}",
                rgbColor.Substring(4, 2),
                rgbColor.Substring(2, 2),
                rgbColor.Substring(0, 2));
        }

        /// <summary>
        /// Renders the speed track legend as a PNG: one 16-pixel row per colour, with a 16x16
        /// colour swatch on the left and its speed label beside it. The labels are measured on a
        /// scratch bitmap first so the final image can be exactly as wide as the longest one. It
        /// returns the full path; callers use the bare file name for the overlay href and the
        /// archive entry.
        /// </summary>
        private static string SpeedTrackBitmap(KmlSettings settings, string tmpDir)
        {
            // Fixed name in the scratch directory, so each KMZ contains at most one legend.
            string filename = Path.Combine(tmpDir, "SpeedTrack.png");
            // Row height and swatch width in pixels.
            int lineY = 16;
            int lineX = 16;
            int w = 0;
            int h = 0;
            // The same font measures and draws the text, so the measured width fits the drawn
            // labels.
            using (Font font = new Font("Courier", 8))
            {

                {
                    //* how big strings might become
                    using (Bitmap tmpBmp = new Bitmap(200, 200))
                    {
                        using (Graphics tmpGfx = Graphics.FromImage(tmpBmp))
                        {
                            for (int i = 0; i < settings.sptrColors.Count; i += 1)
                            {
                                string s;
                                // All rows but the last read <= limit[i]; the last row reads >
                                // limit[i-1], the colour for speeds above the top limit. With the
                                // defaults the rows run <= 20 km/h through <= 120 km/h and then >
                                // 120. This indexing needs at least Count-1 limits.
                                if (i < settings.sptrColors.Count - 1)
                                {
                                    s = "<= "
                                        + settings.sptrLimits[i].ToString("0",
                                        CultureInfo.InvariantCulture) + " km/h";
                                }
                                else
                                {
                                    s = "> "
                                        + settings.sptrLimits[i - 1] + "km/h";
                                }
                                // ToSize truncates the fractional size; the running maximum keeps
                                // the widest label's width.
                                SizeF S = tmpGfx.MeasureString(s, font);
                                Size size = S.ToSize();
                                w = Math.Max(w, size.Width);
                                h = Math.Max(h, size.Height);
                            }
                        }
                    }
                    // Default seven colours give 7 * 16 = 112 pixels of height; width is the
                    // 16-pixel swatch plus the widest label.
                    int imgHeight = settings.sptrColors.Count * lineY;
                    int imgWidth = lineX + w;
                    // Not in a using block, so it is disposed explicitly after saving.
                    Bitmap imgDst = new Bitmap(imgWidth, imgHeight);
                    using (Graphics g = Graphics.FromImage(imgDst))
                    {
                        // White background, so the label area behind the black text is white.
                        g.FillRectangle(Brushes.White, 0, 0,
                            imgDst.Width, imgDst.Height);
                        for (int i = 0; i < settings.sptrColors.Count; i += 1)
                        {
                            using (SolidBrush brush =
                                new SolidBrush(ParseColorString(settings.sptrColors[i])))
                            {
                                // Swatch filling the left 16 pixels of row i.
                                g.FillRectangle(brush, 0, i * lineY, lineX, lineY);
                                string s;
                                if (i < settings.sptrColors.Count - 1)
                                {
                                    s = "<= "
                                        + settings.sptrLimits[i].ToString("0",
                                        CultureInfo.InvariantCulture) + " km/h";
                                }
                                else
                                {
                                    s = "> "
                                        + settings.sptrLimits[i - 1] + "km/h";
                                }
                                // Text starts right of the swatch, at the top of the row.
                                g.DrawString(s, font, Brushes.Black,
                                    lineX, (i * lineY));
                            }
                        }
                    }
                    imgDst.Save(filename, ImageFormat.Png);
                    imgDst.Dispose();
                }
            }
            return filename;
        }

        #region KML file parts output
        // called by CreateKMZ() to create Photo section in the KML
        // tmpDir is the directory of KML file and supporting files
        // return: list of images
        private static List<string> KlmAddPhotoElemns(StreamWriter sw, KmlSettings settings, string tmpDir, SortedDictionary<string, FileProp> dict)
        {
            // Takes only the first entry in the dictionary's sorted key order and leaves the loop.
            FileProp firstFile = null;
            foreach (string photo in dict.Keys)
            {
                firstFile = dict[photo];
                break;
            }

            string home_latitude = firstFile.latitude.ToString("f6",
                CultureInfo.InvariantCulture);
            string home_longitude = firstFile.longitude.ToString("f6",
                CultureInfo.InvariantCulture);
            string photo_camera_icon_path =
                "http://maps.google.com/mapfiles/kml/shapes/camera.png";
            //* Google Earth style ids
            sw.WriteLine("    <Style id=\"style_id_highlight\">");
            sw.WriteLine("        <IconStyle><Icon><href>{0}</href></Icon><scale>1.2</scale></IconStyle>",
                photo_camera_icon_path);
            sw.WriteLine("    </Style>");
            sw.WriteLine("    <Style id=\"style_id_camera\">");
            sw.WriteLine("        <IconStyle><Icon><href>{0}</href></Icon><scale>0.9</scale></IconStyle>",
                photo_camera_icon_path);
            sw.WriteLine("    </Style>");
            sw.WriteLine("    <StyleMap id=\"StyleMap_Photo\">");
            sw.WriteLine("        <Pair><key>normal</key><styleUrl>#style_id_camera</styleUrl></Pair>");
            sw.WriteLine("        <Pair><key>highlight</key><styleUrl>#style_id_highlight</styleUrl></Pair>");
            sw.WriteLine("    </StyleMap>");

            // Document-level open flag written before the Photo folder.
            sw.WriteLine("    <open>0</open>");
            sw.WriteLine("    <Folder>");
            sw.WriteLine("        <name>Photo</name>");
            sw.WriteLine("        <open>0</open>");
            // One output image per dictionary entry, returned for CreateKMZ to zip.
            List<string> photoFiles = new List<string>(dict.Keys.Count);

            //* iterate over all Photos
            int imgIndex = 0;
            // Keys are the source picture paths and are visited in sorted order, so 0.jpg, 1.jpg
            // and so on follow that order.
            foreach(string picture in dict.Keys)
            {
                FileProp f = dict[picture];
                // Aspect ratio from the recorded dimensions; the popup size uses pictureWidth even
                // when the picture is copied at full size. A 3000x4000 portrait at width 480 gets
                // height (int)(480 * 1.333) = 640.
                float aspect = (float)f.height / (float)f.width;
                int   imgWidth = settings.pictureWidth;
                int   imgHeight = (int)(settings.pictureWidth * aspect);
                // Output files are named by a running index, so source pictures with equal file
                // names from different folders cannot collide in the flat archive.
                string resized = tmpDir + Path.DirectorySeparatorChar
                    + string.Format("{0}.jpg", imgIndex++);
                photoFiles.Add(resized);
                if (settings.resizePictures)
                {
                    // A maximum height of int.MaxValue leaves the width as the only bound on the
                    // resized image.
                    Utils.ResizeImage(picture, resized,
                        settings.pictureWidth, int.MaxValue, false);
                }
                else
                {
                    File.Copy(picture, resized);
                }

                // imgName is the name inside the archive that the img tag points to; imgNewName is
                // the original file name, shown as the placemark name.
                string imgName = Path.GetFileName(resized);
                string imgNewName = Path.GetFileName(f.filename);
                // Formatted with posFormat for the popup table only; the Point below uses the raw
                // decimal degrees.
                string longitude = new Coord(f.longitude)
                    .ToString(settings.posFormat, CoordFormatOpts.HtmlChars);
                string latitude = new Coord(f.latitude)
                    .ToString(settings.posFormat, CoordFormatOpts.HtmlChars);
                string altitude = f.altitude.ToString("f0");

                sw.WriteLine("        <Placemark>");
                sw.WriteLine("            <description>");
                // CDATA keeps the HTML table from being parsed as KML markup.
                sw.WriteLine("                <![CDATA[");
                sw.WriteLine("            <table border=1>");
                sw.WriteLine("                <tbody>");
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Date", f.dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Latitude", latitude);
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Longitude", longitude);
                sw.WriteLine("                    <tr><td>{0}<td>{1} m</tr>",
                    "Altitude", altitude);
                sw.WriteLine("                </tbody>");
                sw.WriteLine("            </table>");
                sw.WriteLine("                <br><img src='{0}' height='{1}' width='{2}'><br>",
                    imgName, imgHeight, imgWidth);
                sw.WriteLine("                ]]>");
                sw.WriteLine("            </description>");
                // String does not implement IFormattable, so composite formatting ignores the :s
                // specifier and writes the file name unchanged.
                sw.WriteLine("            <name>{0:s}</name>", imgNewName);
                sw.WriteLine("            <styleUrl>StyleMap_Photo</styleUrl>");
 
                // KML coordinate order is longitude, latitude, altitude; the degrees use seven
                // decimals with the invariant culture so the separator is always a dot.
                sw.WriteLine("            <Point><coordinates>{0:s},{1:s},{2:s}</coordinates></Point>",
                    f.longitude.ToString("f7", CultureInfo.InvariantCulture),
                    f.latitude.ToString("f7", CultureInfo.InvariantCulture),
                    altitude);
                sw.WriteLine("        </Placemark>");
            }
            // Closes the Photo folder; the returned paths are the files CreateKMZ adds to the zip.
            sw.WriteLine("    </Folder>");
            return photoFiles;
        }

        // called by AddTrack() to create an individual trackpoint with all it's properties
        private static void AddPlacemark(Track track, string indent, StreamWriter sw, string namePrfx, TrackPoint tp, string styleMap, KmlSettings settings)
        {
            // Writes one point placemark at the given indent: name, HTML description table, style
            // reference, label colour, Point and TimeStamp. The Waypoints and Trackpoints folders
            // both use it, differing only in prefix and style map id.
            sw.WriteLine(indent + "<Placemark>");
            sw.WriteLine(indent + "    <name>");
            if (settings.simpleTrackpointTitles)
            {
                sw.WriteLine(indent + "        {0}-{1}", namePrfx, tp.idx);
            } else
            {
                // Displayed time is the stored dateTime plus the track's TimeZoneOffset; the same
                // shift is used for the Date row and the post folders.
                sw.WriteLine(indent + "        {0}-{1} {2}", namePrfx, tp.idx,
                    tp.dateTime.Add(track.TimeZoneOffset).ToString("yyyy-MM-dd HH:mm:ss"));
            }
            sw.WriteLine(indent + "    </name>");
            sw.WriteLine(indent + "    <description><![CDATA[");
            sw.WriteLine(indent + "            <table border=1>");
            sw.WriteLine(indent + "                <tbody>");
            // First row tells a point flagged as waypoint apart from an ordinary track point and
            // shows its index.
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1}</tr>", tp.isWaypoint ? "Push-To-LOG Point" : "Track Point", tp.idx);
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1}</tr>",
                "Date", tp.dateTime.Add(track.TimeZoneOffset).ToString("yyyy-MM-dd HH:mm:ss"));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1}</tr>",
                "Lat.", tp.pos.LatString(settings.posFormat, CoordFormatOpts.HtmlChars));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1}</tr>",
                "Lon.", tp.pos.LngString(settings.posFormat, CoordFormatOpts.HtmlChars));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1} m</tr>",
                "Alt.", tp.altitude.ToString("f2", CultureInfo.InvariantCulture));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1} km/h</tr>",
                "Speed", tp.relSpeed.ToString("f2", CultureInfo.InvariantCulture));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1} °</tr>",
                "Course", tp.bearing.ToString("f0", CultureInfo.InvariantCulture));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1}</tr>",
                "Elapsed time", tp.trackTimeSpan.ToString());
            // absDistance is in metres; dividing by 1000 gives kilometres, so 12345 m shows as
            // 12.35.
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1} km</tr>",
                "Abs. distance", (tp.absDistance/1000d).ToString("f2",
                CultureInfo.InvariantCulture));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1}</tr>",
                "PDOP", tp.pdop.ToString("f2", CultureInfo.InvariantCulture));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1}</tr>",
                "HDOP", tp.hdop.ToString("f2", CultureInfo.InvariantCulture));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1}</tr>",
                "VDOP", tp.vdop.ToString("f2", CultureInfo.InvariantCulture));
            sw.WriteLine(indent + "                    <tr><td>{0}<td>{1}</tr>",
                "SatsInView", tp.satsInView.ToString());
            sw.WriteLine(indent + "                </tbody>");
            sw.WriteLine(indent + "            </table>");
            sw.WriteLine(indent + "    ]]></description>");
            sw.WriteLine(indent + "    <visibility>1</visibility>");
            sw.WriteLine(indent + "    <styleUrl>");
            // The '#' prefix refers to a StyleMap id that AddTrack writes earlier through
            // AddStyleMap, so the id strings must match exactly.
            sw.WriteLine(indent + "        #{0}", styleMap);
            sw.WriteLine(indent + "    </styleUrl>");
            sw.WriteLine(indent + "    <Style><LabelStyle><color>");
            sw.WriteLine(indent + "        ffd355ba");
            sw.WriteLine(indent + "    </color></LabelStyle>");
            sw.WriteLine(indent + "    </Style>");
            sw.WriteLine(indent + "    <Point>");
            sw.WriteLine(indent + "        <coordinates>");
            // Longitude first, seven decimals, altitude with two decimals in the invariant
            // culture.
            sw.WriteLine(indent + "            {0},{1},{2}", tp.pos.LngString(7),
                tp.pos.LatString(7),
                tp.altitude.ToString("f2", CultureInfo.InvariantCulture));
            sw.WriteLine(indent + "        </coordinates>");
            sw.WriteLine(indent + "    </Point>");
            // This timestamp uses the running machine's time zone through ToLocalTime, while the
            // table rows use the track's TimeZoneOffset.
            sw.WriteLine(indent + "    <TimeStamp><when>{0}</when></TimeStamp>",
                tp.dateTime.ToLocalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'zzz", CultureInfo.InvariantCulture));
            sw.WriteLine(indent + "</Placemark>");
        }

        private static void AddFolderTrack(StreamWriter sw, KmlSettings settings,
            Track track)
        {
            // One folder holding a single placemark: a line through every track point in the
            // configured colour and width, plus a summary table. Its visibility is on when
            // initialNormalTrack is true, the opposite of the speed track folder.
            sw.WriteLine("    <Folder>");
            sw.WriteLine("        <name>Track</name>");
            sw.WriteLine("        <visibility>{0}</visibility>",
                settings.initialNormalTrack? "1" : "0");
            sw.WriteLine("        <Placemark>");
            sw.WriteLine("            <name>");
            sw.WriteLine("                Track statistics:");
            sw.WriteLine("            </name>");
            sw.WriteLine("            <visibility>{0}</visibility>",
                settings.initialNormalTrack? "1" : "0");
            sw.WriteLine("            <Style>");
            sw.WriteLine("                <Icon>");
            sw.WriteLine("                    <href>root://icons/palette-2.png</href>");
            sw.WriteLine("                    <y>128</y><w>32</w><h>32</h>");
            sw.WriteLine("                </Icon>");
            sw.WriteLine("                <LineStyle>");
            sw.WriteLine("                    <color>");
            // The configured red-green-blue colour is converted to KML order here.
            sw.WriteLine("                        {0}", GoogleColor(settings.trackColor));
            sw.WriteLine("                    </color>");
            sw.WriteLine("                    <width>{0}</width>", settings.trackLineWidth);
            sw.WriteLine("                </LineStyle>");
            sw.WriteLine("            </Style>");
            sw.WriteLine("            <LineString>");
            // Tessellation lets the line follow the terrain between points.
            sw.WriteLine("                <tessellate>1</tessellate>");
            sw.WriteLine("                <coordinates>");
            // Every point in the track's enumeration order becomes one vertex with its altitude.
            foreach (TrackPoint tp in track)
            {
                sw.WriteLine("                    {0},{1},{2}", tp.pos.LngString(7),
                    tp.pos.LatString(7),
                    tp.altitude.ToString("f2", CultureInfo.InvariantCulture));
            }
            sw.WriteLine("                </coordinates>");
            sw.WriteLine("            </LineString>");
            sw.WriteLine("            <description><![CDATA[");
            sw.WriteLine("                <description>");
            sw.WriteLine("                <table border=1>");
            sw.WriteLine("                    <tbody>");
            // Summary rows come straight from Track properties; only the distances are converted.
            sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>", "Trackpoints", track.Count);
            sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>", "Waypoints", track.WaypointCount);
            sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>", "Track Time", track.Duration);
            sw.WriteLine("                    <tr><td>{0}<td>{1} km</tr>",
                "Track Distance [km]", (track.Distance/1000d).ToString("f2",
                CultureInfo.InvariantCulture));
            // Metres times 0.000621371192 gives miles: 10000 m shows as 6.21 mi.
            sw.WriteLine("                    <tr><td>{0}<td>{1} mi</tr>",
                "Track Distance [mi]", (track.Distance* 0.000621371192).ToString("f2",
                CultureInfo.InvariantCulture));
            // Formatted with the current culture, unlike the distance rows above.
            sw.WriteLine("                    <tr><td>{0}<td>{1} km/h</tr>",
                "Track Speed", track.SpeedBrutto.ToString("f2"));
            sw.WriteLine("                    </tbody>");
            sw.WriteLine("                </table>");
            sw.WriteLine("                </description>");
            sw.WriteLine("            ]]></description>");
            sw.WriteLine("        </Placemark>");
            sw.WriteLine("    </Folder>");
        }
        private static void AddFolderWaypoints(StreamWriter sw,
            KmlSettings settings, Track track)
        {
            // Placemarks only for points flagged as waypoints, named WP-index and using the
            // push-to-log style map.
            sw.WriteLine("    <Folder>");
            sw.WriteLine("        <name>Waypoints</name>");
            sw.WriteLine("        <visibility>1</visibility>");
            foreach (TrackPoint tp in track)
            {
                if (tp.isWaypoint)
                {
                    AddPlacemark(track, "        ", sw, "WP", tp,
                        "StyleMap_PushToLogPoint", settings);
                }
            }
            sw.WriteLine("    </Folder>");
        }
        private static void AddFolderTrackpoints(StreamWriter sw,
            KmlSettings settings, Track track)
        {
            // One placemark per track point, named TP-index. Style precedence: index 0 gets the
            // start style, index Count-1 the end style, then waypoints the push-to-log style, the
            // rest the plain style, so a waypoint at either end shows as start or end. A one-point
            // track matches index 0 first and gets the start style.
            sw.WriteLine("    <Folder>");
            sw.WriteLine("        <name>Trackpoints</name>");
            sw.WriteLine("        <visibility>1</visibility>");
            foreach (TrackPoint tp in track)
            {
                AddPlacemark(track, "        ", sw, "TP", tp, ((tp.idx == 0) ?
                    "StyleMap_StartTrackPoint"
                : (tp.idx == (track.Count-1)) ?
                    "StyleMap_EndTrackPoint"
                : (tp.isWaypoint)?
                    "StyleMap_PushToLogPoint"
                    : "StyleMap_TrackPoint"), settings);
            }
            sw.WriteLine("    </Folder>");
        }

        // Google Earth style speed track in km/h
        private static void AddFolderSpeedTrackKMH(StreamWriter sw,
            KmlSettings settings, Track track)
        {
            // Splits the track into runs of consecutive points in the same speed bucket and writes
            // each run as a placemark whose line has that bucket's colour. A new run begins with
            // the previous point so adjacent segments join. Visibility is the inverse of the Track
            // folder's.
            sw.WriteLine("    <Folder>");
            sw.WriteLine("        <name>Speed Track (km/h)</name>");
            sw.WriteLine("        <visibility>{0}</visibility>",
                settings.initialNormalTrack? "0" : "1");
            sw.WriteLine("        <open>0</open>");
            // FolderIndex is the bucket of the open placemark, -1 while none is open;
            // PlacemarkIndex counts placemarks written, so a value above zero means one must be
            // closed before the next is opened.
            int FolderIndex = -1;
            int PlacemarkIndex = 0;
            // Starts at 1 because each step joins point i-1 to point i and the speed at point i
            // picks the colour; a track with fewer than two points yields an empty folder.
            for (int i = 1; i < track.Count; i += 1)
            {
                // Bucket is the first limit index whose limit is at least the point's speed; above
                // every limit the loop ends at Count, the index of the last colour. With the
                // defaults 35 km/h lands in bucket 1 (<= 40) and 130 km/h in bucket 6.
                int folderIndex = 0;
                for (; folderIndex < settings.sptrLimits.Count;
                    folderIndex += 1)
                {
                    if (folderIndex >= settings.sptrLimits.Count ||
                        track[i].relSpeed <= settings.sptrLimits[folderIndex])
                    {
                        break;
                    }
                }
                // A bucket change closes the open placemark, if any, and opens a new numbered
                // segment in the new colour.
                if (FolderIndex != folderIndex)
                {
                    FolderIndex = folderIndex;
                    if (PlacemarkIndex > 0)
                    {
                        sw.WriteLine("            </coordinates></LineString>");
                        sw.WriteLine("        </Placemark>");
                    }
                    sw.WriteLine("        <Placemark>");
                    sw.WriteLine("            <name>");
                    sw.WriteLine("                Segment {0}", ++PlacemarkIndex);
                    sw.WriteLine("            </name>");
                    sw.WriteLine("            <visibility>{0}</visibility>",
                        settings.initialNormalTrack? "0" : "1");
                    sw.WriteLine("            <Style><LineStyle><color>");
                    // Indexes sptrColors by bucket, so the colour list needs one more entry than
                    // the limit list to cover speeds above the top limit.
                    sw.WriteLine("                {0}",
                        GoogleColor(settings.sptrColors[FolderIndex]));
                    sw.WriteLine("            </color>" +
                        "<colorMode>normal</colorMode><width>{0}</width></LineStyle></Style>",
                        settings.sptrLineWidth);
                    sw.WriteLine("            <LineString><tessellate>1</tessellate><coordinates>");
                    // The new segment repeats the previous point so it starts where the last
                    // segment ended.
                    sw.WriteLine("                {0},{1}", track[i - 1].pos.LngString(7),
                        track[i - 1].pos.LatString(7));
                }
                // Speed track vertices carry no altitude, only longitude and latitude.
                sw.WriteLine("                {0},{1}", track[i].pos.LngString(7),
                    track[i].pos.LatString(7));
                // On the last point the still-open placemark is closed, so the output is well
                // formed when the loop ends.
                if (i >= track.Count - 1)
                {
                    sw.WriteLine("            </coordinates></LineString>");
                    sw.WriteLine("        </Placemark>");
                }
            }
            sw.WriteLine("    </Folder>");
        }
        /// <summary>
        /// Added to every curtain height; it is zero and nothing shown changes it.
        /// </summary>
        private static double groundOffset = 0;

        /// <summary>
        /// Returns the curtain height in metres above ground for one point.
        /// </summary>
        private delegate double PropVal(Track track, TrackPoint tp);

        private static void AddFolderPropAboveTrack(StreamWriter sw,
            KmlSettings settings, Track track, string name, PropVal propVal)
        {
            // Writes a hidden folder holding one extruded line in relativeToGround mode, which
            // Google Earth draws as a curtain from the ground up to the height propVal returns at
            // each point. The line colour is opaque and the fill is partly transparent. Heights
            // use one decimal and the invariant culture.
            sw.WriteLine("    <Folder>");
            sw.WriteLine("        <name>{0}</name>", name);
            sw.WriteLine("        <visibility>0</visibility>");
            sw.WriteLine("        <open>0</open>");
            sw.WriteLine("        <Placemark>");
            sw.WriteLine("            <visibility>0</visibility>");
            sw.WriteLine("            <open>0</open>");
            sw.WriteLine("            <Style>");
            sw.WriteLine("                <LineStyle>");
            sw.WriteLine("                    <color>ff00ffff</color>");
            sw.WriteLine("                </LineStyle>");
            sw.WriteLine("                <PolyStyle>");
            sw.WriteLine("                    <color>5f00ff00</color>");
            sw.WriteLine("                </PolyStyle>");
            sw.WriteLine("            </Style>");
            sw.WriteLine("            <LineString>");
            sw.WriteLine("                <extrude>1</extrude>");
            sw.WriteLine("                <tessellate>1</tessellate>");
            sw.WriteLine("                <altitudeMode>relativeToGround</altitudeMode>");
            sw.WriteLine("                <coordinates>");
            foreach (TrackPoint tp in track)
            {
                sw.WriteLine("                {0},{1},{2}",
                    tp.pos.LngString(7), tp.pos.LatString(7),
                    propVal(track, tp).ToString("0.0", CultureInfo.InvariantCulture));
            }
            sw.WriteLine("                </coordinates>");
            sw.WriteLine("            </LineString>");
            sw.WriteLine("        </Placemark>");
            sw.WriteLine("    </Folder>");
        }
        private static void AddFolderAltAboveTrack(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // Scales altitude between the track's minimum and maximum: with AltMin 200, AltMax 600
            // and a point at 500 the fraction is 300/400 = 0.75, i.e. 75 m at the default 100.
            AddFolderPropAboveTrack(sw, settings, track, "Height Above Track",
                delegate(Track tr, TrackPoint tp)
                {
                    double relAlt = tp.altitude - track.AltMin;
                    double range = tr.AltMax - tr.AltMin;
                    double quot = relAlt / range;
                    return groundOffset + quot * settings.altAboveTrackMeters;
                });
        }
        private static void AddFolderSpeedAboveTrack(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // Uses a range from zero up to SpeedMax: with SpeedMin 0 and SpeedMax 50, a point at
            // 25 km/h is 0.5, i.e. 50 m at the default height.
            AddFolderPropAboveTrack(sw, settings, track, "Speed Above Track",
                delegate(Track tr, TrackPoint tp)
                {
                    double relSpeed = tp.relSpeed - tr.SpeedMin;
                    double range = tr.SpeedMax - 0; // speed always starts at 0
                    double quot = relSpeed / range;
                    return groundOffset + quot * settings.speedAboveTrackMeters;
                });
        }
        private static void AddFolderPdopAboveTrack(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // A negative PDOP is replaced by the configured min. With the default min 99 and max 0
            // the inverted branch applies: PDOP 1.5 gives 1 - 1.5/99 = 0.985, about 98.5 m, while
            // a replaced reading of 99 gives 0 and sits on the ground.
            AddFolderPropAboveTrack(sw, settings, track, "PDOP Above Track",
                delegate (Track tr, TrackPoint tp)
                {
                    double pdop = (tp.pdop<0)? settings.pdopAboveTrackMin
                        : tp.pdop;
                    double quot;
                    if (settings.pdopAboveTrackMin < settings.pdopAboveTrackMax)
                    {
                        quot = (pdop - settings.pdopAboveTrackMin)
                        /((double)settings.pdopAboveTrackMax
                        - (double)settings.pdopAboveTrackMin);
                    } else {
                        quot = 1 - (pdop - settings.pdopAboveTrackMax)
                        /((double)settings.pdopAboveTrackMin
                        - (double)settings.pdopAboveTrackMax);
                    }
                    return groundOffset + quot * settings.pdopAboveTrackMeters;
                });
        }
        private static void AddFolderHdopAboveTrack(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // Same mapping as PDOP using the HDOP settings; a negative reading is replaced by
            // hdopAboveTrackMin.
            AddFolderPropAboveTrack(sw, settings, track, "HDOP Above Track",
                delegate (Track tr, TrackPoint tp)
                {
                    double hdop = (tp.hdop<0)? settings.hdopAboveTrackMin
                        : tp.hdop;
                    double quot;
                    if (settings.hdopAboveTrackMin < settings.hdopAboveTrackMax)
                    {
                        quot = (hdop - settings.hdopAboveTrackMin)
                        / ((double)settings.hdopAboveTrackMax
                        - (double)settings.hdopAboveTrackMin);
                    } else {
                        quot = 1 - (hdop - settings.hdopAboveTrackMax)
                        / ((double)settings.hdopAboveTrackMin
                        - (double)settings.hdopAboveTrackMax);
                    }
                    return groundOffset + quot * settings.hdopAboveTrackMeters;
                });
        }
        private static void AddFolderVdopAboveTrack(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // Same mapping as PDOP using the VDOP settings; a negative reading is replaced by
            // vdopAboveTrackMin.
            AddFolderPropAboveTrack(sw, settings, track, "VDOP Above Track",
                delegate (Track tr, TrackPoint tp)
                {
                    double vdop = (tp.vdop<0)? settings.vdopAboveTrackMin
                        : tp.vdop;
                    double quot;
                    if (settings.vdopAboveTrackMin < settings.vdopAboveTrackMax)
                    {
                        quot = (vdop - settings.vdopAboveTrackMin)
                        / ((double)settings.vdopAboveTrackMax
                        - (double)settings.vdopAboveTrackMin);
                    } else {
                        quot = 1 - (vdop - settings.vdopAboveTrackMax)
                        / ((double)settings.vdopAboveTrackMin
                        - (double)settings.vdopAboveTrackMax);
                    }
                    return groundOffset + quot * settings.vdopAboveTrackMeters;
                });
        }
        private static void AddFolderSivAboveTrack(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // Satellite count cast to double; a negative count is replaced by sivAboveTrackMin,
            // which with the default 0..12 puts it on the ground.
            AddFolderPropAboveTrack(sw, settings, track, "Satellites In View Above Track",
                delegate(Track tr, TrackPoint tp)
                {
                    double siv = (tp.satsInView<0)? settings.sivAboveTrackMin
                        : (double)tp.satsInView;
                    double quot;
                    if (settings.sivAboveTrackMin < settings.sivAboveTrackMax)
                    {
                        quot = (siv - settings.sivAboveTrackMin)
                        / ((double)settings.sivAboveTrackMax
                        - (double)settings.sivAboveTrackMin);
                    } else {
                        quot = 1 - (siv - settings.sivAboveTrackMax)
                        / ((double)settings.sivAboveTrackMin
                        - (double)settings.sivAboveTrackMax);
                    }
                    return groundOffset + quot * settings.sivAboveTrackMeters;
                });
        }
        private static void AddFolderHeartRateAboveTrack(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // Heart rate cast to double; a negative reading is replaced by heartRateAboveTrackMin
            // and so lands on the ground with the default 0..200 range.
            AddFolderPropAboveTrack(sw, settings, track, "Heart Rate Above Track",
                delegate(Track tr, TrackPoint tp)
                {
                    double heartRate = (tp.heartRate<0)? settings.heartRateAboveTrackMin
                        : (double)tp.heartRate;
                    double quot;
                    if (settings.heartRateAboveTrackMin < settings.heartRateAboveTrackMax)
                    {
                        quot = (heartRate - settings.heartRateAboveTrackMin)
                        / ((double)settings.heartRateAboveTrackMax
                        - (double)settings.heartRateAboveTrackMin);
                    } else {
                        quot = 1 - (heartRate - settings.heartRateAboveTrackMax)
                        / ((double)settings.heartRateAboveTrackMin
                        - (double)settings.heartRateAboveTrackMax);
                    }
                    return groundOffset + quot * settings.heartRateAboveTrackMeters;
                });
        }
        private static void AddFolderPostMarksKM(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // distance posts every km
            sw.WriteLine("    <Folder>");
            // Hidden folder with one placemark per point that TrackPointListByDistance returns for
            // the spacing in metres.
            sw.WriteLine("        <name>Distance Posts (every {0} kilometer(s))</name>", settings.kmPostsKilometers);
            sw.WriteLine("        <visibility>0</visibility>");
            sw.WriteLine("        <open>0</open>");
            List<TrackPoint> kmList =
                track.TrackPointListByDistance((settings.kmPostsKilometers)*1000);
            // Labels start at the spacing and grow by it: with 2 km spacing the posts read KM-2,
            // KM-4, KM-6 in list order.
            int kmPostNum = settings.kmPostsKilometers;
            foreach (TrackPoint tp in kmList)
            {
                sw.WriteLine("    <Placemark>");
                sw.WriteLine("        <name>");
                sw.WriteLine("            KM-{0}", kmPostNum);
                sw.WriteLine("        </name>");
                sw.WriteLine("        <description><![CDATA[");
                sw.WriteLine("            <table border=1>");
                sw.WriteLine("                <tbody>");
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "KM Point", kmPostNum.ToString());
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Date", tp.dateTime.Add(track.TimeZoneOffset).ToString("yyyy-MM-dd HH:mm:ss"));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Lat.", tp.pos.LatString(settings.posFormat, CoordFormatOpts.HtmlChars));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Lon.", tp.pos.LngString(settings.posFormat, CoordFormatOpts.HtmlChars));
                sw.WriteLine("                    <tr><td>{0}<td>{1} m</tr>",
                    "Alt.", tp.altitude.ToString("f2", CultureInfo.InvariantCulture));
                sw.WriteLine("                    <tr><td>{0}<td>{1} km/h</tr>",
                    "Speed", tp.relSpeed.ToString("f2", CultureInfo.InvariantCulture));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Elapsed time", tp.trackTimeSpan.ToString());
                sw.WriteLine("                    <tr><td>{0}<td>{1} km</tr>",
                    "Abs. distance", (tp.absDistance/1000d).ToString("f2",
                    CultureInfo.InvariantCulture));
                sw.WriteLine("                </tbody>");
                sw.WriteLine("            </table>");
                sw.WriteLine("        ]]></description>");
                sw.WriteLine("        <visibility>0</visibility>");
                sw.WriteLine("        <styleUrl>");
                // Refers to the blue-pushpin style map written by AddTrack.
                sw.WriteLine("            #{0}", "StyleMap_KMPostPoint");
                sw.WriteLine("        </styleUrl>");
                sw.WriteLine("        <Point>");
                sw.WriteLine("            <coordinates>");
                sw.WriteLine("                {0},{1}", tp.pos.LngString(7),
                    tp.pos.LatString(7));
                sw.WriteLine("            </coordinates>");
                sw.WriteLine("        </Point>");
                sw.WriteLine("    </Placemark>");
                kmPostNum += settings.kmPostsKilometers;
            }
            sw.WriteLine("    </Folder>");
        }

        private static void AddFolderPostMarksMI(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // distance posts every mile
            sw.WriteLine("    <Folder>");
            sw.WriteLine("        <name>Distance Posts (every {0} mile(s))</name>",
                settings.miPostsMiles);
            sw.WriteLine("        <visibility>0</visibility>");
            sw.WriteLine("        <open>0</open>");
            // Mile spacing in metres: 2 miles gives 3218.688 m.
            List<TrackPoint> miList =
                track.TrackPointListByDistance(settings.miPostsMiles * 1609.344);
            // Labels start at the mile spacing and grow by it, like the kilometre posts.
            int miPostNum = settings.miPostsMiles;
            foreach (TrackPoint tp in miList)
            {
                sw.WriteLine("    <Placemark>");
                sw.WriteLine("        <name>");
                sw.WriteLine("            MI-{0}", miPostNum);
                sw.WriteLine("        </name>");
                sw.WriteLine("        <description><![CDATA[");
                sw.WriteLine("            <table border=1>");
                sw.WriteLine("                <tbody>");
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Mile Point", miPostNum);
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Date", tp.dateTime.Add(track.TimeZoneOffset).ToString("yyyy-MM-dd HH:mm:ss"));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Lat.", tp.pos.LatString(settings.posFormat, CoordFormatOpts.HtmlChars));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Lon.", tp.pos.LngString(settings.posFormat, CoordFormatOpts.HtmlChars));
                sw.WriteLine("                    <tr><td>{0}<td>{1} m</tr>",
                    "Alt.", tp.altitude.ToString("f2", CultureInfo.InvariantCulture));
                sw.WriteLine("                    <tr><td>{0}<td>{1} km/h</tr>",
                    "Speed", tp.relSpeed.ToString("f2", CultureInfo.InvariantCulture));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Elapsed time", tp.trackTimeSpan.ToString());
                sw.WriteLine("                    <tr><td>{0}<td>{1} km</tr>",
                    "Abs. distance", (tp.absDistance/1000d).ToString("f2",
                    CultureInfo.InvariantCulture));
                sw.WriteLine("                </tbody>");
                sw.WriteLine("            </table>");
                sw.WriteLine("        ]]></description>");
                sw.WriteLine("        <visibility>0</visibility>");
                sw.WriteLine("        <styleUrl>");
                sw.WriteLine("            #{0}", "StyleMap_MIPostPoint");
                sw.WriteLine("        </styleUrl>");
                sw.WriteLine("        <Point>");
                sw.WriteLine("            <coordinates>");
                sw.WriteLine("                {0},{1}", tp.pos.LngString(7),
                    tp.pos.LatString(7));
                sw.WriteLine("            </coordinates>");
                sw.WriteLine("        </Point>");
                sw.WriteLine("    </Placemark>");
                miPostNum += settings.miPostsMiles;
            }
            sw.WriteLine("    </Folder>");
        }

        private static void AddFolderPostMarksTime(StreamWriter sw,
                KmlSettings settings, Track track)
        {
            // The minute setting becomes a TimeSpan whose TotalSeconds, cast to ulong, is the
            // interval passed to TrackPointListByTime: 10 minutes gives 600.
            TimeSpan timeSpan = TimeSpan.FromMinutes(settings.timePostMinutes);
            // time posts
            sw.WriteLine("    <Folder>");
            sw.WriteLine("        <name>Time Posts ({0} min)</name>",
                settings.timePostMinutes);
            sw.WriteLine("        <visibility>0</visibility>");
            sw.WriteLine("        <open>0</open>");
            List<TrackPoint> timeList =
                track.TrackPointListByTime((ulong)timeSpan.TotalSeconds);
            foreach (TrackPoint tp in timeList)
            {
                sw.WriteLine("    <Placemark>");
                sw.WriteLine("        <name>");
                // Time posts are labelled with the point's elapsed track time rather than a
                // running count.
                sw.WriteLine("            T-{0}", tp.trackTimeSpan);
                sw.WriteLine("        </name>");
                sw.WriteLine("        <description><![CDATA[");
                sw.WriteLine("            <table border=1>");
                sw.WriteLine("                <tbody>");
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Time Point", tp.trackTimeSpan);
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Date", tp.dateTime.Add(track.TimeZoneOffset).ToString("yyyy-MM-dd HH:mm:ss"));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Lat.", tp.pos.LatString(settings.posFormat, CoordFormatOpts.HtmlChars));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Lon.", tp.pos.LngString(settings.posFormat, CoordFormatOpts.HtmlChars));
                sw.WriteLine("                    <tr><td>{0}<td>{1} m</tr>",
                    "Alt.", tp.altitude.ToString("f2", CultureInfo.InvariantCulture));
                sw.WriteLine("                    <tr><td>{0}<td>{1} km/h</tr>",
                    "Speed", tp.relSpeed.ToString("f2", CultureInfo.InvariantCulture));
                sw.WriteLine("                    <tr><td>{0}<td>{1}</tr>",
                    "Elapsed time", tp.trackTimeSpan.ToString());
                sw.WriteLine("                    <tr><td>{0}<td>{1} km</tr>",
                    "Abs. distance", (tp.absDistance/1000d).ToString("f2",
                    CultureInfo.InvariantCulture));
                sw.WriteLine("                </tbody>");
                sw.WriteLine("            </table>");
                sw.WriteLine("        ]]></description>");
                sw.WriteLine("        <visibility>0</visibility>");
                sw.WriteLine("        <styleUrl>");
                sw.WriteLine("            #{0}", "StyleMap_TimePostPoint");
                sw.WriteLine("        </styleUrl>");
                sw.WriteLine("        <Point>");
                sw.WriteLine("            <coordinates>");
                sw.WriteLine("                {0},{1}", tp.pos.LngString(7),
                    tp.pos.LatString(7));
                sw.WriteLine("            </coordinates>");
                sw.WriteLine("        </Point>");
                sw.WriteLine("    </Placemark>");
            }
            sw.WriteLine("    </Folder>");
        }

        private static string AddSpeedTrackLegend(StreamWriter sw,
                KmlSettings settings, string tmpDir, Track track)
        {
            // Renders the legend PNG into tmpDir first; the overlay references it by bare file
            // name, which resolves inside the KMZ once CreateKMZ zips it.
            string speedTrackBitmap = SpeedTrackBitmap(settings, tmpDir);
            sw.WriteLine("    <ScreenOverlay>");
            sw.WriteLine("        <name>Speed Track Legend</name>");
            sw.WriteLine("        <visibility>1</visibility> ");
            sw.WriteLine("        <Icon><href>{0}</href></Icon>",
                Path.GetFileName(speedTrackBitmap));
            // Both anchors are the same fraction (left edge, 10% up), so that point of the image
            // is pinned to that point of the screen.
            sw.WriteLine("        <overlayXY x=\"0\" y=\"0.1\" xunits=\"fraction\" yunits=\"fraction\"/>");
            sw.WriteLine("        <screenXY x=\"0\" y=\"0.1\" xunits=\"fraction\" yunits=\"fraction\"/>");
            sw.WriteLine("    </ScreenOverlay>");
            return speedTrackBitmap;
        }

        private static void AddStyleMap(StreamWriter sw, string styleName,
            string normScale, string normIcon, string highScale, string highIcon)
        {
            // Writes a StyleMap with a normal and a highlight icon style; placemarks refer to it
            // through '#' plus styleName.
            sw.WriteLine("    <StyleMap id=\"{0}\">", styleName);
            sw.WriteLine("        <Pair>");
            sw.WriteLine("            <key>normal</key>");
            sw.WriteLine("            <Style><IconStyle>");
            sw.WriteLine("                <scale>{0}</scale>", normScale);
            sw.WriteLine("                <Icon><href>{0}</href></Icon>", normIcon);
            sw.WriteLine("            </IconStyle></Style>");
            sw.WriteLine("        </Pair>");
            sw.WriteLine("        <Pair>");
            sw.WriteLine("            <key>highlight</key>");
            sw.WriteLine("            <Style><IconStyle>");
            sw.WriteLine("                <scale>{0}</scale>", highScale);
            sw.WriteLine("                <Icon><href>{0}</href></Icon>", highIcon);
            sw.WriteLine("            </IconStyle></Style>");
            sw.WriteLine("        </Pair>");
            sw.WriteLine("    </StyleMap>");
        }

        private static List<String> AddTrack(StreamWriter sw, KmlSettings settings,
            string tmpDir, Track track)
        {
            List<string> images = new List<string>();
            // The seven style maps go before any folder and their ids must match the literals used
            // by AddFolderTrackpoints, AddFolderWaypoints and the post folders.
            AddStyleMap(sw, "StyleMap_PushToLogPoint", "0.7",
                "http://gps.evmetix.tw/img/push_to_log.png",
                "1.0", "http://gps.evmetix.tw/img/push_to_log.png");
            AddStyleMap(sw, "StyleMap_StartTrackPoint", "0.7",
                "http://maps.google.com/mapfiles/kml/paddle/A.png",
                "1.0", "http://maps.google.com/mapfiles/kml/paddle/A.png");
            AddStyleMap(sw, "StyleMap_TrackPoint", "0.7",
                "http://maps.google.com/mapfiles/kml/shapes/placemark_circle.png",
                "1.0", "http://maps.google.com/mapfiles/kml/shapes/placemark_circle.png");
            AddStyleMap(sw, "StyleMap_EndTrackPoint", "0.7",
                "http://maps.google.com/mapfiles/kml/paddle/Z.png",
                "1.0", "http://maps.google.com/mapfiles/kml/paddle/Z.png");
            AddStyleMap(sw, "StyleMap_KMPostPoint", "0.7",
                "http://maps.google.com/mapfiles/kml/pushpin/blue-pushpin.png",
                "1.0", "http://maps.google.com/mapfiles/kml/pushpin/blue-pushpin.png");
            AddStyleMap(sw, "StyleMap_MIPostPoint", "0.7",
                "http://maps.google.com/mapfiles/kml/pushpin/grn-pushpin.png",
                "1.0", "http://maps.google.com/mapfiles/kml/pushpin/grn-pushpin.png");
            AddStyleMap(sw, "StyleMap_TimePostPoint", "0.7",
                "http://maps.google.com/mapfiles/kml/pushpin/ylw-pushpin.png",
                "1.0", "http://maps.google.com/mapfiles/kml/pushpin/ylw-pushpin.png");

            // Track, Trackpoints and Waypoints folders are always written, in this order, before
            // any optional folder.
            AddFolderTrack(sw, settings, track);
            AddFolderTrackpoints(sw, settings, track);
            AddFolderWaypoints(sw, settings, track);
            // The legend image is only created together with the speed track, so the returned list
            // is either empty or holds that one PNG.
            if (settings.incSpeedTrack)
            {
                string speedTrackBitmap = AddSpeedTrackLegend(sw, settings, tmpDir, track);
                images.Add(speedTrackBitmap);
                AddFolderSpeedTrackKMH(sw, settings, track);
            }
            // Optional folders follow in fixed order; each inc flag controls exactly one of them.
            if (settings.incKmPosts)
            {
                AddFolderPostMarksKM(sw, settings, track);
            }
            if (settings.incMiPosts)
            {
                AddFolderPostMarksMI(sw, settings, track);
            }
            if (settings.incTimePosts)
            {
                AddFolderPostMarksTime(sw, settings, track);
            }
            if (settings.incAltAboveTrack)
            {
                AddFolderAltAboveTrack(sw, settings, track);
            }
            if (settings.incSpeedAboveTrack)
            {
                AddFolderSpeedAboveTrack(sw, settings, track);
            }
            if (settings.incPdopAboveTrack)
            {
                AddFolderPdopAboveTrack(sw, settings, track);
            }
            if (settings.incHdopAboveTrack)
            {
                AddFolderHdopAboveTrack(sw, settings, track);
            }
            if (settings.incVdopAboveTrack)
            {
                AddFolderVdopAboveTrack(sw, settings, track);
            }
            if (settings.incSivAboveTrack)
            {
                AddFolderSivAboveTrack(sw, settings, track);
            }
            if (settings.incHeartRateAboveTrack)
            {
                AddFolderHeartRateAboveTrack(sw, settings, track);
            }
            return images;
        }
        #endregion // KML file parts output


        public static bool CreateKMZ(string dstFileName, Track track,
            SortedDictionary<string, FileProp> dict, KmlSettings settings)
        {
            // GetTempFileName creates a unique empty file; that file is deleted and its path
            // reused as the scratch directory, which the KML path was already built from.
            string tempDir = Path.GetTempFileName();
            string file = Path.Combine(tempDir, "avwgs.kml");
            File.Delete(tempDir);
            // The only failure reported through the return value; exceptions from file, image or
            // zip calls propagate to the caller.
            if (Directory.CreateDirectory(tempDir) == null)
            {
                return false;
            }

            if (settings.trackName == null)
            {
                // Derives the name from the destination file without its extension, e.g. trip.kmz
                // gives trip; this changes the caller's settings object.
                settings.trackName = Path.GetFileNameWithoutExtension(dstFileName);
            }
            // Every '#' is removed from the name before it is written.
            settings.trackName = settings.trackName.Replace("#", "");

            List<string> speedTrackBitmaps = new List<string>();
            List<string> images = null;
            // File.CreateText writes UTF-8, matching the encoding declared on the next line.
            using (StreamWriter sw = File.CreateText(file))
            {
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                sw.WriteLine("<kml xmlns=\"http://earth.google.com/kml/2.2\">");
                sw.WriteLine("<Document>");
                sw.WriteLine("    <name>{0:s}</name>", settings.trackName);
                sw.WriteLine("    <visibility>1</visibility>");

                // Track and photo parts are both optional; passing null for both yields a document
                // with only its name and visibility.
                if (track != null)
                {
                    speedTrackBitmaps = AddTrack(sw, settings, tempDir, track);
                }

                if (dict != null)
                {
                    images = KlmAddPhotoElemns(
                            sw, settings, tempDir, dict);
                }
                sw.WriteLine("</Document>");
                sw.WriteLine("</kml>");
            }

            // Working inside the scratch directory lets AddFile take bare names, so entries sit at
            // the archive root where the relative image hrefs in the KML point; the previous
            // directory is restored after saving.
            var cd = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(tempDir);
            using (ZipFile zip = new ZipFile(dstFileName))
            {
                // The KML is added first, before the photos and legend.
                zip.AddFile(Path.GetFileName(file));
                if (images != null)
                {
                    foreach (string img in images)
                    {
                        zip.AddFile(Path.GetFileName(img));
                    }
                }
                if (speedTrackBitmaps != null)
                {
                    foreach (string bmp in speedTrackBitmaps)
                    {
                        zip.AddFile(Path.GetFileName(bmp));
                    }
                }
                // Writes the archive to dstFileName; the files it reads are removed only
                // afterwards.
                zip.Save();
            }
            Directory.SetCurrentDirectory(cd);
            // Deletes the scratch directory with the KML, photos and legend inside it.
            Directory.Delete(tempDir, true);
            return true;
        }
    }
}
