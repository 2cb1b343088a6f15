/*
 * Plain data holder for a logging device's identity, versions and log memory figures;
 * FileTK2.Decode fills only the identity and version strings.
 */
namespace FENVERIA {
    public class DeviceInfo {
        public string   name;
        public string   info;
        public string   serial;
        public string   flashID;
        public string   logVersion;
        public string   hwVersion;
        public string   swVersion;
        public int      logStart;
        public int      logEnd;
        public int      logAreaStart;
        public int      logAreaEnd;
        public int      logCapacity;
        public int      logUsed;
    }
}
