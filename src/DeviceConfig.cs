using System;

namespace FENVERIA
{
    /// <summary>
    /// SBAS PRN scan mask of UBX CFG-SBAS: bit n is PRN 120+n; no bit set means auto scan.
    /// </summary>
    [Flags]
    public enum SBAS_Prn : uint
    {
        AUTOSCAN = 0,
        PRN120 = 1u << 0,
        PRN121 = 1u << 1,
        PRN122 = 1u << 2,
        PRN123 = 1u << 3,
        PRN124 = 1u << 4,
        PRN125 = 1u << 5,
        PRN126 = 1u << 6,
        PRN127 = 1u << 7,
        PRN128 = 1u << 8,
        PRN129 = 1u << 9,
        PRN130 = 1u << 10,
        PRN131 = 1u << 11,
        PRN132 = 1u << 12,
        PRN133 = 1u << 13,
        PRN134 = 1u << 14,
        PRN135 = 1u << 15,
        PRN136 = 1u << 16,
        PRN137 = 1u << 17,
        PRN138 = 1u << 18
    }

    /// <summary>
    /// SBAS settings (UBX CFG-SBAS).
    /// </summary>
    public class SBAS_Config
    {
        public bool sbasEnabled;
        public bool useDataInTestMode;
        public bool useGEOs;
        public bool useDifferentialCorrections;
        public bool useIntegrityInformation;
        /// <summary>Channels searching SBAS, 0..3</summary>
        public int sbasChannels;
        public SBAS_Prn scanmode;
    }

    /// <summary>
    /// Navigation engine settings (UBX CFG-NAV2).
    /// </summary>
    public class NAV2_Config
    {
        public int platform;
        public int minSVInitial;
        public int minSVs;
        public int maxSVs;
        public int fixMode;
        /// <summary>Altitude in metres for 2D fix mode</summary>
        public int fixedAltitude;
        public int minCN0Initial;
        public int minCN0After;
        public int minELE;
        public int dgpsto;
        public int maxDR;
        public bool raimCheck;
        public bool almanachNav;
        public int pdop;
        public int tdop;
        public int pacc;
        public int tacc;
        public int staticThres;
    }
}
