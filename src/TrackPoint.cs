/*
 * Holds one recorded track sample together with values derived from the sample before it. Missing
 * measurements are marked by sentinels rather than nulls: DateTime.MinValue for time,
 * Double.MinValue for altitude, temperature and air pressure, and -1 for heart rate, satellite
 * count and DOP values. CalcValues must run on points in track order, because it builds running
 * totals and speed changes from the previous point's already computed fields. The copy constructor
 * backs Clone with a copy whose Position is a new object.
 */
using System;
using System.Collections.Generic;

namespace FENVERIA
{
    public class TrackPoint : ICloneable
    {
        public enum FixMode { Unknown, NoFix, TwoD, ThreeD, DGPS, PPS };
        /// <summary>
        /// CalcValues always resets this to None, so any other value has to be assigned after it
        /// runs.
        /// </summary>
        public enum PausePoint { None, Begin, End, BeginEnd, True };

        // Fields
        public int idx;
        public bool isOverSpeedPoint;
        public bool isWaypoint;
        public bool modified;

        // Radar data
        public DateTime dateTime;
        public Position pos;
        /// <summary>
        /// Double.MinValue means unknown; CalcValues then treats the vertical distance to the
        /// neighbouring point as zero.
        /// </summary>
        public double altitude;
        public double temperature;
        public double airPressure;
        public int heartRate;
        public int satsInView;

        // DOP values
        public double pdop;
        public double hdop;
        public double vdop;
        public FixMode fixMode;

        // Computed fields
        public double relDistance;
        /// <summary>
        /// Running total: the previous point's absDistance plus this point's relDistance.
        /// </summary>
        public double absDistance;
        public double vertDistance;
        public double relSpeed;
        public double absSpeed;
        public double vertSpeed;
        public double velocity;
        public double vertVelocity;
        public double bearing;
        public TimeSpan relTimeSpan;
        /// <summary>
        /// Running total of relTimeSpan from the first point, on which it is zero.
        /// </summary>
        public TimeSpan trackTimeSpan;
        public PausePoint pausePoint;

        // Span min and max altitude
        public double spanMinAlt;
        public double spanMaxAlt;

        // Constructor
        public TrackPoint()
        {
            idx = 0;
            isOverSpeedPoint = false;
			isWaypoint = false;
			modified = false;

            // Radar data
            dateTime = DateTime.MinValue;
            pos = new Position();
            // Double.MinValue rather than 0 marks a missing reading, since 0 is a valid altitude
            // or temperature.
            altitude = Double.MinValue;
            temperature = Double.MinValue;
            airPressure = Double.MinValue;
            heartRate = -1;
            satsInView = -1;

            // DOP values
            pdop = -1.0;
            hdop = -1.0;
            vdop = -1.0;
            fixMode = FixMode.Unknown;

            // Computed fields
            relDistance = 0.0;
            absDistance = 0.0;
            vertDistance = 0.0;
            relSpeed = 0.0;
            absSpeed = 0.0;
            vertSpeed = 0.0;
            velocity = 0.0;
            vertVelocity = 0.0;
            bearing = 0.0;
            relTimeSpan = TimeSpan.FromSeconds(0);
            trackTimeSpan = TimeSpan.FromSeconds(0);
            pausePoint = PausePoint.None;

            // Span min and max altitude
            spanMinAlt = 0.0;
            spanMaxAlt = 0.0;
        }

        /// <summary>
        /// Copies every field, so a clone also keeps the computed values and flags of the source.
        /// </summary>
        public TrackPoint(TrackPoint tp)
        {
            idx = tp.idx;
            isOverSpeedPoint = tp.isOverSpeedPoint;
			isWaypoint = tp.isWaypoint;
			modified = tp.modified;

            // Radar data
            dateTime = tp.dateTime;
            // A new Position is built from the source, so changing the copy's position leaves the
            // original point unchanged.
            pos = new Position(tp.pos);
            altitude = tp.altitude;
            temperature = tp.temperature;
            airPressure = tp.airPressure;
            heartRate = tp.heartRate;
            satsInView = tp.satsInView;

            // DOP values
            pdop = tp.pdop;
            hdop = tp.hdop;
            vdop = tp.vdop;
            fixMode = tp.fixMode;

            // Computed fields
            relDistance = tp.relDistance;
            absDistance = tp.absDistance;
            vertDistance = tp.vertDistance;
            relSpeed = tp.relSpeed;
            absSpeed = tp.absSpeed;
            vertSpeed = tp.vertSpeed;
            velocity = tp.velocity;
            vertVelocity = tp.vertVelocity;
            bearing = tp.bearing;
            relTimeSpan = tp.relTimeSpan;
            trackTimeSpan = tp.trackTimeSpan;
            pausePoint = tp.pausePoint;

            // Span min and max altitude
            spanMinAlt = tp.spanMinAlt;
            spanMaxAlt = tp.spanMaxAlt;
        }

