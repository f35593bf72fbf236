/*
 * Checks MeasurementStatistic against numbers worked out by hand and its NaN cases, the bounds of
 * Measurement.GetInfo, and the label of TorqueUnit.kgm.
 */
using JaldaTo.Reports;
using Xunit;

namespace JaldaTo.Reports.Tests {
    public class MeasurementTests {
        [Fact]
        public void CmAndCmkFollowTheToleranceLimits() {
            // Limits 8..12; the values 10, 10.5, 11 have a sample sigma of 0.5.
            var high = new MeasurementStatistic(10, new[] { 10f, 10.5f, 11f }, 20);
            Assert.Equal(20, high.Tolerance);
            // Cm = (12 - 8) / (6 * 0.5) = 4/3. Cmk uses mean 10.5: min(1.5, 2.5) / 1.5 = 1.
            Assert.Equal(4.0 / 3.0, high.Cm, 6);
            Assert.Equal(1.5 / 1.5, high.Cmk, 6);

            // The nearer limit decides Cmk: mean 9 lies 1 above the lower limit.
            var low = new MeasurementStatistic(10, new[] { 8.5f, 9f, 9.5f }, 20);
            Assert.Equal(4.0 / 3.0, low.Cm, 6);
            // min(12 - 9, 9 - 8) / (3 * 0.5) = 2/3.
            Assert.Equal(1.0 / 1.5, low.Cmk, 6);
        }

        [Theory]
        [InlineData(new[] { 10f })]
        [InlineData(new[] { 10f, 10f, 10f })]
        public void CmAndCmkAreNaNWithoutSpread(float[] values) {
            // A single value stops at the length check, and three equal values give a sigma of 0.
            var stat = new MeasurementStatistic(10, values, 5);
            Assert.True(double.IsNaN(stat.Cm));
            Assert.True(double.IsNaN(stat.Cmk));
        }

        [Fact]
        public void GetInfoPastTheLastEntryReturnsFalse() {
            var measurement = new Measurement();
            measurement.AddInfo("Model", "ETV");
            Assert.True(measurement.GetInfo(0, out var key, out var value));
            Assert.Equal("Model", key);
            Assert.Equal("ETV", value);
            Assert.False(measurement.GetInfo(1, out _, out _));
        }

        [Fact]
        public void KilogramForceMetreIsLabelledKgfM() {
            Assert.Equal("kgf.m", TorqueUnit.kgm.AsString());
        }
    }
}
