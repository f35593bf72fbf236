using System;
using System.Runtime.InteropServices;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;

namespace JaldaTo.Reports.TTReports
{
    /// <summary>
    /// Certification setup for TIGHTNESS TESTER 
    /// from JaldaTo
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("730DED83-8F03-4392-9638-205AF908627E")]    
    public class TTCertificationSetup : CertificationSetup, ITTCertificationSetup
    {
        #region ctor's

        /// <summary>
        /// Constructor. 
        /// </summary>
        public TTCertificationSetup()
        {
            // Defaults for a fresh verification setup: 25 runs with a tolerance of ±10% in cNm, as
            // shown in the certificate's setup row.
            Count = 25;
            Tolerance = 10;
            Unit = TorqueUnit.cNm;
            DeviationCalc = DeviationCalulation.TargetReference;
            Joint = string.Empty;
            // -1 means no NOK limit; the certificate then prints "(--)" after the NOK count
            // heading instead of a number.
            NOKCountLimit = -1;
        }

        /// <summary>
        /// Constructor for tighteness tester 
        /// </summary>
        public TTCertificationSetup(DeviationCalulation devCalc, Single ASCatterLimit, Single ADeviationLimit, Single ACmkLimit)
            : base(devCalc, ASCatterLimit, ADeviationLimit, ACmkLimit)
        {
        }

        #endregion

        /// <summary>
        /// Casts between the two deviation enums by their underlying value, so TargetReference and
        /// ToolReference must keep the same order in both.
        /// </summary>
        public TTDeviationCalulation TTDeviationCalc { 
            get { return (TTDeviationCalulation)DeviationCalc; } 
            set { DeviationCalc = (DeviationCalulation)value; } 
        }

        public int NOKCountLimit { get; set; }
        public VerificationMode VerifictionType { get; set; }
    }
}
