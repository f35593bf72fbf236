/*
 * Declares the COM contract for certification report data: text fields, service center address,
 * four device records, a calibration date and measurements. Measurement1 and Measurement2 are
 * read-only, so further measurements can be added only through CreateAddMeasurement, which returns
 * the new object for the caller to fill.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports
{
    [Guid("284C6821-5D28-432A-8827-45507E2EB62F"), ComVisible(true)]
    public interface ICertificationData
    {
        string TestInfo { get; set; }

        string DUTCustomerId { get; set; }

        IMeasurement Measurement1 { get; }

        IMeasurement Measurement2 { get; }

        IMeasurement CreateAddMeasurement();

        string CustomerInfoRow1 { get; set; }

        string CustomerInfoRow2 { get; set; }

        string CustomerInfoRow3 { get; set; }

        string ServiceCenterAddressName { get; set; }

        string ServiceCenterAddressStreet { get; set; }

        string ServiceCenterAddressCity { get; set; }

        string ServiceCenterAddressPhone { get; set; }

        CertificationDevice Tool { get; set; }

        CertificationDevice Controller { get; set; }

        CertificationDevice ReferenceDevice { get; set; }

        CertificationDevice Transducer { get; set; }

        DateTime CalibrationDate { get; set; }
    }
}
