/*
 * Declares a COM-visible contract for one measurement, fed reference and controller value pairs
 * through AddMeasurementResult. The averages, Scatter, Deviation and Cmk are settable statistics,
 * and a list of named text entries sits beside them.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports {
    [ComVisible(true)]
    [Guid("960A76B2-6711-492C-8E67-BEB196C9628A")]
    public interface IMeasurement {
        void AddMeasurementResult(float ARefValue, float ACtrlValue);
        int MeasurementCount { get; }
        ICertificationSetup Setup { get; }
        float ReferenceValueAvg { get; set; }
        float ControllerValueAvg { get; set; }
        float AngleAvg { get; set; }
        float Scatter { get; set; }
        float Deviation { get; set; }
        float Cmk { get; set; }
        string TraceImagePath { get; set; }
        void AddInfo(string AName, string AValue);
        /// <summary>
        /// Entries are read back by position, using no together with InfoCount, not by the name
        /// passed to AddInfo.
        /// </summary>
        bool GetInfo(int no, out string AKey, out string AValue);
        int InfoCount { get; }
    }
}
