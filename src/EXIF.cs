/*
 * Loads an image through System.Drawing, reads and writes its EXIF property items as typed values,
 * and can write the changed image back over the source file. Each public getter first checks that
 * the tag is in PropertyIdList. It then hands the tag's raw bytes and length to a static decoder,
 * which reads values in machine byte order through BitConverter. Setters pack values into byte
 * arrays and pass them to SetProperty. The image stays open from construction until SaveFile or
 * Dispose, and SaveFile disposes it, so the instance should not be used after a save.
 */
using System;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing;
using Fraction2;
using System.IO;

namespace FENVERIA
{
    class EXIF : IDisposable
    {
        string filename;
        Image image;

        public EXIF(string filename)
        {
            this.filename = filename;
            // Image.FromFile keeps the source file locked until the image is disposed, which is
            // why SaveFile writes to a temporary path first.
            image = Image.FromFile(filename);
        }

        /// <summary>
        /// GPS tags use small IDs starting at 0, while the other members use the 0x9xxx and 0xAxxx
        /// range; all of them are cast to int as GDI+ property IDs.
        /// </summary>
        public enum ExifTag : ushort
        {
            ImageWidth = 0xA002,
            ImageHeight = 0xA003,
            ExifDTOrig = 0x9003,
            GpsVersion = 0, //	0x00	int32u
            GpsLatitudeRef = 1, //	0x01	string
            GpsLatitude = 2, //	0x02	rational64u[3]
            GpsLongitudeRef = 3, //	0x03	string
            GpsLongitude = 4, //	0x04	rational64u[3]
            GpsAltitudeRef = 5, //	0x05	int8u	
            GpsAltitude = 6, //	0x06	rational64u
            GpsTime = 7, //	0x07	rational64u[3]
            GpsSatellites = 8, //	0x08	string
            GpsStatus = 9, //	0x09	string
            GpsMeasureMode = 10, //	0x0A	string
            GpsDop = 11, //	0x0B	rational64u
            GpsSpeedRef = 12, //	0x0C	string
            GpsSpeed = 13, //	0x0D	rational64u
            GpsTrackRef = 14, //	0x0E	string
            GpsTrack = 15, //	0x0F	rational64u
            GpsImgDirRef = 16, //	0x10	string
            GpsImgDir = 17, //	0x11	rational64u
            GpsMapDatum = 18, //	0x12	string
            GpsDestLatRef = 19, //	0x13	string
            GpsDestLat = 20, //	0x14	rational64u[3]
            GpsDestLongRef = 21, //	0x15	string
            GpsDestLong = 22, //	0x16	rational64u[3]
            GpsDestBearRef = 23, //	0x17	string
            GpsDestBear = 24, //	0x18	rational64u
            GpsDestDistRef = 25, //	0x19	string
            GpsDestDist = 26, //	0x1A	rational64u
            GpsProcessingMethod = 27, //	0x1B	undef
            GpsAreaInformation = 28, //	0x1C	undef
            GpsDateStamp = 29, //	0x1D	string
            GpsDifferential = 30,//	0x1E	int16u
        }

        /// <summary>
        /// These values are written straight into PropertyItem.Type, so they must match the
        /// EXIF/TIFF type codes.
        /// </summary>
        public enum TagType : short
        {
            Unknown = 0,
            UByte = 1,
            String = 2,
            UInt16 = 3,
            UInt32 = 4,
            URational = 5,
            SByte = 6,
            Raw = 7,
            SInt16 = 8,
            SInt32 = 9,
            SRational = 10,
            SFloat = 11,
            DFloat = 12
        }

        public int JpgImageWidth()
        {
            return image.Width;
        }

        public int JpgImageHeight()
        {
            return image.Height;
        }

        /// <summary>
        /// Removes only these eight GPS tags, so others such as GpsTime or GpsDateStamp remain. The
        /// change is in memory only until SaveFile runs.
        /// </summary>
        public void RemoveGpsTagsFromFile()
        {
            RemovePropertyItem(ExifTag.GpsVersion);
            RemovePropertyItem(ExifTag.GpsLatitude);
            RemovePropertyItem(ExifTag.GpsLatitudeRef);
            RemovePropertyItem(ExifTag.GpsLongitude);
            RemovePropertyItem(ExifTag.GpsLongitudeRef);
            RemovePropertyItem(ExifTag.GpsAltitude);
            RemovePropertyItem(ExifTag.GpsAltitudeRef);
            RemovePropertyItem(ExifTag.GpsMapDatum);
        }