        /// <summary>
        /// With a null previous point all derived values are zero; otherwise each value is computed
        /// from this point and prevTp, whose own values must already be calculated.
        /// </summary>
        public void CalcValues(TrackPoint prevTp)
        {
            if (prevTp == null)
            {
                // This is the first point of the track, so set the starting values
                relTimeSpan = TimeSpan.Zero;
                trackTimeSpan = TimeSpan.Zero;
                relDistance = 0.0;
                absDistance = 0.0;
                vertDistance = 0.0;
                bearing = 0.0;
                relSpeed = 0.0;
                absSpeed = 0.0;
                vertSpeed = 0.0;
                velocity = 0.0;
                vertVelocity = 0.0;
                pausePoint = PausePoint.None;
            }
            else
            {
                // We have a previous point
                relTimeSpan = (dateTime == DateTime.MinValue ||
                               prevTp.dateTime == DateTime.MinValue) ? TimeSpan.Zero : dateTime - prevTp.dateTime;
                // For example, a previous total of 00:10:00 and a 5-second gap give 00:10:05; a
                // missing timestamp on either point adds nothing.
                trackTimeSpan = prevTp.trackTimeSpan + relTimeSpan;

                // Calculate distance, bearing
                List <double> vincLst = Utils.CalcVincentyDistance(prevTp.pos.LatDeg(), prevTp.pos.LngDeg(),
                                                        pos.LatDeg(), pos.LngDeg());
                // Element 0 of the result is the distance and element 1 the bearing from the
                // previous point; e.g. 35 added to a previous total of 1200 gives absDistance
                // 1235.
                relDistance = vincLst[0];
                absDistance = prevTp.absDistance + relDistance;
                // Signed, so a descent is negative; only its magnitude is used for vertSpeed
                // below.
                vertDistance = (altitude == Double.MinValue || prevTp.altitude == Double.MinValue) ? 0.0 : altitude - prevTp.altitude;
                bearing = vincLst[1];

                // Calculate speed
                vertSpeed = Utils.Speed(Math.Abs(vertDistance), relTimeSpan);
                relSpeed = Utils.Speed(relDistance, relTimeSpan);
                // Average speed over the whole track so far, not over the last step.
                absSpeed = Utils.Speed(absDistance, trackTimeSpan);
                // Change of step speed divided by elapsed seconds, which is why prevTp.relSpeed
                // must already be calculated.
                velocity = Utils.Velocity(relSpeed - prevTp.relSpeed, relTimeSpan.TotalSeconds);
                vertVelocity = Utils.Velocity(vertSpeed - prevTp.vertSpeed, relTimeSpan.TotalSeconds);
                pausePoint = PausePoint.None;
            }
        }

        //This technique can be used for both 2D (latitude and longitude) coordinates and higher order spaces such as 3D, 4D and 5D.
        //see https://en.wikipedia.org/wiki/Ramer%E2%80%93Douglas%E2%80%93Peucker_algorithm
        //see http://rosettacode.org/wiki/Ramer-Douglas-Peucker_line_simplification#Alternate_method
        //ported from: http://rosettacode.org/wiki/Ramer-Douglas-Peucker_line_simplification#Alternate_method
        public double PerpendicularDistance(TrackPoint pos1, TrackPoint pos2, bool mode3D)
        {
            // All three points become vectors from the same helper with the same mode3D flag, so
            // their coordinates can be compared.
            Vector3 point = Utils.EcfVector(this, mode3D);
            Vector3 p1 = Utils.EcfVector(pos1, mode3D);
            Vector3 p2 = Utils.EcfVector(pos2, mode3D);

            // Projects onto the infinite line through pos1 and pos2, so a point beyond either end
            // is measured to the extended line rather than to the nearest endpoint.
            Vector3 proj = point.OrthogonalProjection(p1, p2, Vector3.ProjectionType.Infinite);
            Vector3 paraVec = point - proj;   // this vector is parallel to the distance vector
            // The length of the offset from the projection, i.e. the distance of this point from
            // that line, in the units of the vectors.
            return paraVec.Magnitude;
        }

        /// <summary>
        /// Returns object to satisfy ICloneable; callers cast the result back to TrackPoint.
        /// </summary>
        public object Clone()
        {
            return new TrackPoint(this);
        }

    }

}
