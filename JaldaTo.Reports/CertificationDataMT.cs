/*
 * Holds the values of one certification report as a COM-exposed data object: test and customer
 * text, service center address, four device records, a calibration date and measurement objects.
 * Callers set the text, date and device properties directly. They read Measurement1 and
 * Measurement2 for the two fixed measurements, and call CreateAddMeasurement for each further one,
 * which appends a new object to a private list and hands it back. All state lives in private
 * fields created with the instance, so no call order is required.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace JaldaTo.Reports
{
    /// <summary>
    /// ClassInterfaceType.None means COM generates no class interface, so COM clients reach these
    /// members only through ICertificationData; the Guid fixes the class identifier across builds.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("9F61DBAA-8AFA-45AF-AF44-D8D7ABBCFDD7")]
    public class CertificationDataMT : ICertificationData
    {
        #region construction

        public string TestInfo
        {
            get
            {
                return _TestInfo;
            }
            set
            {
                _TestInfo = value;
            }
        }
        
        public string DUTCustomerId
        {
            get
            {
                return _DUTCustomerId;
            }
            set
            {
                _DUTCustomerId = value;
            }
        }

        /// <summary>
        /// Measurement1 and Measurement2 have no setter, so the instances created with this object
        /// cannot be replaced through them.
        /// </summary>
        public IMeasurement Measurement1
        {
            get
            {
                return _Measurement1;
            }
        }

        public IMeasurement Measurement2
        {
            get
            {
                return _Measurement2;
            }
        }
        /// <summary>
        /// Each call creates a new measurement, appends it to _AddMeasurements in call order and
        /// returns it, so three calls leave three entries; nothing here removes entries.
        /// </summary>
        public IMeasurement CreateAddMeasurement()
        {
            ListedMeasurement item = new ListedMeasurement();
            _AddMeasurements.Add(item);
            return item;
        }

        public string CustomerInfoRow1
        {
            get
            {
                return _CustomerInfoRow1;
            }
            set
            {
                _CustomerInfoRow1 = value;
            }
        }

        public string CustomerInfoRow2
        {
            get
            {
                return _CustomerInfoRow2;
            }
            set
            {
                _CustomerInfoRow2 = value;
            }
        }

        public string CustomerInfoRow3
        {
            get
            {
                return _CustomerInfoRow3;
            }
            set
            {
                _CustomerInfoRow3 = value;
            }
        }

        public string ServiceCenterAddressName
        {
            get
            {
                return _ServiceCenterAddressName;
            }
            set
            {
                _ServiceCenterAddressName = value;
            }
        }

        public string ServiceCenterAddressStreet
        {
            get
            {
                return _ServiceCenterAddressStreet;
            }
            set
            {
                _ServiceCenterAddressStreet = value;
            }
        }

        public string ServiceCenterAddressCity
        {
            get
            {
                return _ServiceCenterAddressCity;
            }
            set
            {
                _ServiceCenterAddressCity = value;
            }
        }

        public string ServiceCenterAddressPhone
        {
            get
            {
                return _ServiceCenterAddressPhone;
            }
            set
            {
                _ServiceCenterAddressPhone = value;
            }
        }

        /// <summary>
        /// The four device properties each start with their own new CertificationDevice, so they
        /// are not null unless a caller assigns null.
        /// </summary>
        public CertificationDevice Tool
        {
            get
            {
                return _Tool;
            }
            set
            {
                _Tool = value;
            }
        }

        public CertificationDevice Controller
        {
            get
            {
                return _Controller;
            }
            set
            {
                _Controller = value;
            }
        }

        public CertificationDevice ReferenceDevice
        {
            get
            {
                return _ReferenceDevice;
            }
            set
            {
                _ReferenceDevice = value;
            }
        }

        public CertificationDevice Transducer
        {
            get
            {
                return _Transducer;
            }
            set
            {
                _Transducer = value;
            }
        }

        /// <summary>
        /// Not initialised, so it starts at default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public DateTime CalibrationDate
        {
            get
            {
                return _CalibrationDate;
            }
            set
            {
                _CalibrationDate = value;
            }
        }

        /// <summary>
        /// Text fields start as empty strings rather than null; the setters accept any value, null
        /// included.
        /// </summary>
        private string _TestInfo = "";

        private string _DUTCustomerId = "";

        private ListedMeasurementMT _Measurement1 = new ListedMeasurementMT();

        private ListedMeasurementMT _Measurement2 = new ListedMeasurementMT();

        private string _CustomerInfoRow1 = "";

        private string _CustomerInfoRow2 = "";

        private string _CustomerInfoRow3 = "";

        private string _ServiceCenterAddressName = "";

        private string _ServiceCenterAddressStreet = "";

        private string _ServiceCenterAddressCity = "";

        private string _ServiceCenterAddressPhone = "";

        private CertificationDevice _Tool = new CertificationDevice();

        private CertificationDevice _Controller = new CertificationDevice();

        private CertificationDevice _ReferenceDevice = new CertificationDevice();

        private CertificationDevice _Transducer = new CertificationDevice();

        private DateTime _CalibrationDate;


        private List<ListedMeasurement> _AddMeasurements = new List<ListedMeasurement>();

        #endregion construction
    }
}
