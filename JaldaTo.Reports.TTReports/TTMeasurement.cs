/*
 * Describes one tightness tester measurement. It owns its own setup object, created with
 * DeviationCalulation.TargetReference and three zero limits. That setup is exposed both as the
 * generic Setup and as TTSetup, next to the NOK count and the verification result.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports.TTReports
{
    /// <summary>
    /// Certification Measurement for Tigtheness Tester
    /// from JaldaTo 
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("8C8B6B82-2AD3-41CE-905A-91AC9D97192A")]    
    public class TTMeasurement : Measurement, ITTMeasurement
    {
        private ITTCertificationSetup _certSetup;

        public TTMeasurement() : base()
        {
            _certSetup = new TTCertificationSetup(DeviationCalulation.TargetReference, 0, 0, 0);
        }

        #region Properties, Methods and Functions

        public ITTCertificationSetup TTSetup 
        { 
            get { return _certSetup; }
        }

        /// <summary>
        /// Returns the same object as TTSetup, so settings made through either view are shared.
        /// </summary>
        public override  ICertificationSetup Setup
        {
            get { return _certSetup; }
        }

        #endregion

        public int NOKCount { get; set; }
        public VerificationResultCode VerificationResult { get; set; }
    }
}
