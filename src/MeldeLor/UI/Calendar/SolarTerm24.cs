using System;

namespace MeldeLor.UI.Calendar
{
    /// <summary>
    /// Finds when the Sun's apparent longitude reaches a given value and holds the resulting date.
    /// Days are counted from J2000 (JD 2451545.0). The Earth's heliocentric longitude comes from
    /// the truncated VSOP87 series (Meeus, Astronomical Algorithms, appendix III), with nutation
    /// in longitude and aberration added, which is good to about a second of arc.
    /// </summary>
    public class SolarTerm24
    {
        private const double J2000 = 2451545.0;

        /// <summary>
        /// Terms of L0..L5 as amplitude (1e-8 rad), phase (rad) and frequency (rad per millennium).
        /// </summary>
        private static readonly double[][] EarthL =
        {
            new double[]
            {
                175347046, 0, 0, 3341656, 4.6692568, 6283.07585, 34894, 4.6261, 12566.1517,
                3497, 2.7441, 5753.3849, 3418, 2.8289, 3.5231, 3136, 3.6277, 77713.7715,
                2676, 4.4181, 7860.4194, 2343, 6.1352, 3930.2097, 1324, 0.7425, 11506.7698,
                1273, 2.0371, 529.691, 1199, 1.1096, 1577.3435, 990, 5.233, 5884.927,
                902, 2.045, 26.298, 857, 3.508, 398.149, 780, 1.179, 5223.694,
                753, 2.533, 5507.553, 505, 4.583, 18849.228, 492, 4.205, 775.523,
                357, 2.92, 0.067, 317, 5.849, 11790.629, 284, 1.899, 796.298,
                271, 0.315, 10977.079, 243, 0.345, 5486.778, 206, 4.806, 2544.314,
                205, 1.869, 5573.143, 202, 2.458, 6069.777, 156, 0.833, 213.299,
                132, 3.411, 2942.463, 126, 1.083, 20.775, 115, 0.645, 0.98,
                103, 0.636, 4694.003, 102, 0.976, 15720.839, 102, 4.267, 7.114,
                99, 6.21, 2146.17, 98, 0.68, 155.42, 86, 5.98, 161000.69,
                85, 1.3, 6275.96, 85, 3.67, 71430.7, 80, 1.81, 17260.15,
                79, 3.04, 12036.46, 75, 1.76, 5088.63, 74, 3.5, 3154.69,
                74, 4.68, 801.82, 70, 0.83, 9437.76, 62, 3.98, 8827.39,
                61, 1.82, 7084.9, 57, 2.78, 6286.6, 56, 4.39, 14143.5,
                56, 3.47, 6279.55, 52, 0.19, 12139.55, 52, 1.33, 1748.02,
                51, 0.28, 5856.48, 49, 0.49, 1194.45, 41, 5.37, 8429.24,
                41, 2.4, 19651.05, 39, 6.17, 10447.39, 37, 6.04, 10213.29,
                37, 2.57, 1059.38, 36, 1.71, 2352.87, 36, 1.78, 6812.77,
                33, 0.59, 17789.85, 30, 0.44, 83996.85, 30, 2.74, 1349.87,
                25, 3.16, 4690.48
            },
            new double[]
            {
                628331966747, 0, 0, 206059, 2.678235, 6283.07585, 4303, 2.6351, 12566.1517,
                425, 1.59, 3.523, 119, 5.796, 26.298, 109, 2.966, 1577.344,
                93, 2.59, 18849.23, 72, 1.14, 529.69, 68, 1.87, 398.15,
                67, 4.41, 5507.55, 59, 2.89, 5223.69, 56, 2.17, 155.42,
                45, 0.4, 796.3, 36, 0.47, 775.52, 29, 2.65, 7.11,
                21, 5.34, 0.98, 19, 1.85, 5486.78, 19, 4.97, 213.3,
                17, 2.99, 6275.96, 16, 0.03, 2544.31, 16, 1.43, 2146.17,
                15, 1.21, 10977.08, 12, 2.83, 1748.02, 12, 3.26, 5088.63,
                12, 5.27, 1194.45, 12, 2.08, 4694, 11, 0.77, 553.57,
                10, 1.3, 6286.6, 10, 4.24, 1349.87, 9, 2.7, 242.73,
                9, 5.64, 951.72, 8, 5.3, 2352.87, 6, 2.65, 9437.76,
                6, 4.67, 4690.48
            },
            new double[]
            {
                52919, 0, 0, 8720, 1.0721, 6283.0758, 309, 0.867, 12566.152,
                27, 0.05, 3.52, 16, 5.19, 26.3, 16, 3.68, 155.42,
                10, 0.76, 18849.23, 9, 2.06, 77713.77, 7, 0.83, 775.52,
                5, 4.66, 1577.34, 4, 1.03, 7.11, 4, 3.44, 5573.14,
                3, 5.14, 796.3, 3, 6.05, 5507.55, 3, 1.19, 242.73,
                3, 6.12, 529.69, 3, 0.31, 398.15, 3, 2.28, 553.57,
                2, 4.38, 5223.69, 2, 3.75, 0.98
            },
            new double[]
            {
                289, 5.844, 6283.076, 35, 0, 0, 17, 5.49, 12566.15,
                3, 5.2, 155.42, 1, 4.72, 3.52, 1, 5.3, 18849.23,
                1, 5.97, 242.73
            },
            new double[] { 114, 3.142, 0, 8, 4.13, 6283.08, 1, 3.84, 12566.15 },
            new double[] { 1, 3.14, 0 }
        };

