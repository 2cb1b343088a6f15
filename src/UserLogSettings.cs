/*
 * Holds thirteen integer settings for a user log (a mode, five speed levels, four time boundaries,
 * and meters, degrees and seconds values) and copies them to and from a named section of an
 * OptionManager. ToFile builds a fresh OptionManager through ToOptions and saves it. FromFile
 * reads a file into a new OptionManager and then copies it into the fields through FromOptions.
 * The overloads without names use OmXmlName and OmSectionName. ToOptions and FromOptions must use
 * the same key strings, or saved values will not be read back.
 */
using System;

namespace FENVERIA
{
    public class UserLogSettings
    {
        /// <summary>
        /// These are static and writable, so changing them affects every later call to the
        /// overloads without names.
        /// </summary>
        public static String OmXmlName = "UserLogSettings";
        public static String OmSectionName = "UserLog";

        /// <summary>
        /// Fields start at 0 until FromOptions or FromFile assigns them. The values passed in
        /// FromOptions keep speeds rising (1, 20, 50, 80, 200) and time boundaries rising (3, 6, 9,
        /// 12), but nothing here enforces that order.
        /// </summary>
        public Int32 mode = 0;
        public Int32 speedMax = 0;
        public Int32 speedMin = 0;
        public Int32 speedLow = 0;
        public Int32 speedMid = 0;
        public Int32 speedHigh = 0;
        public Int32 degrees = 0;
        public Int32 seconds = 0;
        public Int32 meters = 0;
        public Int32 timeMinLow = 0;
        public Int32 timeLowMid = 0;
        public Int32 timeMidHigh = 0;
        public Int32 timeHighMax = 0;

        public OptionManager ToOptions()
        {
            return this.ToOptions(OmXmlName, OmSectionName);
        }

        /// <summary>
        /// Each call creates a new OptionManager, so these settings are never merged into an
        /// existing one.
        /// </summary>
        public OptionManager ToOptions(String xmlName, String section)
        {
            OptionManager om = new OptionManager(xmlName);

            om.SetValue(section, "mode", this.mode);
            om.SetValue(section, "speedMin", this.speedMin);
            om.SetValue(section, "speedLow", this.speedLow);
            om.SetValue(section, "speedMid", this.speedMid);
            om.SetValue(section, "speedHigh", this.speedHigh);
            om.SetValue(section, "speedMax", this.speedMax);

            om.SetValue(section, "timeMinLow", this.timeMinLow);
            om.SetValue(section, "timeLowMid", this.timeLowMid);
            om.SetValue(section, "timeMidHigh", this.timeMidHigh);
            om.SetValue(section, "timeHighMax", this.timeHighMax);

            om.SetValue(section, "meters", this.meters);
            om.SetValue(section, "degrees", this.degrees);
            om.SetValue(section, "seconds", this.seconds);

            return om;
        }

        public Boolean ToFile(String path, String xmlName, String section)
        {
            OptionManager om = this.ToOptions(xmlName, section);

            // Returns the Boolean result of Save.
            return om.Save(path);
        }

        public Boolean ToFile(String path)
        {
            return this.ToFile(path, OmXmlName, OmSectionName);
        }

        public void FromOptions(OptionManager om)
        {
            this.FromOptions(om, OmSectionName);
        }

        /// <summary>
        /// The third argument of each GetValue call differs from the field's initial 0.
        /// </summary>
        public void FromOptions(OptionManager om, String section)
        {
            this.mode = om.GetValue(section, "mode", 0);
            this.speedMin = om.GetValue(section, "speedMin", 1);
            this.speedLow = om.GetValue(section, "speedLow", 20);
            this.speedMid = om.GetValue(section, "speedMid", 50);
            this.speedHigh = om.GetValue(section, "speedHigh", 80);
            this.speedMax = om.GetValue(section, "speedMax", 200);

            this.timeMinLow = om.GetValue(section, "timeMinLow", 3);
            this.timeLowMid = om.GetValue(section, "timeLowMid", 6);
            this.timeMidHigh = om.GetValue(section, "timeMidHigh", 9);
            this.timeHighMax = om.GetValue(section, "timeHighMax", 12);

            this.meters = om.GetValue(section, "meters", 20);
            this.degrees = om.GetValue(section, "degrees", 5);
            this.seconds = om.GetValue(section, "seconds", 5);
        }

        public Boolean FromFile(String path, String section)
        {
            // Always uses OmXmlName, unlike ToFile, which accepts any XML name.
            OptionManager om = new OptionManager(OmXmlName);

            // If Read fails, the method returns false and leaves every field as it was.
            if (!om.Read(path))
                return false;

            this.FromOptions(om, section);

            return true;
        }

        public Boolean FromFile(String path)
        {
            return this.FromFile(path, OmSectionName);
        }
    }
}
