/*
 * Builds the tightness tester verification certificate with MigraDoc on top of
 * ToolCertificateCreator. CreateCertificateVerification sets the verification document number and
 * calls CreateReport with the Verification style. The overrides below change the inherited steps
 * for that style. IsAllValuesEntered drops the Measurement2 and minimum-count checks. AddChartInfo
 * writes a setup-and-result table instead of the base chart and leaves other styles to the base.
 * AddTestInfo prints the test info text and a passed or failed verdict. The certificate data
 * arrives through the constructor or TTCertificationValues and is read as _data.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports.TTReports
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E40211E3-7EFF-4B51-95D1-ACEDF727C8F3")]
    public class VerificationCertificateCreator : ToolCertificateCreator, IVerificationCertificateCreator 
    {
        #region ctor


        public VerificationCertificateCreator()
            : base()
        {
        }

        /// <summary>
        /// Hands the data, report path and report name to the base; IsAllValuesEntered later
        /// rejects an empty ReportPath or ReportName.
        /// </summary>
        public VerificationCertificateCreator(TTCertificationData AData, string AReportPath, string AReportName)
            : base(AData, AReportPath, AReportName)
        {
        }

        #endregion

        #region CreateCertificate extended

        public void CreateCertificateVerification()
        {
            // The document number is set before CreateReport so it is already in place when the
            // Verification-style report is built.
            _DocumentNo = ReportTexts.DocumentVerificationNo;
            CreateReport(CertificateStyle.Verification);
        }

        #endregion

        #region Setting certificate data

        /// <summary>
        /// The setter stores through the base CertificationValues; the getter casts back, which
        /// throws InvalidCastException when the stored data does not implement
        /// ITTCertificationData.
        /// </summary>
        public ITTCertificationData TTCertificationValues
        {
            set { CertificationValues = value; }
            get { return (ITTCertificationData)CertificationValues; }
        }

        #endregion


        #region Overridden methods

        /// <summary>
        /// Checks in order that the data, calibration date, Measurement1, report path and report
        /// name are set, and the first failing check writes errorMsg. For any style other than
        /// Verification it also requires Measurement2 and at least 2 readings in each measurement.
        /// </summary>
        protected override bool IsAllValuesEntered(ref string errorMsg, CertificateStyle certStyle)
        {
            bool bRetval = true;
            try
            {
                if (_data == null)
                {
                    errorMsg = "CertificationData is not set";
                    return false;
                }
                if (_data.CalibrationDate == DateTime.MinValue)
                {
                    errorMsg = "CertificationData.CalibrationDate not set";
                    return false;
                }
                if (_data.Measurement1 == null)
                {
                    errorMsg = "CertificationData.Measurement1 not set";
                    return false;
                }
                // Verification certificates need only Measurement1 and no minimum reading count.
                if (certStyle != CertificateStyle.Verification && _data.Measurement1.MeasurementCount < 2)
                {
                    errorMsg = "Minimum of 2 must be set for Measurement1";
                    return false;
                }
                if (certStyle != CertificateStyle.Verification && _data.Measurement2 == null)
                {
                    errorMsg = "CertificationData.Measurement2 not set";
                    return false;
                }
                if (certStyle != CertificateStyle.Verification && _data.Measurement2.MeasurementCount < 2)
                {
                    errorMsg = "Minimum of 2 must be set for Measurement2";
                    return false;
                }
                if (ReportPath == string.Empty)
                {
                    errorMsg = "ReportPath not set";
                    return false;
                }
                if (ReportName == string.Empty)
                {
                    errorMsg = "ReportName not set";
                }
            }
            finally
            {
                // The result comes from errorMsg, so true needs errorMsg to be empty on entry and
                // untouched by every check. A ReportName failure reaches here without an early
                // return and still yields false. Early returns already carry false, and this
                // assignment does not change what they return.
                bRetval = errorMsg == string.Empty;
            }
            return bRetval;
        }

        /// <summary>
        /// For the Verification style, writes a spacer and then a 9-column table 19 cm wide in
        /// total. The table has a note row spanning all cells, a row splitting Setup (cells 0-3)
        /// from Result (cells 4-8), a label row and a value row. A footnote naming the deviation
        /// calculation follows the table.
        /// </summary>
        protected override void AddChartInfo(IMeasurement info, CertificateStyle ACertStyle)
        {
            if (ACertStyle != CertificateStyle.Verification)
            {
                base.AddChartInfo(info, ACertStyle);
                return;
            }

            // Throws InvalidCastException if info is not an ITTMeasurement.
            ITTMeasurement measurement = (ITTMeasurement)info;

            _document.LastSection.AddParagraph();
            Paragraph para = _document.LastSection.AddParagraph();

            para.Format.Alignment = ParagraphAlignment.Center;

            Table table = _document.LastSection.AddTable();
            table.Borders.Width = 0.1;
            table.Format.Alignment = ParagraphAlignment.Center;

            Column column = table.AddColumn(Unit.FromCentimeter(2.5));
            column.Format.Alignment = ParagraphAlignment.Left;
            // The first four columns hold setup values and are shaded to set them apart from the
            // five result columns.
            column.Shading.Color = ReportColors.PreSetValuesBackground;

            column = table.AddColumn(Unit.FromCentimeter(2));
            column.Format.Alignment = ParagraphAlignment.Left;
            column.Shading.Color = ReportColors.PreSetValuesBackground;

            column = table.AddColumn(Unit.FromCentimeter(1));
            column.Format.Alignment = ParagraphAlignment.Left;
            column.Shading.Color = ReportColors.PreSetValuesBackground;

            column = table.AddColumn(Unit.FromCentimeter(1.5));
            column.Format.Alignment = ParagraphAlignment.Left;
            column.Shading.Color = ReportColors.PreSetValuesBackground;

            column = table.AddColumn(Unit.FromCentimeter(2));
            column.Format.Alignment = ParagraphAlignment.Left;

            column = table.AddColumn(Unit.FromCentimeter(2.5));
            column.Format.Alignment = ParagraphAlignment.Left;

            column = table.AddColumn(Unit.FromCentimeter(3));
            column.Format.Alignment = ParagraphAlignment.Left;

            column = table.AddColumn(Unit.FromCentimeter(2.5));
            column.Format.Alignment = ParagraphAlignment.Left;

            column = table.AddColumn(Unit.FromCentimeter(2));
            column.Format.Alignment = ParagraphAlignment.Left;


            int i = 0;
            Row row;
            Cell cell;

            row = table.AddRow();
            row.VerticalAlignment = VerticalAlignment.Bottom;
            row.Borders.Width = 0.0;
            row.Height = 6.0;
            row.Shading.Color = MigraDoc.DocumentObjectModel.Color.FromRgb(255, 255, 255);

            cell = row.Cells[0];
            // MergeRight 8 spans cells 0 through 8, the full width of the table.
            cell.MergeRight = 8;
            para = cell.AddParagraph(ReportTexts.TestParantesesDesc);
            para.Format.Font.Size = Unit.FromPoint(6);
            para.Format.Alignment = ParagraphAlignment.Left;


            row = table.AddRow();
            cell = row.Cells[0];
                para = cell.AddParagraph();
                para.AddFormattedText(ReportTexts.Setup, TextFormat.NotBold);
            // Spans cells 0-3, matching the four shaded setup columns; the Result cell at index 4
            // then spans 4-8.
            cell.MergeRight = 3;

            cell = row.Cells[4];
                para = cell.AddParagraph();
                para.AddFormattedText(ReportTexts.Result, TextFormat.NotBold);
            cell.MergeRight = 4;


            // i walks the 9 cells from left to right. The label row and the value row must add
            // cells in the same order so each value sits under its label.
            i = 0;
            row = table.AddRow();
            para = row.Cells[i++].AddParagraph();
            para.AddFormattedText(ReportTexts.Target, TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            para.AddFormattedText(ReportTexts.VerificationType, TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            para.AddFormattedText(ReportTexts.Count, TextFormat.NotBold);
                
            para = row.Cells[i++].AddParagraph();
            para.AddFormattedText(ReportTexts.Tolerance, TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            para.AddFormattedText(ReportTexts.VerificationResult, TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            para.AddFormattedText(ReportTexts.ReferenceAvg, TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            // The asterisk ties this column to the footnote added after the table.
            para.AddFormattedText(ReportTexts.Deviation + " *", TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            // A limit of -1, the default set by TTCertificationSetup, means no limit and shows
            // "(--)". A limit of 0 or more is appended in parentheses, e.g. a limit of 3 adds "
            // (3)".
            if (measurement.TTSetup.NOKCountLimit > -1)
            {
                para.AddFormattedText(string.Format(ReportTexts.NOKCount + " ({0})", measurement.TTSetup.NOKCountLimit), TextFormat.NotBold);
            }
            else
            {
                para.AddFormattedText(string.Format(ReportTexts.NOKCount + " (--)", measurement.TTSetup.NOKCountLimit), TextFormat.NotBold);
            }
            
            para = row.Cells[i++].AddParagraph();
            // A Cmk limit of 0 counts as unset and shows "(--)". Otherwise it appears with two
            // decimals, e.g. 1.33 as " (1.33)".
            if (measurement.TTSetup.CmkLimit == 0)
            {
                para.AddFormattedText(ReportTexts.Cmk + " (--)", TextFormat.NotBold);
            }
            else
            {
                para.AddFormattedText(String.Format(ReportTexts.Cmk + " ({0:N2})", measurement.TTSetup.CmkLimit), TextFormat.NotBold);
            }
            

            i = 0;
            row = table.AddRow();
            para = row.Cells[i++].AddParagraph();
            // A zero target leaves this cell empty; otherwise it shows the target with two
            // decimals and the unit text, e.g. 25 as "25.00" plus the unit.
            if (measurement.TTSetup.Target != 0)
            {
                para.AddFormattedText(String.Format("{0:N2} {1}", measurement.TTSetup.Target, measurement.TTSetup.Unit.AsString()), TextFormat.NotBold);
            }

            para = row.Cells[i++].AddParagraph();
            para.AddFormattedText(string.Format("{0}", measurement.TTSetup.VerifictionType.ToString()), TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            para.AddFormattedText(measurement.TTSetup.Count.ToString(), TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            // N1 gives one decimal: the default tolerance of 10 prints as "±10.0%" under a culture
            // with a dot separator.
            para.AddFormattedText(String.Format("±{0:N1}%", measurement.TTSetup.Tolerance), TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            // Unknown is the enum's first value and so the default of an unset result; it prints
            // "--". OK and NOK print their names.
            if (measurement.VerificationResult == VerificationResultCode.Unknown)
            {
                para.AddFormattedText(string.Format("{0}", "--"), TextFormat.NotBold);
            }
            else
            {
                para.AddFormattedText(string.Format("{0}", measurement.VerificationResult.ToString()), TextFormat.NotBold);
            }

            para = row.Cells[i++].AddParagraph(); 
            para.AddFormattedText(string.Format("{0:N2} {1}", measurement.ReferenceValueAvg, measurement.TTSetup.Unit.AsString()), TextFormat.NotBold);

            para = row.Cells[i++].AddParagraph();
            // The deviation appears only when both the controller average and the target are
            // non-zero; the reference average above is printed regardless.
            if (measurement.ControllerValueAvg != 0 && measurement.TTSetup.Target != 0)
            {
                para.AddFormattedText(string.Format("{0:N2}%", measurement.Deviation), TextFormat.NotBold);
            }
            para = row.Cells[i++].AddParagraph();
            // A NOK count below 0 leaves the cell empty, while the property's default of 0 prints
            // as "0".
            if (measurement.NOKCount > -1)
            {
                para.AddFormattedText(string.Format("{0}", measurement.NOKCount), TextFormat.NotBold);
            }

            para = row.Cells[i++].AddParagraph();
            // A Cmk of 0 is treated as not computed and leaves the cell empty.
            if (measurement.Cmk != 0)
            {
                para.AddFormattedText(string.Format("{0:N2}", measurement.Cmk), TextFormat.NotBold);
            }

            // The footnote follows the table and explains the asterisk on the deviation label. Any
            // DeviationCalc other than TargetReference gets the tool-reference text.
            if (measurement.TTSetup.DeviationCalc == DeviationCalulation.TargetReference)
            {
                para = _document.LastSection.AddParagraph("*" + ReportTexts.DeviationTargetReference);
            }
            else
            {
                para = _document.LastSection.AddParagraph("*" + ReportTexts.DeviationToolReference);
            }
            para.Format.Font.Size = Unit.FromPoint(6);
        }

   

        /// <summary>
        /// Writes the test info paragraph, then a bold verdict: failed when the calibration date is
        /// unset or the result is not OK, passed otherwise. Unlike AddChartInfo, it casts info to
        /// ITTMeasurement for every style.
        /// </summary>
        protected override void AddTestInfo(IMeasurement info, CertificateStyle ACertStyle)
        {
            ITTMeasurement mi = (ITTMeasurement)info;

            _document.LastSection.AddParagraph();
            Paragraph para = _document.LastSection.AddParagraph();
            para.Format.Alignment = ParagraphAlignment.Left;
            // For ServiceCenter the info text is kept out of the paragraph. A text still equal to
            // the default is also blanked in _data itself, so later reads of TestInfo get an empty
            // string. Other styles print TestInfo as it is.
            if (ACertStyle == CertificateStyle.ServiceCenter)
            {
                if (_data.TestInfo == ReportTexts.TestInfoDefault)
                {
                    _data.TestInfo = "";
                }
            }
            else 
            {
                para.AddText(_data.TestInfo);
            }

   

            // This sentinel date and DateTime.MinValue both count as an unset calibration date.
            // Only the date parts are compared, so any time of day on either date also counts as
            // unset.
            DateTime minDate = DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

            _document.LastSection.AddParagraph();
            para = _document.LastSection.AddParagraph();
            para.Format.Alignment = ParagraphAlignment.Left;
            if (_data.CalibrationDate.Date == minDate.Date || _data.CalibrationDate.Date == DateTime.MinValue)
            {
                para.AddFormattedText(ReportTexts.TestSequencesFailed, TextFormat.Bold);
                return;
            }

            // Both Unknown and NOK produce the failed verdict.
            if (mi.VerificationResult != VerificationResultCode.OK)
            {
                para.AddFormattedText(ReportTexts.TestSequencesFailed, TextFormat.Bold);
                return;
            }
            para.AddFormattedText(ReportTexts.TestSequencesPassed, TextFormat.Bold);            
        }

        #endregion
    }
}
