/*
 * Wraps a single TrackStatOpts value in a struct, set by its constructor.
 */
namespace FENVERIA
{
    public struct TrackFormOpts
    {
        public TrackStatOpts trackStatOpts;
        public TrackFormOpts(TrackStatOpts trackStatOpts)
        {
            this.trackStatOpts = trackStatOpts;
        }
    }
}
