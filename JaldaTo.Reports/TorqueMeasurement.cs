using System.Globalization;

namespace JaldaTo.Reports {
    /// <summary>
    /// One reading of a measurement: its number, the reference value and the controller value.
    /// </summary>
    public class TorqueMeasurement : ITorqueMeasurement {
        public int Number { get; set; }
        public float ReferenceValue { get; set; }
        public float ControllerValue { get; set; }
        public CultureInfo Culture { get; set; }
    }
}