        /// <summary>
        /// Saves to a fresh temporary name and then replaces the original while keeping its
        /// creation time. Any exception is caught and reported as false.
        /// </summary>
        public bool SaveFile()
        {
            try
            {
                string tempFilePath = Path.GetTempFileName();
                // GetTempFileName creates an empty file, and deleting it leaves a unique unused
                // name for image.Save.
                File.Delete(tempFilePath);
                image.Save(tempFilePath);
                // Releases the lock taken by FromFile; without it the delete below would fail on
                // the locked original.
                image.Dispose();
                FileInfo oldfile = new FileInfo(filename);
                File.Delete(filename);
                File.Move(tempFilePath, filename);
                File.SetCreationTime(filename, oldfile.CreationTime);
                return true;
            }
            catch (Exception)
            {
                return false;
            }           
        }

        public void RemovePropertyItem(ExifTag pid)
        {
            // The presence check matters because GDI+ throws when asked to remove a tag the image
            // does not have.
            if (Array.IndexOf<Int32>(image.PropertyIdList, (int)pid) >= 0)
            {
                image.RemovePropertyItem((int)pid);
            }
        }

        /// <summary>
        /// On any failure the out value is left as DateTime.Now, so callers must check the return
        /// value rather than the date.
        /// </summary>
        public bool GetPropDateTime(ExifTag pid, out DateTime dateTime)
        {
            dateTime = DateTime.Now;
            if (Array.IndexOf<Int32>(image.PropertyIdList, (int)pid) < 0)
            {
                return false;
            }
            string dateTimeString = "";
            if (!GetString(image.GetPropertyItem((int)pid).Value, 0, image.GetPropertyItem((int)pid).Len, Encoding.ASCII, out dateTimeString))
            {
                return false;
            }

            // Expects the EXIF form with colons in the date part, for example "yyyy:MM:dd
            // HH:mm:ss", parsed with the invariant culture. The result is treated as local time,
            // and surrounding or inner whitespace is tolerated.
            if (!DateTime.TryParseExact(dateTimeString, "yyyy:MM:dd HH:mm:ss", new System.Globalization.CultureInfo(""), System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowTrailingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite | System.Globalization.DateTimeStyles.AssumeLocal, out dateTime))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes three unsigned rationals: degrees over 1, minutes over 1, and seconds as a
        /// Fraction rounded to 4 decimals. The sign is dropped by Math.Abs, so the hemisphere must
        /// be stored in the matching Ref tag with SetPropString.
        /// </summary>
        public bool SetPropGpsPos(ExifTag pid, double degrees)
        {
            Coord gpsInDegrees = new Coord(Math.Abs(degrees));
            Fraction gpsSecFrac = new Fraction(Math.Round(gpsInDegrees.Sec, 4));
            byte[] byteArray = new byte[24];
            Array.Copy(BitConverter.GetBytes((UInt32)gpsInDegrees.Deg), 0, byteArray, 0, 4);
            Array.Copy(BitConverter.GetBytes((UInt32)1), 0, byteArray, 4, 4);
            Array.Copy(BitConverter.GetBytes((UInt32)gpsInDegrees.Min), 0, byteArray, 8, 4);
            Array.Copy(BitConverter.GetBytes((UInt32)1), 0, byteArray, 12, 4);
            Array.Copy(BitConverter.GetBytes((UInt32)gpsSecFrac.Numerator), 0, byteArray, 16, 4);
            Array.Copy(BitConverter.GetBytes((UInt32)gpsSecFrac.Denominator), 0, byteArray, 20, 4);
            return SetProperty(pid, byteArray, TagType.URational);
        }

        public bool SetPropString(ExifTag pid, string str)
        {
            // EXIF ASCII values end in a NUL, and Len counts it. Encoding.ASCII turns non-ASCII
            // characters into '?'.
            byte[] strBytes = Encoding.ASCII.GetBytes(str + '\0');
            return SetProperty(pid, strBytes, TagType.String);
        }

        public bool SetPropURational(ExifTag pid, double value)
        {
            // Negative values lose their sign, and rounding to 4 decimals keeps the value that
            // Fraction converts short.
            value = Math.Round(Math.Abs(value), 4);
  
            Fraction valueFraction = new Fraction(value);
            byte[] byteArray = new byte[8];
            Array.Copy(BitConverter.GetBytes((UInt32)valueFraction.Numerator), 0, byteArray, 0, 4);
            Array.Copy(BitConverter.GetBytes((UInt32)valueFraction.Denominator), 0, byteArray, 4, 4);
            return SetProperty(pid, byteArray, TagType.URational);
        }

        /// <summary>
        /// Clones the first existing property item as a template, because PropertyItem cannot be
        /// constructed directly. This needs the image to already have at least one property item.
        /// An existing tag with the same ID is overwritten, and errors surface as exceptions rather
        /// than false.
        /// </summary>
        public bool SetProperty(ExifTag PID, byte[] data, TagType exifDataType)
        {
            PropertyItem pi = image.PropertyItems[0];
            pi.Id = (int)PID;
            pi.Value = data;
            pi.Type = (short)exifDataType;
            pi.Len = data.Length;
            image.SetPropertyItem(pi);
            return true;
        }

        /// <summary>
        /// Decodes three consecutive rationals at offsets 0, 8 and 16. The remaining length is
        /// passed each time, so a value shorter than 24 bytes fails. For example, 52/1, 30/1 and
        /// 36/1 give 52 + (30 + 36/60)/60 = 52.51. The result is unsigned; the sign comes from the
        /// Ref tag.
        /// </summary>
        public bool GetPropLatLon(ExifTag pid, out double latLon)
        {
            latLon = 0;

            if (Array.IndexOf<Int32>(image.PropertyIdList, (int)pid) < 0)
            {
                return false;
            }

            double degree = 0; 
            double minute = 0; 
            double second = 0; 
            byte[] value = image.GetPropertyItem((int)pid).Value;
            int length = image.GetPropertyItem((int)pid).Len;

            if (!GetURational(value, 0, length, out degree))
            {
                return false;
            }

            if (!GetURational(value, 8, length - 8, out minute))
            {
                return false;
            }

            if (!GetURational(value, 16, length - 16, out second))
            {
                return false;
            }

            latLon = degree + (minute + (second / 60)) / 60;

            return true;
        }

        public bool GetPropByte(ExifTag pid, out byte value)
        {
            value = 0;

            if (Array.IndexOf<Int32>(image.PropertyIdList, (int)pid) < 0)
            {
                return false;
            }

            // Reads only the first byte, such as GpsAltitudeRef.
            return GetByte(image.GetPropertyItem((int)pid).Value, 0, image.GetPropertyItem((int)pid).Len, out value);
        }

        public bool GetPropURational(ExifTag pid, out double value)
        {
            value = 0;

            if (Array.IndexOf<Int32>(image.PropertyIdList, (int)pid) < 0)
            {
                return false;
            }

            return GetURational(image.GetPropertyItem((int)pid).Value, 0, image.GetPropertyItem((int)pid).Len, out value);
            
        }

        public bool GetPropString(ExifTag pid, out string str)
        {
            str = "";

            if (Array.IndexOf<Int32>(image.PropertyIdList, (int)pid) < 0)
            {
                return false;
            }

            return GetString(image.GetPropertyItem((int)pid).Value, 0, image.GetPropertyItem((int)pid).Len, Encoding.ASCII, out str);

        }

        public bool GetPropUInt16(ExifTag pid, out UInt16 value)
        {
            value = 0;

            if (Array.IndexOf<Int32>(image.PropertyIdList, (int)pid) < 0)
            {
                return false;
            }

            return GetUInt16(image.GetPropertyItem((int)pid).Value, 0, image.GetPropertyItem((int)pid).Len, out value);
        }

        public bool GetPropUInt32(ExifTag pid, out UInt32 value)
        {
            value = 0;

            if (Array.IndexOf<Int32>(image.PropertyIdList, (int)pid) < 0)
            {
                return false;
            }

            return GetUInt32(image.GetPropertyItem((int)pid).Value, 0, image.GetPropertyItem((int)pid).Len, out value);
        }

        /// <summary>
        /// Only the length is checked. A zero denominator yields Infinity, or NaN for 0/0, through
        /// double division instead of failing. For example, 1 and 3 give 0.333…
        /// </summary>
        public static bool GetURational(byte[] data, int offset, int length, out double rat)
        {
            rat = 0;

            if (length < 8)
            {
                return false;
            }

            double numerator = BitConverter.ToUInt32(data, offset);
            double denominator = BitConverter.ToUInt32(data, offset + 4);
            rat = numerator / denominator;
            return true;
        }

        public static bool GetString(byte[] data, int offset, int length, Encoding encoding, out string str)
        {            
            // Always succeeds. Trailing NULs are trimmed, so "N\0" becomes "N", but embedded NULs
            // remain.
            str = encoding.GetString(data, offset, length).TrimEnd('\0');
            return true;
        }

        public static bool GetByte(byte[] data, int offset, int length, out byte num)
        {
            num = 0;

            if (length < 1)
            {
                return false;
            }
            num = data[offset];

            return true;
        }

        public static bool GetUInt16(byte[] data, int offset, int length, out UInt16 num)
        {
            num = 0;

            if (length < 2)
            {
                return false;
            }
            // Uses machine byte order; the raw EXIF byte order is not consulted.
            num = BitConverter.ToUInt16(data, offset);

            return true;
        }

        public static bool GetUInt32(byte[] data, int offset, int length, out UInt32 num)
        {
            num = 0;

            if (length < 4)
            {
                return false;
            }
            num = BitConverter.ToUInt32(data, offset);

            return true;
        }

        /// <summary>
        /// Nulling the field makes a second call do nothing.
        /// </summary>
        public void Dispose()
        {
            if (image != null)
            {
                image.Dispose();
            }
            image = null;
        }
    }
}
