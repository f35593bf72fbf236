/*
 * Holds one measurement series. Readings are appended through AddMeasurementResult, the setup
 * object is made once with the measurement, the result values are set by the caller, and the named
 * info entries are read back by index through GetInfo and InfoCount.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports {
    /// <summary>
    /// One measurement series: its readings, setup, results and named info entries.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("2C8046AF-15A7-4AF9-8342-55C5082D7592")]
    public class Measurement : IMeasurement {
        /// <summary>
        /// Setup returns this same object every time, so callers fill in the setup in place.
        /// </summary>
        private readonly ICertificationSetup _setup = new CertificationSetup();

        /// <summary>
        /// The entries are kept in a list, not a dictionary, so they keep their order and a
        /// repeated name is stored a second time.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _info = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The readings in the order they were added, numbered from 1.
        /// </summary>
        public List<ITorqueMeasurement> TorqueMeasurements { get; } = new List<ITorqueMeasurement>();

        public void AddMeasurementResult(float ARefValue, float ACtrlValue) {
            // Number is the count before the add plus one, so the first reading gets 1 and the
            // third gets 3.
            TorqueMeasurements.Add(new TorqueMeasurement {
                Number = TorqueMeasurements.Count + 1,
                ReferenceValue = ARefValue,
                ControllerValue = ACtrlValue,
            });
        }

        public int MeasurementCount {
            get { return TorqueMeasurements.Count; }
        }

        public virtual ICertificationSetup Setup {
            get { return _setup; }
        }

        public float ReferenceValueAvg { get; set; }
        public float ControllerValueAvg { get; set; }
        public float AngleAvg { get; set; }
        public float Scatter { get; set; }
        public float Deviation { get; set; }
        public float Cmk { get; set; }
        public string TraceImagePath { get; set; }

        public void AddInfo(string AName, string AValue) {
            _info.Add(new KeyValuePair<string, string>(AName, AValue));
        }

        public bool GetInfo(int no, out string AKey, out string AValue) {
            // Valid indexes run from 0 to InfoCount - 1. With one entry, index 1 or -1 returns
            // false and sets both outputs to null.
            var found = no >= 0 && no < _info.Count;
            AKey = found ? _info[no].Key : null;
            AValue = found ? _info[no].Value : null;
            return found;
        }

        public int InfoCount {
            get { return _info.Count; }
        }
    }
}
