using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace FENVERIA {
/*
 *  Coordinate formats
 *      DegMinSec   : [-]DD.MM'SS.SS" OR [-]DD°MM'SS.SS" OR [-]DD° MM' SS.SS"
 *      DegMin      : [-]DD.MM.MMMM"  OR [-]DD°MM.MMMM"  OR [-]DD° MM.MMMM"
 *      Deg         : [-]DD.DDDDDD°   OR [-]DD.DDDDDD
 */

/// <summary>
/// Coordinate class with supporting for DegMinSec, DegMin, and Deg
/// </summary>
public struct Coord : IComparable, IConvertible, IFormattable
{
    /// <summary>
    /// Only the fields of the form named by ivSource hold the position; the others stay zero.
    /// Magnitudes are stored without sign, and the sign lives only in ivNeg.
    /// </summary>
    bool ivNeg;
    int ivDegMinSec_Deg;
    int ivDegMinSec_Min;
    double ivDegMinSec_Sec;
     
    int ivDegMin_Deg;
    double ivDegMin_Min;
     
    double ivDeg_Deg;
    
    /// <summary>
    /// This variable holds the type of coordinate this coord structure was created with.
    /// </summary>
    CoordSource ivSource;

    /// <summary>
    /// Construct a new pos instance from a Degree-Min-Sec coordinate format
    /// </summary>
    /// <param name="deg">Number of degree</param>
    /// <param name="min">Number of minutes</param>
    /// <param name="sec">Number of seconds</param>
    /// <param name="neg">0:Positive, 1:negative</param>
    public Coord(int deg, int min, double sec, bool neg) {
        ivSource = CoordSource.DegMinSec;
        ivNeg = neg;
        // The magnitudes are stored as absolute values, so the sign of each part is ignored once
        // neg is given.
        ivDegMinSec_Deg = Math.Abs(deg);
        ivDegMinSec_Min = Math.Abs(min);
        ivDegMinSec_Sec = Math.Abs(sec);
        ivDegMin_Deg = 0;
        ivDegMin_Min = 0;
        ivDeg_Deg = 0;
    }

    /// <summary>
    /// The sign comes from the first nonzero part. (0, -30, 0) is negative because deg is zero and
    /// min is below zero, and (0, 0, 0) is positive.
    /// </summary>
    public Coord(int deg, int min, double sec)
        : this(deg, min, sec, deg != 0 ? deg < 0 : min != 0 ? min < 0 : sec < 0)
    {
    }

    /// <summary>
    /// Construct a new pos instance from a Degree-Min coordinate format
    /// </summary>
    /// <param name="deg">Number of degree</param>
    /// <param name="min">Number of minutes</param>
    /// <param name="neg">0:Positive, 1:negative</param>
    public Coord(int deg, double min, bool neg) {
        ivSource = CoordSource.DegMin;
        ivNeg = neg;
        ivDegMinSec_Deg = 0;
        ivDegMinSec_Min = 0;
        ivDegMinSec_Sec = 0;
        ivDegMin_Deg = Math.Abs(deg);
        ivDegMin_Min = Math.Abs(min);
        ivDeg_Deg = 0;
    }

    /// <summary>
    /// The sign comes from deg unless deg is zero, so (0, -15.5) is negative while (5, -15.5) is
    /// positive with 15.5 minutes.
    /// </summary>
    public Coord(int deg, double min)
        : this(deg, min, deg != 0 ? deg < 0 : min < 0)
    {
    }

    /// <summary>
    /// Construct a new pos instance from a Deg coordinate format
    /// </summary>
    /// <param name="deg">Number of degree</param>
    /// <param name="neg">0:Positive, 1:negative</param>
    public Coord(double deg, bool neg) {
        ivSource = CoordSource.Deg;
        ivNeg = neg;
        ivDegMinSec_Deg = 0;
        ivDegMinSec_Min = 0;
        ivDegMinSec_Sec = 0;
        ivDegMin_Deg = 0;
        ivDegMin_Min = 0;
        ivDeg_Deg = Math.Abs(deg);
    }

    /// <summary>
    /// Only values strictly below zero set the sign, so -0.0 gives a positive coordinate.
    /// </summary>
    public Coord(double deg) : this(deg, deg < 0) {
    }

    /// <summary>
    /// Construct a new coord from an existing coord
    /// </summary>
    /// <param name="coord">the existing coord</param>
    public Coord(Coord coord) {
        // This copies every field, including the ones of the unused forms, so the copy keeps the
        // same source form and compares exactly equal.
        ivSource = coord.ivSource;
        ivNeg = coord.ivNeg;
        ivDegMinSec_Deg = coord.ivDegMinSec_Deg;
        ivDegMinSec_Min = coord.ivDegMinSec_Min;
        ivDegMinSec_Sec = coord.ivDegMinSec_Sec;
        ivDegMin_Deg = coord.ivDegMin_Deg;
        ivDegMin_Min = coord.ivDegMin_Min;
        ivDeg_Deg = coord.ivDeg_Deg;
    }

    
    //
    // Static Functions for Conversions
    //

    /// <summary>
    /// Convert a Degree Minute Second coordinate to a Degree Minute Second coordinate
    /// </summary>
    /// <param name="dmsDeg">Degree number</param>
    /// <param name="dmsMin">Minute number</param>
    /// <param name="dmsSec">Second number</param>
    /// <param name="dmsNeg">0:Positive, 1:negative</param>
    /// <param name="deg">Ref Ret: Degree number</param>
    /// <param name="min">Ref Ret: Minute number</param>
    /// <param name="sec">Ref Ret: Second number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public static void DegMinSecToDegMinSec(int dmsDeg, int dmsMin, double dmsSec, bool dmsNeg, out int deg, out int min, out double sec, out bool neg) {
        // These identity conversions let the Get methods and ToString dispatch the same way for
        // every source form.
        neg = dmsNeg;
        deg = dmsDeg;
        min = dmsMin;
        sec = dmsSec;
    }

    /// <summary>
    /// Convert a Degree Minute Second coordinate to a Degree Minute coordinate
    /// </summary>
    /// <param name="dmsDeg">Degree number</param>
    /// <param name="dmsMin">Minute number</param>
    /// <param name="dmsSec">Second number</param>
    /// <param name="dmsNeg">0:Positive, 1:negative</param>
    /// <param name="deg">Ref Ret: Degree number</param>
    /// <param name="min">Ref Ret: Minute number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public static void DegMinSecToDegMin(int dmsDeg, int dmsMin, double dmsSec, bool dmsNeg, out int deg, out double min, out bool neg) {
        neg = dmsNeg;
        deg = dmsDeg;
        // Example: 43° 25' 1.176" gives 25 + 1.176 / 60 = 25.0196 minutes.
        min = dmsMin + (dmsSec / 60);
    }

    /// <summary>
    /// Convert a Degree Minute Second coordinate to a Degree coordinate
    /// </summary>
    /// <param name="dmsDeg">Degree number</param>
    /// <param name="dmsMin">Minute number</param>
    /// <param name="dmsSec">Second number</param>
    /// <param name="dmsNeg">0:Positive, 1:negative</param>
    /// <param name="deg">Ref Ret: total degree number </param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public static void DegMinSecToDeg(int dmsDeg, int dmsMin, double dmsSec, bool dmsNeg, out double deg, out bool neg) {
        neg = dmsNeg;
        // Example: 43° 25' 1.176" gives 43 + (25 + 0.0196) / 60 = 43.416994 degrees.
        deg = dmsDeg + ((dmsMin + (dmsSec / 60.0)) / 60.0);
    }

    /// <summary>
    /// Convert a Degree Minute coordinate to a Degree Minute Second coordinate
    /// </summary>
    /// <param name="dmDeg">Degree number</param>
    /// <param name="dmMin">Minute number</param>
    /// <param name="dmNeg">0:Positive, 1:negative</param>
    /// <param name="deg">Ref Ret: Degree number</param>
    /// <param name="min">Ref Ret: Minute number</param>
    /// <param name="sec">Ref Ret: Second number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public static void DegMinToDegMinSec(int dmDeg, double dmMin, bool dmNeg, out int deg, out int min, out double sec, out bool neg) {
        neg = dmNeg;
        deg = dmDeg;
        // Truncation keeps whole minutes, and the fraction becomes seconds. For 25.0196, min is 25
        // and sec is 0.0196 * 60 = 1.176.
        min = (int)Math.Truncate(dmMin);
        sec = (dmMin - min) * 60;
    }

    /// <summary>
    /// Convert a Degree Minute coordinate to a Degree Minute coordinate
    /// </summary>
    /// <param name="dmDeg">Degree number</param>
    /// <param name="dmMin">Minute number</param>
    /// <param name="dmNeg">0:Positive, 1:negative</param>
    /// <param name="deg">Ref Ret: Degree number</param>
    /// <param name="min">Ref Ret: Minute number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public static void DegMinToDegMin(int dmDeg, double dmMin, bool dmNeg, out int deg, out double min, out bool neg) {
        neg = dmNeg;
        deg = dmDeg;
        min = dmMin;
    }

    /// <summary>
    /// Convert a Degree Minute coordinate to a Degree coordinate
    /// </summary>
    /// <param name="dmDeg">Degree number</param>
    /// <param name="dmMin">Minute number</param>
    /// <param name="dmNeg">0:Positive, 1:negative</param>
    /// <param name="deg">Ref Ret: Total Degree number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public static void DegMinToDeg(int dmDeg, double dmMin, bool dmNeg, out double deg, out bool neg) {
        neg = dmNeg;
        // Example: 43° 25.01964' gives 43 + 25.01964 / 60 = 43.416994 degrees.
        deg = dmDeg + (dmMin / 60.0);
    }

    /// <summary>
    /// Convert a Degree coordinate to a Degree Minute Second coordinate
    /// </summary>
    /// <param name="dDeg">Total Degree number</param>
    /// <param name="dNeg">0:Positive, 1:negative</param>
    /// <param name="deg">Ref Ret: Degree number</param>
    /// <param name="min">Ref Ret: Minute number</param>
    /// <param name="sec">Ref Ret: Second number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public static void DegToDegMinSec(double dDeg, bool dNeg, out int deg, out int min, out double sec, out bool neg) {
        // Example: 43.416944 
        neg = dNeg;
        // The magnitude is taken here, so the sign of the result comes only from dNeg and never
        // from the sign of dDeg.
        dDeg = Math.Abs(dDeg);                              // ABS = 43.416944
        deg = (int)Math.Truncate(dDeg);                     // deg = 43
        double wrk = (dDeg - deg) * 60;                     // wrk = 0.416944 * 60 = 25.01664
        min = (int)Math.Truncate(wrk);                      // min = 25
        wrk = (wrk - min) * 60;                             // wrk = 0.01664 * 60 = 0.9984
        sec = wrk;
    }

    /// <summary>
    /// Convert a Degree coordinate to a Degree Minute coordinate
    /// </summary>
    /// <param name="dDeg">Total Degree number</param>
    /// <param name="dNeg">0:Positive, 1:negative</param>
    /// <param name="deg">Ref Ret: Degree number</param>
    /// <param name="min">Ref Ret: Minute number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public static void DegToDegMin(double dDeg, bool dNeg, out int deg, out double min, out bool neg) {
        // Example: 43.416994
        neg = dNeg;
        // The magnitude is taken here, so the sign of the result comes only from dNeg.
        dDeg = Math.Abs(dDeg);                              // ABS = 43.416994
        deg = (int)Math.Truncate(dDeg);                     // deg = 43
        min = (dDeg - deg) * 60;                            // min = (43.416994 - 43){43} * 60 {60} = 0.41699399999997566 * 60 = 25.01963999999854
    }

    /// <summary>
    /// Convert a Degree coordinate to a Degree coordinate
    /// </summary>
    /// <param name="dDeg">Total Degree number</param>
    /// <param name="dNeg">0:Positive, 1:negative</param>
    /// <param name="deg">Ref Ret: Total Degree number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public static void DegToDeg(double dDeg, bool dNeg, out double deg, out bool neg) {
        neg = dNeg;
        deg = dDeg;
    }

    /// <summary>
    /// Convert a the **current** coordinate to a Degree Minute Second coordinate
    /// </summary>
    /// <param name="deg">Ref Ret: Degree number</param>
    /// <param name="min">Ref Ret: Minute number</param>
    /// <param name="sec">Ref Ret: Second number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public void GetDegMinSec(out int deg, out int min, out double sec, out bool neg) {
        // The conversion is chosen by the form the value was built with, so the stored form is
        // never changed by reading.
        if (ivSource == CoordSource.DegMinSec) {
            DegMinSecToDegMinSec(ivDegMinSec_Deg, ivDegMinSec_Min, ivDegMinSec_Sec, ivNeg, out deg, out min, out sec, out neg);
        } else if (ivSource == CoordSource.DegMin) {
            DegMinToDegMinSec(ivDegMin_Deg, ivDegMin_Min, ivNeg, out deg, out min, out sec, out neg);
        } else {
            DegToDegMinSec(ivDeg_Deg, ivNeg, out deg, out min, out sec, out neg);
        }
    }

    /// <summary>
    /// Convert a the **current** coordinate to a Degree Minute coordinate
    /// </summary>
    /// <param name="deg">Ref Ret: Degree number</param>
    /// <param name="min">Ref Ret: Minute number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public void GetDegMin(out int deg, out double min, out bool neg) {
        if (ivSource == CoordSource.DegMinSec) {
            DegMinSecToDegMin(ivDegMinSec_Deg, ivDegMinSec_Min, ivDegMinSec_Sec, ivNeg, out deg, out min, out neg);
        } else if (ivSource == CoordSource.DegMin) {
            DegMinToDegMin(ivDegMin_Deg, ivDegMin_Min, ivNeg, out deg, out min, out neg);
        } else {
            DegToDegMin(ivDeg_Deg, ivNeg, out deg, out min, out neg);
        }
    }

    /// <summary>
    /// Convert a the **current** coordinate to a Degree coordinate
    /// </summary>
    /// <param name="deg">Ref Ret: Total Degree number</param>
    /// <param name="neg">Ref Ret: 0:Positive, 1:negative</param>
    public void GetDeg(out double deg, out bool neg) {
        if (ivSource == CoordSource.DegMinSec) {
            DegMinSecToDeg(ivDegMinSec_Deg, ivDegMinSec_Min, ivDegMinSec_Sec, ivNeg, out deg, out neg);
        } else if (ivSource == CoordSource.DegMin) {
            DegMinToDeg(ivDegMin_Deg, ivDegMin_Min, ivNeg, out deg, out neg);
        } else {
            DegToDeg(ivDeg_Deg, ivNeg, out deg, out neg);
        }
    }


    //
    // Properties
    //

    /// <summary>
    /// Return a **copy** of the neg variable
    /// </summary>
    public bool Neg
    {
        get
        {
            return ivNeg;
        }

        set
        {
            ivNeg = value;
        }
    }

    /// <summary>
    /// Return a **copy** of the deg number of the current coordinate
    /// </summary>
    public int Deg
    {
        get
        {
            int deg, min; double sec; bool neg;
            // This is the whole-degree part of the degrees-minutes-seconds form, without sign; the
            // sign is read through Neg.
            GetDegMinSec(out deg, out min, out sec, out neg);
            return deg;
        }

        set
        {
        }
    }

    /// <summary>
    /// Return a **copy** of the minute number of the current coordinate
    /// </summary>
    public int Min
    {
        get
        {
            int deg, min; double sec; bool neg;
            // This is the whole-minute part, 0 to 59 when the stored form is converted, and
            // without sign.
            GetDegMinSec(out deg, out min, out sec, out neg);
            return min;
        }

        set
        {
        }
    }

    /// <summary>
    /// Return a **copy** of the seconds number of the current coordinate
    /// </summary>
    public double Sec
    {
        get
        {
            int deg, min; double sec; bool neg;
            // These are the seconds left after whole degrees and minutes, without sign.
            GetDegMinSec(out deg, out min, out sec, out neg);
            return sec;
        }

        set
        {
        }
    }


    /// <summary>
    /// Return a **copy** of the total degrees number of the current coordinate
    /// </summary>
    public double TotalDegrees
    {
        get
        {
            double deg; bool neg;
            GetDeg(out deg, out neg);
            // The sign is applied here, so 43.416994 with neg set returns -43.416994.
            return deg * (neg == true ? -1 : 1);
        }

        set
        {
        }
    }

    /// <summary>
    /// Return a **copy** of the minutes number of the current coordinate
    /// </summary>
    public double TotalMinutes
    {
        get
        {
            int deg; double min; bool neg;
            GetDegMin(out deg, out min, out neg);
            // Example: 43° 25.01964' gives 43 * 60 + 25.01964 = 2605.01964, negated when neg is
            // set.
            return ((deg * 60) + min) * (neg == true ? -1 : 1);
        }

        set
        {
        }
    }

    /// <summary>
    /// Return a **copy** of the total seconds number of the current coordinate
    /// </summary>
    public double TotalSeconds
    {
        get
        {
            int deg, min; double sec; bool neg;
            GetDegMinSec(out deg, out min, out sec, out neg);
            // Example: 43° 25' 0.9984" gives 154800 + 1500 + 0.9984 = 156300.9984, negated when
            // neg is set.
            return ((deg * 3600) + (min * 60) + sec) * (neg == true ? -1 : 1);
        }

        set
        {
        }
    }


    //
    // Class Functions
    //

    /// <summary>
    /// Return a string representation of the coordinate
    /// </summary>
    public override string ToString() {
        // The default is decimal degrees in the invariant culture with 7 fraction digits, for
        // example "43.4169940°".
        return ToString(CoordFormat.Deg, CoordFormatOpts.None);
    }

    /// <summary>
    /// Return a string representation of the coordinate
    /// </summary>
    public string ToString(CoordFormat posFormat) {
        return ToString(posFormat, CoordFormatOpts.None);
    }

    /// <summary>
    /// Return a string representation of the coordinate
    /// </summary>
    public string ToString(CoordFormat posFormat, CoordFormatOpts fmtOpts) {
        // The invariant culture keeps the decimal separator a dot whatever the machine locale is.
        return ToString(posFormat, fmtOpts, CultureInfo.InvariantCulture, -1);
    }

    /// <summary>
    /// Return a string representation of the coordinate
    /// </summary>
    public string ToString(CoordFormat posFormat, CoordFormatOpts fmtOpts, CultureInfo cultureInfo, int fractionLength) {
        string value;
        switch (posFormat) {
        case CoordFormat.DegMinSec:
            // A negative fractionLength selects the default for the format: 2 for seconds, 5 for
            // minutes and 7 for degrees.
            if (fractionLength < 0) {
                fractionLength = 2;
            }

            int deg, min; double sec; bool neg;
            if (ivSource == CoordSource.DegMinSec) {
                DegMinSecToDegMinSec(ivDegMinSec_Deg, ivDegMinSec_Min, ivDegMinSec_Sec, ivNeg, out deg, out min, out sec, out neg);
            } else if (ivSource == CoordSource.DegMin) {
                DegMinToDegMinSec(ivDegMin_Deg, ivDegMin_Min, ivNeg, out deg, out min, out sec, out neg);
            } else {
                DegToDegMinSec(ivDeg_Deg, ivNeg, out deg, out min, out sec, out neg);
            }

            // The sign is written as a prefix because the parts are stored without sign. With 2
            // fraction digits, 43, 25 and 0.9984 format as 43° 25' 01.00", because the seconds are
            // rounded while being printed.
            value = string.Format(cultureInfo, "{0}{1}° {2:d02}' {3:00." + new String('0', fractionLength) + "}\"",
                                  (neg == true ? "-" : ""),
                                  deg,
                                  min,
                                  sec
                                  );
            break;
        case CoordFormat.DegMin:
            if (fractionLength < 0) {
                fractionLength = 5;
            }

            int deg1; double min1; bool neg1;
            if (ivSource == CoordSource.DegMinSec) {
                DegMinSecToDegMin(ivDegMinSec_Deg, ivDegMinSec_Min, ivDegMinSec_Sec, ivNeg, out deg1, out min1, out neg1);
            } else if (ivSource == CoordSource.DegMin) {
                DegMinToDegMin(ivDegMin_Deg, ivDegMin_Min, ivNeg, out deg1, out min1, out neg1);
            } else {
                DegToDegMin(ivDeg_Deg, ivNeg, out deg1, out min1, out neg1);
            }

            // Example: 43.416994 with 5 fraction digits prints as 43° 25.01964".
            value = string.Format(cultureInfo, "{0}{1}° {2:00." + new String('0', fractionLength) + "}\"",
                                  (neg1 == true ? "-" : ""),
                                  deg1,
                                  min1
                                  );
            break;
        case CoordFormat.Deg:
            if (fractionLength < 0) {
                fractionLength = 7;
            }

            double deg2; bool neg2;
            if (ivSource == CoordSource.DegMinSec) {
                DegMinSecToDeg(ivDegMinSec_Deg, ivDegMinSec_Min, ivDegMinSec_Sec, ivNeg, out deg2, out neg2);
            } else if (ivSource == CoordSource.DegMin) {
                DegMinToDeg(ivDegMin_Deg, ivDegMin_Min, ivNeg, out deg2, out neg2);
            } else {
                DegToDeg(ivDeg_Deg, ivNeg, out deg2, out neg2);
            }

            // Example: 43.416994 with 7 fraction digits prints as 43.4169940°.
            value = string.Format(cultureInfo, "{0}{1:0." + new String('0', fractionLength) + "}°",
                                  (neg2 == true ? "-" : ""),
                                  deg2
                                  );
            break;
        case CoordFormat.Raw:
        default:
            if (fractionLength < 0) {
                fractionLength = 7;
            }

            double deg3; bool neg3;
            if (ivSource == CoordSource.DegMinSec) {
                DegMinSecToDeg(ivDegMinSec_Deg, ivDegMinSec_Min, ivDegMinSec_Sec, ivNeg, out deg3, out neg3);
            } else if (ivSource == CoordSource.DegMin) {
                DegMinToDeg(ivDegMin_Deg, ivDegMin_Min, ivNeg, out deg3, out neg3);
            } else {
                DegToDeg(ivDeg_Deg, ivNeg, out deg3, out neg3);
            }

            // This is the same as Deg without the degree mark, and any unknown format value also
            // ends here.
            value = string.Format(cultureInfo, "{0}{1:0." + new String('0', fractionLength) + "}",
                                  (neg3 == true ? "-" : ""),
                                  deg3
                                  );
            break;
        }

        // The escaping runs after formatting, and only these three marks are replaced.
        if ((fmtOpts & CoordFormatOpts.HtmlChars) != 0) {
            value = value.Replace("°", "&deg;");
            value = value.Replace("'", "&#39;");
            value = value.Replace("\"", "&quot;");
        }

        return value;
    }


    /// <summary>
    /// Try parsing a string to a pos
    /// </summary>
    /// <param name="str">a string</param>
    /// <param name="pos">the converted output</param>
    /// <returns>true if successfully parsed</returns>
    public static bool TryParse(String str, out Coord pos) {
        // pos is assigned first so that every false return still leaves a defined zero coordinate.
        pos = new Coord(0.0);

        bool negative = false;
        // Every leading minus is removed, so "--5" is read as negative 5. A minus sign later in
        // the text is not treated as the sign.
        str = str.Trim();
        if (str.StartsWith("-")) {
            negative = true;
            str = str.TrimStart(new char[] { '-' });
        }

        String keepChars = ""; 
        // The characters of both the invariant culture and the current culture are collected, so
        // text with either dot or comma decimals gets through.
        var formats = new System.Globalization.NumberFormatInfo[2];
        formats[0] = CultureInfo.InvariantCulture.NumberFormat;
        formats[1] = CultureInfo.CurrentCulture.NumberFormat;
        foreach (var format in formats) {
            var testList = new String[] { format.PositiveSign, format.NegativeSign, format.NumberDecimalSeparator, format.NumberGroupSeparator };
            for (int ii = 0; ii < testList.Length; ii++) {
                var testStr = testList[ii];
                if (!keepChars.Contains(testStr)) {
                    keepChars += testStr;
                }
            }

            // Native digits are added so that numbers in the local digit set are not stripped out.
            foreach (var digit in format.NativeDigits) {
                if (!keepChars.Contains(digit)) {
                    keepChars += digit;
                }
            }
        }

        // Only keepChars and spaces are kept. Everything else is dropped,
        // including °, ' and ". So "43° 25' 01.00\"" becomes "43 25 01.00".
        str = Regex.Replace(str, @"[^" + keepChars + @" ]", "");
        // The number of space-separated parts picks the form. Repeated spaces produce empty parts,
        // which change the count or make a part fail to parse.
        string[] parts = str.Split(new char[] { ' ' });

        //  [-]DD° MM' SS.SS""
        if (parts.Length == 3) {
            int deg;
            // The invariant culture is tried first, and the current culture is tried only if that
            // fails.
            if (!int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out deg)
                && !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.CurrentCulture, out deg)) {
                return false;
            }

            int min;
            if (!int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out min)
                && !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.CurrentCulture, out min)) {
                return false;
            }

            double sec;
            if (!double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out sec)
                && !double.TryParse(parts[2], NumberStyles.Float, CultureInfo.CurrentCulture, out sec)) {
                return false;
            }

            // The sign comes only from the leading minus, and the constructor takes the absolute
            // value of each part.
            pos = new Coord(deg, min, sec, negative);
            return true;
        } else if (parts.Length == 2) {   //  [-]DD° MM.MMMMM"
            int deg;
            if (!int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out deg)
                && !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.CurrentCulture, out deg)) {
                return false;
            }

            double min;
            if (!double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out min)
                && !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.CurrentCulture, out min)) {
                return false;
            }

            pos = new Coord(deg, min, negative);
            return true;
        } else if (parts.Length == 1) {   //  [-]DD.DDDDDD°
            double number;
            if (!double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                && !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.CurrentCulture, out number)) {
                return false;
            }

            pos = new Coord(number, negative);
            return true;
        } else {    // Error
            return false;
        }
    }

    /// <summary>
    /// Parases a string to a Coord format
    /// </summary>
    /// <param name="str">a string</param>
    /// <returns>the converted output or (0,0)</returns>
    public static Coord Parse(String str) {
        Coord pos;

        // Text that cannot be parsed gives zero in decimal degrees, with no error, so failure
        // cannot be told apart from a real "0".
        return (TryParse(str, out pos) == true) ? pos : new Coord(0);
    }

    /// <summary>
    /// Explicit conversion operator to 'decimal'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>decimal representation</returns>
    public static explicit operator decimal(Coord pos) {
        // All the numeric conversions go through the signed TotalDegrees. Casts to integer types
        // truncate toward zero, so -43.9 becomes -43.
        return (decimal)pos.TotalDegrees;
    }

    /// <summary>
    /// Explicit conversion operator to 'double'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>decimal representation</returns>
    public static explicit operator double(Coord pos) {
        return pos.TotalDegrees;
    }

    /// <summary>
    /// Explicit conversion operator to 'long'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>int64 representation</returns>
    public static explicit operator long(Coord pos) {
        return (long)pos.TotalDegrees;
    }

    /// <summary>
    /// Explicit conversion operator to 'ulong'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>uint64 representation</returns>
    public static explicit operator ulong(Coord pos) {
        return (ulong)((long)pos.TotalDegrees);
    }

    /// <summary>
    /// Explicit conversion operator to 'int'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>int32 representation</returns>
    public static explicit operator int(Coord pos) {
        return (int)((long)pos.TotalDegrees);
    }

    /// <summary>
    /// Explicit conversion operator to 'uint'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>uint32 representation</returns>
    public static explicit operator uint(Coord pos) {
        return (uint)((long)pos.TotalDegrees);
    }

    /// <summary>
    /// Explicit conversion operator to 'short'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>int16 representation</returns>
    public static explicit operator short(Coord pos) {
        return (short)((long)pos.TotalDegrees);
    }
    /// <summary>
    /// Explicit conversion operator to 'ushort'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>uint16 representation</returns>
    public static explicit operator ushort(Coord pos) {
        return (ushort)((long)pos.TotalDegrees);
    }

    /// <summary>
    /// Explicit conversion operator to 'byte'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>byte representation</returns>
    public static explicit operator byte(Coord pos) {
        return (byte)((long)pos.TotalDegrees);
    }

    /// <summary>
    /// Explicit conversion operator to 'float'
    /// </summary>
    /// <param name="pos">Coord object</param>
    /// <returns>float representation</returns>
    public static explicit operator float(Coord pos) {
        return (long)pos.TotalDegrees;
    }

    /// <summary>
    /// Implicit conversion to Coord
    /// </summary>
    /// <param name="number">number</param>
    /// <returns>Coord representation</returns>
    public static implicit operator Coord(double number) {
        return new Coord(number);
    }

    /// <summary>
    /// Implicit conversion from a string
    /// </summary>
    /// <param name="numberString">numberString</param>
    /// <returns>Coord representation</returns>
    public static implicit operator Coord(string numberString) {
        // Implicit conversion from a string uses Parse, so bad text silently becomes zero.
        return Coord.Parse(numberString);
    }

    /// <summary>
    /// Implicit conversion to Coord
    /// </summary>
    /// <param name="number">number</param>
    /// <returns>Coord representation</returns>
    public static implicit operator Coord(decimal number) {
        return new Coord((double)number);
    }

    //
    // Conversion Operators
    //

    public ulong ToUInt64(IFormatProvider provider) {
        return (ulong)this.TotalDegrees;
    }

    public sbyte ToSByte(IFormatProvider provider) {
        return (sbyte)this.TotalDegrees;
    }

    public double ToDouble(IFormatProvider provider) {
        return this.TotalDegrees;
    }

    public DateTime ToDateTime(IFormatProvider provider) {
        // A coordinate has no date meaning, so this conversion always throws.
        throw new InvalidCastException("Cannot convert fraction value to DateTime");
    }

    public float ToSingle(IFormatProvider provider) {
        return (float)this.TotalDegrees;
    }

    public bool ToBoolean(IFormatProvider provider) {
        return this.TotalDegrees != 0;
    }

    public int ToInt32(IFormatProvider provider) {
        return (int)this.TotalDegrees;
    }

    public string ToString(IFormatProvider provider) {
        throw new InvalidCastException("Cannot convert fraction value to String");
    }

    public ushort ToUInt16(IFormatProvider provider) {
        return (ushort)this.TotalDegrees;
    }

    public short ToInt16(IFormatProvider provider) {
        return (short)this.TotalDegrees;
    }

    public decimal ToDecimal(IFormatProvider provider) {
        return (decimal)this.TotalDegrees;
    }

    public byte ToByte(IFormatProvider provider) {
        return (byte)this.TotalDegrees;
    }

    public char ToChar(IFormatProvider provider) {
        return (char)(ushort)this.TotalDegrees;
    }

    public long ToInt64(IFormatProvider provider) {
        return (long)this.TotalDegrees;
    }

    public TypeCode GetTypeCode() {
        // The value is reported as decimal, and ToType converts through decimal to match.
        return TypeCode.Decimal;
    }

    public object ToType(Type conversionType, IFormatProvider provider) {
        return Convert.ChangeType((decimal)this.TotalDegrees, conversionType, provider);
    }

    public uint ToUInt32(IFormatProvider provider) {
        return (uint)this.TotalDegrees;
    }

    //
    // ICompable Interface
    //

    public int CompareTo(object obj) {
        // Unboxing throws InvalidCastException for a non-Coord object and NullReferenceException
        // for null.
        Coord obj1 = (Coord)obj;

        //  Small optimization, if the representation if the same, do an exact compare
        if (ivSource == obj1.ivSource) {
            // When both values have the same form and every stored field matches, the result is 0
            // without any floating-point conversion. Otherwise TotalDegrees is compared, so the
            // same position built in two different forms can differ by rounding.
            if ((ivSource == CoordSource.DegMinSec) && (ivNeg == obj1.ivNeg) && (ivDegMinSec_Deg == obj1.ivDegMinSec_Deg) && (ivDegMinSec_Min == obj1.ivDegMinSec_Min) && (ivDegMinSec_Sec == obj1.ivDegMinSec_Sec)) {
                return 0;
            } else if ((ivSource == CoordSource.DegMin) && (ivNeg == obj1.ivNeg) && (ivDegMin_Deg == obj1.ivDegMin_Deg) && (ivDegMin_Min == obj1.ivDegMin_Min)) {
                return 0;
            } else if ((ivSource == CoordSource.Deg) && (ivNeg == obj1.ivNeg) && (ivDeg_Deg == obj1.ivDeg_Deg)) {
                return 0;
            }
        }

        //  Compare total degrees
        return TotalDegrees.CompareTo(obj1.TotalDegrees);
    }

    /// <summary>
    /// This formats the signed total degrees as a plain double, so the degree marks and the
    /// CoordFormat options do not apply.
    /// </summary>
    string IFormattable.ToString(string format, System.IFormatProvider formatProvider) {
        return this.TotalDegrees.ToString(format, formatProvider);
    }

    //
    // Comparison Operators
    //

    public static bool operator <(Coord pos1, Coord pos2) { 
        return (pos1.CompareTo(pos2) < 0);
    }

    public static bool operator >(Coord pos1, Coord pos2) { 
        return (pos1.CompareTo(pos2) > 0);
    }

    /// <summary>
    /// Equality follows CompareTo, so it uses the same exact-field or total-degree rule.
    /// </summary>
    public static bool operator ==(Coord pos1, Coord pos2) { 
        return (pos1.CompareTo(pos2) == 0);
    }

    public static bool operator !=(Coord pos1, Coord pos2) { 
        return !(pos1.CompareTo(pos2) == 0);
    }

    public override bool Equals(Object pos1) {
        // The cast throws for objects that are not a Coord.
        return this.CompareTo((Coord)pos1) == 0;
    }

    public override int GetHashCode() {
        return (int)this.TotalDegrees;
    }

    public static bool operator <=(Coord pos1, Coord pos2) { 
        return (pos1.CompareTo(pos2) <= 0);
    }

    public static bool operator >=(Coord pos1, Coord pos2) {
        return (pos1.CompareTo(pos2) >= 0);
    }


    //
    // Mathematical Operators
    //

    public static Coord operator +(Coord pos1, Coord pos2) {
        // Arithmetic always works on signed total degrees, and the result is stored in
        // decimal-degree form whatever forms the operands had.
        return new Coord(pos1.TotalDegrees + pos2.TotalDegrees);
    }

    public static Coord operator -(Coord pos1, Coord pos2) {
        return new Coord(pos1.TotalDegrees - pos2.TotalDegrees);
    }

    public static Coord operator /(Coord pos1, Coord pos2) {
        // Division follows double rules, so dividing by a zero coordinate gives infinity or NaN
        // instead of throwing.
        return new Coord(pos1.TotalDegrees / pos2.TotalDegrees);
    }

    public static Coord operator *(Coord pos1, Coord pos2) {
        return new Coord(pos1.TotalDegrees * pos2.TotalDegrees);
    }

    public static Coord operator %(Coord pos1, Coord pos2) {
        return new Coord(pos1.TotalDegrees % pos2.TotalDegrees);
    }

    public static Coord Add(Coord pos1, Coord pos2) {
        return pos1 + pos2;
    }

    public static Coord Subtract(Coord pos1, Coord pos2) {
        return pos1 - pos2;
    }

    public static Coord Multiply(Coord pos1, Coord pos2) {
        return pos1 * pos2;
    }

    public static Coord Divide(Coord pos1, Coord pos2) {
        return pos1 / pos2;
    }

    public static Coord Modulus(Coord pos1, Coord pos2) {
        return pos1 % pos2;
    }
}

}
