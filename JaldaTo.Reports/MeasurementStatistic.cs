using System;
using System.Linq;

namespace JaldaTo.Reports {
    /// <summary>
    /// Cm and Cmk of a series of values against limits of target ± tolerance percent. Both are NaN
    /// when there are fewer than two values or the values do not spread.
    /// </summary>
    public class MeasurementStatistic {
        public MeasurementStatistic(double ATarget, float[] AValues, double ATolerance) {
            Tolerance = ATolerance;
            Cm = double.NaN;
            Cmk = double.NaN;
            if (AValues.Length < 2) {
                return;
            }

            var mean = AValues.Average(x => (double)x);
            var sigma = Math.Sqrt(AValues.Sum(x => (x - mean) * (x - mean)) / (AValues.Length - 1));
            if (sigma == 0) {
                return;
            }

            var upper = ATarget * (1 + ATolerance / 100);
            var lower = ATarget * (1 - ATolerance / 100);
            Cm = (upper - lower) / (6 * sigma);
            Cmk = Math.Min(upper - mean, mean - lower) / (3 * sigma);
        }

        public double Tolerance { get; }

        public double Cm { get; }

        public double Cmk { get; }
    }
}
