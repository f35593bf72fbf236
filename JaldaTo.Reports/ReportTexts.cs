/*
 * Supplies the fixed English labels, captions, notes and document numbers used across the
 * generated reports. Every member is a static getter-only property that returns a literal. Unlike
 * the colour fields, callers therefore cannot replace a text at runtime. Some entries are
 * String.Format templates with a {0} slot; others are whole sentences or formulas that are printed
 * verbatim.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.IO;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Shapes.Charts;
using MigraDoc.DocumentObjectModel.Tables;
using PdfSharp.Drawing;
using System;

namespace JaldaTo.Reports
{
    public class ReportTexts
    {
        /// <summary>
        /// Heading for a test certificate; the next entry is the heading for a verification result.
        /// </summary>
        public static String Caption { get { return "TEST CERTIFICATE"; } }
        public static String Caption_Verification { get { return "VERIFICATION RESULT"; } }

        public static String NOKCount { get { return "NOK Count"; } }

        public static String VerificationResult { get { return "Verification result"; } }
        public static String VerificationType { get { return "Verification type"; } }


        public static String FooterTexAC { get { return "ObriTia Industrial Technique AB - Jaldato"; } }
        public static String FooterTextService { get { return "ObriTia - Service center"; } }
        public static String FooterTextJaldaTo { get { return "JaldaTo product"; } }
        public static String ACWebAddress { get { return "www.obritia.com"; } }
        /// <summary>
        /// Format template: String.Format(ProductType, "X") yields "Product type: X", and the
        /// serial template below works the same way.
        /// </summary>
        public static String ProductType { get { return "Product type: {0}"; } }
        public static String ProductSerial { get { return "Product serial: {0}"; } }
        /// <summary>
        /// Column headings whose units are part of the text, so the values placed under them must
        /// already be in percent or amperes.
        /// </summary>
        public static String ResultDataMeasurement { get { return "Current measurement"; } }
        public static String ResultDataOutput { get { return "Output PWM (%)"; } }
        public static String ResultDataMeasured { get { return "Controller measured value (A)"; } }
        public static String ResultDataRef { get { return "Reference value (A)"; } }
        public static String ResultDiffPercent { get { return "Diff (%)"; } }

        public static String ResultUnaccuracyPercent { get { return "Uncertainty (%)"; } }
        public static String TestInfoHow { get { return "The test is performed according to XXXXXXXXXXXXXX."; } }
        public static String TestInfoISO { get { return "This certificate document have traceability to national standards for all equipment used for the calibration."; } }
        /// <summary>
        /// Two alternative summary sentences, one for when all sequences pass and one for when any
        /// sequence fails.
        /// </summary>
        public static String TestSequencesPassed { get { return "All sequences passed specified limits."; } }
        public static String TestSequencesFailed { get { return "One or more sequences failed specified limits."; } }
        public static String TestInfoRecomend { get { return ""; } }
        public static String Tool { get { return "Tool"; } }
        public static String Reference { get { return "Reference"; } }
        public static String Controller { get { return "Ref. Controller"; } }
        public static String Transducer { get { return "Ref. Transducer"; } }
        public static String MeasureDevice { get { return "Ref. measure device"; } }
        public static String Type { get { return "Type"; } }
        public static String Version { get { return "Version"; } }
        public static String Serial { get { return "Serial"; } }
        public static String DeviceID { get { return "Device Id"; } }
        public static String Calibrated { get { return "Calibrated"; } }
        public static String Tolerance { get { return "Tolerance"; } }
        public static String Number { get { return "No"; } }
        public static String Setup { get { return "Setup"; } }
        public static String Result { get { return "Result"; } }
        public static String Joint { get { return "Joint"; } }
        public static String Target { get { return "Target"; } }
        public static String Speed { get { return "Speed"; } }
        public static String Count { get { return "Count"; } }
        public static String ReferenceAvg { get { return "Reference avg"; } }
        public static String AngleAvg { get { return "Angle avg"; } }
        public static String Scatter { get { return "Scatter"; } }
        public static String Deviation { get { return "Deviation"; } }
        /// <summary>
        /// Cmk and Cm are bare labels; no capability value is calculated in this class.
        /// </summary>
        public static String Cmk { get { return "Cmk"; } }
        public static String Cm { get { return "Cm"; } }
        /// <summary>
        /// The property name says certificate, but the printed text reads "Date of measurement".
        /// </summary>
        public static String DateOfCertificate { get { return "Date of measurement"; } }
        public static String SignOfCertificate { get { return "Approved by:"; } }
        public static String SignOfCertificateInBlocks { get { return "Sign in blocks:"; } }
        /// <summary>
        /// A run of underscores printed as a blank line for a handwritten signature.
        /// </summary>
        public static String SignOfCertificateLine { get { return "___________________________"; } }
        public static String DocumentName { get { return "Document"; } }
        /// <summary>
        /// Document numbers are kept as strings so they print with their spaces intact, and each
        /// report type has its own entry.
        /// </summary>
        public static String DocumentV2No { get { return "9834 5258 11"; } }
        public static String DocumentV2ExtNo { get { return "9834 5258 12"; } }
        public static String DocumentV2AnalysisNo { get { return "9834 5258 13"; } }
        public static String DocumentVerificationNo { get { return "9834 5258 14"; } }
        public static String DocumentV2ServiceNo { get { return "9834 5258 15"; } }
        public static String DocumentTransducerNo { get { return "9834 5258 16"; } }
        public static String DocumentBLMTransducerNo { get { return "9834 5258 17";} }
        public static String CertificateNo { get { return "Certificate no"; } }
        /// <summary>
        /// Formula text only, not computed here. Example: a tool value of 10.2 against a reference
        /// of 10 reads as a deviation of 2.
        /// </summary>
        public static String DeviationToolReference { get { return "Deviation = (Tool - Reference) / Reference* 100"; } }
        /// <summary>
        /// Divides by the target instead of the reference: a target of 10 and a reference of 9.8
        /// give 2.
        /// </summary>
        public static String DeviationTargetReference { get { return "Deviation = (Target - Reference) / Target* 100"; } }

        /// <summary>
        /// Ends with a newline, so any text appended after it starts on a fresh line.
        /// </summary>
        public static String TestInfoDefault { get { return "This test procedure has followed instruction in 4420056405.\n"; } }
        public static String TestInfoVerification { get { return "";  } }
        /// <summary>
        /// Explains the parenthesised specification limits printed beside results.
        /// </summary>
        public static String TestParantesesDesc { get { return "Values inside () are requested specification limits."; } }
        public static String ToolInformation { get { return "Tool information"; } }
        public static String Name { get { return "Name"; } }
        public static String Value { get { return "Value"; } }

    }
}
