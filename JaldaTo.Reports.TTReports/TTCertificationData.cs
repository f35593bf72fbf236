/*
 * Holds the data for a tightness tester verification certificate. The constructor replaces the
 * inherited measurements with a single TTMeasurement and sets the verification test info text.
 * VerificationMeasurement then exposes Measurement1 typed as ITTMeasurement.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports.TTReports
{
    /// <summary>
    /// Certification data for TighTness Tester 
    /// from JaldaTo
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E749B4F4-687A-4509-BCAB-0845EECF4BED")]    
	public class TTCertificationData : CertificationData, ITTCertificationData
	{
        #region ctor's 

        /// <summary>
        /// Constructor
        /// </summary>
        public TTCertificationData()
            : base()
        {
            // Clearing first leaves the TTMeasurement as the only entry, which the cast in
            // VerificationMeasurement depends on.
            Measurements.Clear();
			Measurements.Add (new TTMeasurement());
            TestInfo = ReportTexts.TestInfoVerification;
        }

        #endregion 

        #region Verification

        public ITTMeasurement VerificationMeasurement
        {
            get { return (ITTMeasurement)Measurement1; }
        }
        #endregion

        #region CalibrationResult overrides

        public override string ToString()
        {
            return "<TTCertificationData.ToString()> Not implemented";
        }

        #endregion
    }

 }
