/*
 * Describes one device on a certificate by model, serial, version and calibration date, exposed to
 * COM only through ICertificationDevice.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports
{
    /// <summary>
    /// Fields start unset: the strings are null and Calibrated is DateTime.MinValue until assigned,
    /// so a freshly created device, such as each of the four CertificationDataMT creates, reports
    /// null text.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("03F790DE-9506-414F-93E2-0E85D29EA449")]
    public class CertificationDevice : ICertificationDevice
    {
        public string Model
        {
            get
            {
                return _Model;
            }
            set
            {
                _Model = value;
            }
        }

        public string Serial
        {
            get
            {
                return _Serial;
            }
            set
            {
                _Serial = value;
            }
        }

        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
            }
        }

        public DateTime Calibrated
        {
            get
            {
                return _Calibrated;
            }
            set
            {
                _Calibrated = value;
            }
        }

        private string _Model;

        private string _Serial;

        private string _Version;

        private DateTime _Calibrated;
    }
}
