using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports
{
    /// <summary>
    /// COM-visible data holder for a certification, read by ToolCertificateCreator. The strings
    /// start empty, the devices are created up front and the data starts with two measurements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("6A9A0156-6DB7-4D0B-86CC-5F08F753480D")]
    public class CertificationData : ICertificationData
    {
        public CertificationData()
        {
            Measurements.Add(new Measurement());
            Measurements.Add(new Measurement());
        }

        /// <summary>
        /// The default text is what the service style leaves out.
        /// </summary>
        public string TestInfo { get; set; } = ReportTexts.TestInfoDefault;

        public string DUTCustomerId { get; set; } = "";

        /// <summary>
        /// Every measurement of the data; Measurement1 and Measurement2 are its first two.
        /// </summary>
        public List<Measurement> Measurements { get; } = new List<Measurement>();

        public IMeasurement Measurement1
        {
            get { return Measurements.Count > 0 ? Measurements[0] : null; }
        }

        public IMeasurement Measurement2
        {
            get { return Measurements.Count > 1 ? Measurements[1] : null; }
        }

        public IMeasurement CreateAddMeasurement()
        {
            var item = new Measurement();
            Measurements.Add(item);
            return item;
        }

        public string CustomerInfoRow1 { get; set; } = "";

        public string CustomerInfoRow2 { get; set; } = "";

        public string CustomerInfoRow3 { get; set; } = "";

        /// <summary>
        /// The customer rows in order, one a line in the header.
        /// </summary>
        public IEnumerable<string> CustomerInfo
        {
            get { return new[] { CustomerInfoRow1, CustomerInfoRow2, CustomerInfoRow3 }; }
        }

        public string ServiceCenterAddressName { get; set; } = "";

        public string ServiceCenterAddressStreet { get; set; } = "";

        public string ServiceCenterAddressCity { get; set; } = "";

        public string ServiceCenterAddressPhone { get; set; } = "";

        /// <summary>
        /// Name, street, city and phone in that order, one a line in the footer.
        /// </summary>
        public IEnumerable<string> ServiceCenterAddress
        {
            get { return new[] { ServiceCenterAddressName, ServiceCenterAddressStreet, ServiceCenterAddressCity, ServiceCenterAddressPhone }; }
        }

        public CertificationDevice Tool { get; set; } = new CertificationDevice();

        public CertificationDevice Controller { get; set; } = new CertificationDevice();

        public CertificationDevice ReferenceDevice { get; set; } = new CertificationDevice();

        public CertificationDevice Transducer { get; set; } = new CertificationDevice();

        public DateTime CalibrationDate { get; set; }
    }
}
