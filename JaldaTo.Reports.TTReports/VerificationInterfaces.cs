/*
 * Declares the COM-visible contracts for tightness tester verification certificates, with fixed
 * GUIDs for COM clients. IVerificationCertificateCreator drives report creation and takes the
 * certificate data. ITTCertificationData carries the device, customer and date fields plus the
 * verification measurement. ITTMeasurement holds the averages, Cmk, NOK count and result, and
 * ITTCertificationSetup holds the target, tolerance and limits. The enums give deviation
 * calculation, verification mode and result codes.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.Rendering;
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports.TTReports
{
    [ComVisible(true)]
    [Guid("1E14BC4E-A130-420F-9FF5-9011B86EEDDC")]
    public interface IVerificationCertificateCreator : IToolCertificateCreator
    {
        #region CreateCertificate extended

        void CreateCertificateExtended();

        void CreateCertificate();

        void CreateCertificateAnalysis();

        void CreateCertificateService();

        void PrintCertificate();

        void ViewCertificate();

        void CreateCertificateVerification();

        #endregion

        #region Setting certificate data

        ICertificationData CertificationValues { get; set; }

        string ReportPath { get; set; }

        string ReportFullPath { get; }

        string ReportName { get; set; }

        /// <summary>
        /// Reading this casts the stored CertificationValues, so it works only when that value
        /// implements ITTCertificationData.
        /// </summary>
        ITTCertificationData TTCertificationValues { get; set; }


        #endregion
    }


    [ComVisible(true)]
    [Guid("A1F0DBB8-CCC9-4C2D-853F-FE5D9232676F")]
    public interface ITTCertificationData : ICertificationData
    {
        #region Test Info

        string TestInfo { get; set; }

        #endregion

        #region DUT info

        /// <summary>
        /// DUT customer ID
        /// </summary>
        string DUTCustomerId { get; set; }

        #endregion

        #region Measurement info

        IMeasurement Measurement1 { get; }

        /// <summary>
        /// Required and checked for at least 2 readings only by certificate styles other than
        /// Verification.
        /// </summary>
        IMeasurement Measurement2 { get; }
        
        IMeasurement CreateAddMeasurement();

        #endregion

        #region Customer info

        string CustomerInfoRow1 { get; set; }
        string CustomerInfoRow2 { get; set; }
        string CustomerInfoRow3 { get; set; }

        #endregion

        #region Service Center address

        string ServiceCenterAddressName { get; set; }
        string ServiceCenterAddressStreet { get; set; }
        string ServiceCenterAddressCity { get; set; }
        string ServiceCenterAddressPhone { get; set; }

        #endregion

        #region Tool Info


        CertificationDevice Tool { get; set; }

        #endregion

        #region Controller Info

        CertificationDevice Controller { get; set; }
 
        #endregion

        #region Reference Device

        CertificationDevice ReferenceDevice { get; set; }
                
        #endregion

        #region Transducer Info

        CertificationDevice Transducer { get; set; }

        #endregion

        /// <summary>
        /// An unset date, either DateTime.MinValue or the sentinel date in AddTestInfo, blocks
        /// creation or marks the certificate as failed.
        /// </summary>
        DateTime CalibrationDate { get; set; }

        #region TT Verification

        /// <summary>
        /// Verification measurement info for
        /// tightness tester
        /// </summary>
        ITTMeasurement VerificationMeasurement { get; }

        #endregion

    }


    #region Public Enum 's and Interface

    [ComVisible(true)]
    [Guid("C9D10294-8EFC-47C5-9DB2-BF9B4768C752")]
    public interface ITTMeasurement : IMeasurement
    {
        /// <summary>
        /// Add measurement for tightness tester
        /// </summary>
        /// <param name="ARefValue"></param>
        /// <param name="ACtrlValue"></param>
        void AddMeasurementResult(Single ARefValue, Single ACtrlValue);

        /// <summary>
        /// Must be at least 2 for non-Verification styles before a certificate is built.
        /// </summary>
        int MeasurementCount { get; }

        ICertificationSetup Setup { get;}

        Single ReferenceValueAvg { get; set; }
        Single ControllerValueAvg { get; set; }
        Single AngleAvg { get; set; }
        Single Scatter { get; set; }
        Single Deviation { get; set; }

        /// <summary>
        /// Zero is treated as no value and leaves the certificate's Cmk cell empty.
        /// </summary>
        Single Cmk { get; set; }

        ITTCertificationSetup TTSetup { get; }

        int NOKCount { get; set; }
        VerificationResultCode VerificationResult { get; set; }
    }

    [ComVisible(true)]
    [Guid("8B599EA0-B990-4634-8DB2-5BDF3FF9006F")]
    public interface ITTCertificationSetup : ICertificationSetup
    {
        TTDeviationCalulation TTDeviationCalc { get; set; }
        /// <summary>
        /// Zero leaves the target cell empty and suppresses the deviation value on the certificate.
        /// </summary>
        Single Target { get; set; }
        int Speed { get; set; }
        int Count { get; set; }
        TorqueUnit Unit { get; set; }
        /// <summary>
        /// Printed as a percentage with one decimal, e.g. 10 as "±10.0%".
        /// </summary>
        Single Tolerance { get; set; }
        string Joint { get; set; }
        float ScatterLimit { get; set; }
        float DeviationLimit { get; set; }
        /// <summary>
        /// Zero prints as "(--)" in the Cmk label; otherwise it is shown with two decimals.
        /// </summary>
        float CmkLimit { get; set; }
        /// <summary>
        /// -1 means no limit and prints "(--)"; the default TTCertificationSetup constructor sets
        /// -1.
        /// </summary>
        int NOKCountLimit { get; set; }
        /// <summary>
        /// Printed on the certificate by its enum name.
        /// </summary>
        VerificationMode VerifictionType { get; set; }
    }


    [ComVisible(true)]
    [Guid("E223B4F4-B4B8-4370-B24D-83F8AF191483")]
    public enum TTDeviationCalulation
    {
        /// <summary>
        /// TTCertificationSetup converts these values to and from DeviationCalulation by cast, so
        /// they map by underlying number. TargetReference selects the target-reference footnote.
        /// </summary>
        TargetReference,
        ToolReference
    }

    [ComVisible(true)]
    [Guid("5F01D4F0-700D-4BB3-88CE-ECEDD5E9BC13")]
    public enum VerificationMode
    {
        None,
        FreeRun,
        Verification
    }

    [ComVisible(true)]
    [Guid("29A5DF66-AAB2-49E1-8354-6310C3A6F12C")]
    public enum VerificationResultCode
    {
        /// <summary>
        /// The default for an unset result; it prints as "--". Only OK yields the passed verdict.
        /// </summary>
        Unknown,
        OK,
        NOK
    }

    #endregion
}
