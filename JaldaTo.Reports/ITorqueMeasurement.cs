/*
 * Declares one numbered torque reading that pairs a reference value with a controller value and
 * carries a CultureInfo.
 */
using System.Globalization;

namespace JaldaTo.Reports {
    public interface ITorqueMeasurement {
        int Number { get; set; }
        float ReferenceValue { get; set; }
        float ControllerValue { get; set; }
        CultureInfo Culture { get; set; }
    }
}