        /// <summary>
        /// TT - UT in seconds every 20 years from 1900 to 2100; later years are predictions.
        /// </summary>
        private static readonly double[] DeltaT = { -2.8, 21.2, 24.3, 33.1, 50.5, 63.8, 69.4, 80, 100, 130, 160 };

        private int _year;
        private int _month;
        private int _day;
        private double _dayFraction;

        /// <summary>
        /// The day from J2000, in universal time, when the apparent longitude of the body lx
        /// reaches dx degrees from the spring equinox, starting from the guess t1 and taking the
        /// nearest crossing. Only the Sun, lx = 0, is computed.
        /// </summary>
        public double jiaoCal(double t1, double dx, int lx)
        {
            double t = t1;
            for (int i = 0; i < 20; i++)
            {
                // The Sun moves about 360 degrees in a tropical year; the remaining angle, taken
                // in -180..180, gives the next step.
                double step = (Normalize(dx - SunApparentLongitude(t) + 180) - 180) * 365.2422 / 360;
                t += step;
                if (Math.Abs(step) < 1e-7) break;
            }
            return t - GetDeltaT(t) / 86400;
        }

        /// <summary>
        /// Sets the date from a Julian day. With gregorian false, days before 15 October 1582
        /// are given in the Julian calendar, as Meeus does.
        /// </summary>
        public void setFromJD(double jd, bool gregorian)
        {
            double z = Math.Floor(jd + 0.5);
            _dayFraction = jd + 0.5 - z;
            double a = z;
            if (gregorian || z >= 2299161)
            {
                double alpha = Math.Floor((z - 1867216.25) / 36524.25);
                a = z + 1 + alpha - Math.Floor(alpha / 4);
            }
            double b = a + 1524;
            double c = Math.Floor((b - 122.1) / 365.25);
            double d = Math.Floor(365.25 * c);
            double e = Math.Floor((b - d) / 30.6001);
            _day = (int)(b - d - Math.Floor(30.6001 * e));
            _month = (int)(e < 14 ? e - 1 : e - 13);
            _year = (int)(_month > 2 ? c - 4716 : c - 4715);
        }

        public DateTime toDateTime()
        {
            return new DateTime(_year, _month, _day).AddSeconds(Math.Round(_dayFraction * 86400));
        }

        /// <summary>
        /// The Sun's apparent longitude in degrees (0..360) at t days from J2000, terrestrial time.
        /// </summary>
        private static double SunApparentLongitude(double t)
        {
            double tau = t / 365250;
            double l = 0;
            for (int n = EarthL.Length - 1; n >= 0; n--)
            {
                double sum = 0;
                var terms = EarthL[n];
                for (int i = 0; i < terms.Length; i += 3)
                    sum += terms[i] * Math.Cos(terms[i + 1] + terms[i + 2] * tau);
                l = l * tau + sum;
            }
            // Geocentric longitude of the Sun, then the FK5 correction, nutation and aberration,
            // all in arc seconds.
            double longitude = l * 1e-8 * 180 / Math.PI + 180;
            double centuries = t / 36525;
            double omega = ToRadians(125.04452 - 1934.136261 * centuries);
            double sunMean = ToRadians(280.4665 + 36000.7698 * centuries);
            double moonMean = ToRadians(218.3165 + 481267.8813 * centuries);
            double nutation = -17.2 * Math.Sin(omega) - 1.32 * Math.Sin(2 * sunMean) - 0.23 * Math.Sin(2 * moonMean) + 0.21 * Math.Sin(2 * omega);
            double anomaly = ToRadians(357.52911 + 35999.05029 * centuries);
            double distance = 1.00014 - 0.01671 * Math.Cos(anomaly) - 0.00014 * Math.Cos(2 * anomaly);
            longitude += (-0.09033 + nutation - 20.4898 / distance) / 3600;
            return Normalize(longitude);
        }

        private static double GetDeltaT(double t)
        {
            double x = Math.Max(0, Math.Min(DeltaT.Length - 1.001, (2000 + t / 365.25 - 1900) / 20));
            int i = (int)x;
            return DeltaT[i] + (DeltaT[i + 1] - DeltaT[i]) * (x - i);
        }

        private static double Normalize(double degrees)
        {
            degrees %= 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
