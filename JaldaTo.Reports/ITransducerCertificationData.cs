/*
 * Declares the inputs for a transducer certificate: article number, torque limit and unit, allowed
 * difference, service center address, the three devices, the calibration date and the verification
 * rows.
 */
using System;
using System.Collections.Generic;

namespace JaldaTo.Reports
{
    public interface ITransducerCertificationData
    {
        string ArticleNo { get; set; }
        int MaxTorque { get; set; }
        string TorqueUnit { get; set; }
        float AllowedDiff { get; set; }
        string TestInfo { get; set; }

        string ServiceCenterAddressName { get; set; }
        string ServiceCenterAddressStreet { get; set; }
        string ServiceCenterAddressCity { get; set; }
        string ServiceCenterAddressPhone { get; set; }
        string ServiceCenterAddressZipCode { get; set; }
        string ServiceCenterAddressCountry { get; set; }
        string ServiceCenterAddressUrl { get; set; }

        CertificationDevice DigitalVoltmeter { get; set; }
        CertificationDevice ReferenceDevice { get; set; }
        CertificationDevice Transducer { get; set; }
        DateTime CalibrationDate { get; set; }

        /// <summary>
        /// Get-only, so the implementation supplies the list instance and callers fill it in place.
        /// </summary>
        List<ITransducerVerification> TransducerVerificationList { get; }

    }
}
