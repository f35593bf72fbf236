/*
 * Builds a transducer test certificate as a PDF file, laying the content out with MigraDoc and
 * drawing it onto PDFsharp pages. SetData must run first: it stores the data object, normalises
 * the output folder and copies the embedded logo to the temp folder, all of which the build reads.
 * CreateCertificate then sets the document number and runs CreateReport. CreateReport sizes the
 * page from the default printer, creates the document, adds headers, footers and body blocks in
 * order, renders every formatted page and saves the file. Protected fields carry state between
 * steps, and virtual members let a subclass replace single blocks.
 */
using System;
using MigraDoc.DocumentObjectModel;
using MigraDoc.Rendering;
using MigraDoc.DocumentObjectModel.Shapes;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Snippets.Font;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Drawing.Printing;
using MigraDoc.DocumentObjectModel.Tables;
using Image = MigraDoc.DocumentObjectModel.Shapes.Image;

namespace JaldaTo.Reports
{
    /// <summary>
    /// One instance keeps the report being built in its protected fields; each CreateCertificate
    /// call rebuilds _document, _page, _gfx and _reportTime from scratch.
    /// </summary>
    public class TransducerCertificate : ITransducerCertificate
    {
        public TransducerCertificate()
        {
        }

        /// <summary>
        /// A non-empty report path gets a trailing backslash when it lacks one, so ReportFullPath
        /// can join path and name by plain concatenation. A null report path throws here, before
        /// anything is written.
        /// </summary>
        public void SetData(ITransducerCertificationData AData, string AReportPath, string AReportName)
        {
            _data = AData;
            _reportPath = AReportPath;
            if (_reportPath != string.Empty && !_reportPath.EndsWith(@"\"))
            {
                _reportPath += @"\";
            }
            _reportName = AReportName;

            // The logo is copied to disk here because AddTableHeaderFooter adds it to the header
            // by file path, read from _ACLogoImagePath.
            LoadImageToPath();
        }                

        /// <summary>
        /// Plain concatenation: after SetData turns a path of out into out\, the name a.pdf gives
        /// out\a.pdf; an empty path leaves the name alone, which the save resolves against the
        /// current directory.
        /// </summary>
        public string ReportFullPath
        {
            get
            {
                return _reportPath + _reportName;
            }
        }

        /// <summary>
        /// The document number must be set before CreateReport, because the footers built there
        /// print _DocumentNo. This entry point always uses the ServiceCenter style.
        /// </summary>
        public virtual void CreateCertificate()
        {
            _DocumentNo = ReportTexts.DocumentTransducerNo;

            CreateReport(TransCertificateStyle.ServiceCenter);
        }

        /// <summary>
        /// Runs the build steps in a fixed order: page size first, since AddReportPage and
        /// CreateDocument both read _pageHeight and _pageWidth; then headers, body blocks and
        /// layout; saving last, so a failure before the save writes no file.
        /// </summary>
        private void CreateReport(TransCertificateStyle ACertStyle)
        {
            // Holds the name of the last labelled step so the rethrown exception says where the
            // build stopped; AddLimitsInfo and AddSigningInfo do not change it, so their failures
            // report the CCW table stage.
            string stage = "";
            try
            {
                PageSettings printerPageInfo = this.GetPrinterPageInfo();
                // PaperSize is in hundredths of an inch. Letter at 850 by 1100 falls in this
                // range, and so does A4 at 827 by 1169; in both cases the printer's own size is
                // used, while a null result or other paper keeps the A4 defaults.
                if (printerPageInfo != null && printerPageInfo.PaperSize.Width > 820 && printerPageInfo.PaperSize.Width < 855 &&
                    printerPageInfo.PaperSize.Height > 1050 && printerPageInfo.PaperSize.Height < 1200)
                {

                    // Dividing by 100.0 keeps the fraction: a width of 850 becomes 8.5 inches,
                    // where integer division would give 8.
                    _pageHeight = XUnit.FromInch(printerPageInfo.PaperSize.Height / 100.0);
                    _pageWidth = XUnit.FromInch(printerPageInfo.PaperSize.Width / 100.0);
                }
                PdfDocument pdfDocument = new PdfDocument();
                // The first PDF page is added here; the pages that the content flows onto are
                // added once the document is laid out.
                this._page = this.AddReportPage(pdfDocument);
                // CreateDocument reads the page size just chosen, so MigraDoc lays out on the same
                // size as the PDF pages.
                this._document = this.CreateDocument();

                stage = "AddTableHeaderFooter(transducer)";
                // With this set, page 1 uses the FirstPage header and footer and later pages use
                // Primary; the two calls below fill one set each.
                this._document.LastSection.PageSetup.DifferentFirstPageHeaderFooter = true;
                // Taken before the headers are built because both footer sets derive the
                // certificate number from it.
                this._reportTime = DateTime.Now;
                AddTableHeaderFooter(true, ACertStyle);
                AddTableHeaderFooter(false, ACertStyle);

                stage = "AddTitle(transducer)";
                this.AddTitle();

                stage = "AddProductInfo(transducer)";
                this.AddProductInfo();

                stage = "AddTestInfotransducer()";
                this.AddTestInfo(ACertStyle);

                stage = "AddWatermark(transducer)";
                this.AddWatermark();

                stage = "AddMeasurementTable CW transducer";
                this.AddMeasurementTable(MeasureDirection.CW);

                stage = "AddMeasurementTable CCW transducer";
                this.AddMeasurementTable(MeasureDirection.CCW);
                
                AddLimitsInfo();

                AddSigningInfo();

                stage = "AddDataOfTest(transducer)";

                // GlobalFontSettings is process-wide, so a resolver is installed only when none is
                // set, keeping any resolver chosen elsewhere in the process.
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new FailsafeFontResolver();
                }
                DocumentRenderer documentRenderer = new DocumentRenderer(this._document);

                stage = "PrepareDocument(transducer)";
                // Layout happens here; only afterwards does FormattedDocument.PageCount tell how
                // many PDF pages are needed, so the loop adds pages until the counts match. A
                // three-page layout adds two pages to the one made earlier.
                documentRenderer.PrepareDocument();
                while (pdfDocument.PageCount < documentRenderer.FormattedDocument.PageCount)
                {
                    this._page = this.AddReportPage(pdfDocument);
                }
                // RenderPage numbers pages from 1 while PdfDocument.Pages is indexed from 0, hence
                // pageNumber + 1. _gfx ends up holding the graphics of the last page.
                for (int pageNumber = 0; pageNumber < pdfDocument.PageCount; pageNumber++)
                {
                    this._gfx = XGraphics.FromPdfPage(pdfDocument.Pages[pageNumber]);
                    documentRenderer.RenderPage(this._gfx, pageNumber + 1);
                }
                pdfDocument.Save(ReportFullPath);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with the stage name as the message and the original
                // exception as InnerException, where the cause is found.
                throw new Exception(stage, ex);
            }
        }

        /// <summary>
        /// With no name, it walks the installed printers and returns the default page settings of
        /// the one marked default, or null if none is. With a name, it returns the settings for
        /// that printer name directly.
        /// </summary>
        public PageSettings GetPrinterPageInfo(string printerName = "")
        {
            PrinterSettings printerSettings;
            if (string.IsNullOrEmpty(printerName))
            {
                foreach (string printerName2 in PrinterSettings.InstalledPrinters)
                {
                    printerSettings = new PrinterSettings();
                    printerSettings.PrinterName = printerName2;
                    if (printerSettings.IsDefaultPrinter)
                    {
                        return printerSettings.DefaultPageSettings;
                    }
                }                
                return null;
            }
            printerSettings = new PrinterSettings();
            printerSettings.PrinterName = printerName;
            return printerSettings.DefaultPageSettings;
        }

        /// <summary>
        /// Builds one table per direction. Four 2.5 cm columns give a 10 cm table; the first header
        /// row leaves column 0 blank and merges columns 1 to 3 (MergeRight = 2 adds two neighbours)
        /// under the direction title. The second row names the columns, three with the torque unit
        /// and the last in percent.
        /// </summary>
        protected virtual void AddMeasurementTable(MeasureDirection direction)
        {
            this._document.LastSection.AddParagraph();
            Table table = this._document.LastSection.AddTable();
            table.Format.Alignment = ParagraphAlignment.Center;
            table.Borders.Width = 0.1;

            //Define the columns
            table.AddColumn(Unit.FromCentimeter(2.5)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromCentimeter(2.5)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromCentimeter(2.5)).Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromCentimeter(2.5)).Format.Alignment = ParagraphAlignment.Center;

            //Add header
            Row row = table.AddRow();
            row.Shading.Color = ReportColors.ExtendedTablesHeader;
            Cell cell = row.Cells[0];
            cell.AddParagraph("");
            cell = row.Cells[1];
            cell.MergeRight = 2;
            if (direction == MeasureDirection.CW)
            {
                cell.AddParagraph(TransducerReportTexts.Clockwise);
            }
            else if (direction == MeasureDirection.CCW)
            {
                cell.AddParagraph(TransducerReportTexts.CounterClockwise);
            }

            // Add header row2
            row = table.AddRow();
            row.Shading.Color = ReportColors.ExtendedTablesHeader;
            cell = row.Cells[0];
            cell.AddParagraph(TransducerReportTexts.AppliedTorque + "\n[" + _data.TorqueUnit + "]");
            cell = row.Cells[1];
            cell.AddParagraph(TransducerReportTexts.Readings + "\n[" + _data.TorqueUnit + "]");
            cell = row.Cells[2];
            cell.AddParagraph(ReportTexts.Deviation + "\n[" + _data.TorqueUnit + "]");
            cell = row.Cells[3];
            cell.AddParagraph(ReportTexts.Deviation + "\n[%]");

            // Add data rows
            foreach (ITransducerVerification verification in _data.TransducerVerificationList.FindAll(delegate (ITransducerVerification x) { return x.DirectionCW == direction; }))
            {
                // Rows come from TransducerVerificationList entries whose DirectionCW equals the
                // requested direction, in list order; with no match the table keeps only its two
                // header rows.
                row = table.AddRow();
                cell = row.Cells[0];
                // Precision follows the applied torque: above 99 both torque and reading get one
                // decimal, so 150 prints as 150.0; at 99 or below both get two, so 12.5 prints as
                // 12.50. The N format adds group separators and follows the current culture.
                if (verification.AppliedTorque > 99)
                {
                    cell.AddParagraph(string.Format("{0:N1}", verification.AppliedTorque));
                    cell = row.Cells[1];
                    cell.AddParagraph(string.Format("{0:N1}", verification.TorqueReading));
                }
                else
                {
                    cell.AddParagraph(string.Format("{0:N2}", verification.AppliedTorque));
                    cell = row.Cells[1];
                    cell.AddParagraph(string.Format("{0:N2}", verification.TorqueReading));
                }
                // Both deviation columns always take two decimals, whatever the torque size.
                cell = row.Cells[2];
                cell.AddParagraph(string.Format("{0:N2}", verification.DeviationInTorque));
                cell = row.Cells[3];
                cell.AddParagraph(string.Format("{0:N2}", verification.DiffInPercent));
            }
        }


        /// <summary>
        /// Every PDF page, the first and those added after layout, takes the size held in
        /// _pageHeight and _pageWidth.
        /// </summary>
        protected virtual PdfPage AddReportPage(PdfDocument APdfDocument)
        {
            PdfPage page = APdfDocument.AddPage();
            page.Height = this._pageHeight;
            page.Width = this._pageWidth;
            return page;
        }

        /// <summary>
        /// In the ServiceCenter style the test text is never printed, and when it equals the
        /// default text it is cleared on the data object itself, so the caller sees the change;
        /// other styles print it as is.
        /// </summary>
        protected virtual void AddTestInfo(TransCertificateStyle ACertStyle)
        {
            this._document.LastSection.AddParagraph();
            Paragraph paragraph = this._document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;
            if (ACertStyle == TransCertificateStyle.ServiceCenter)
            {
                if (_data.TestInfo == ReportTexts.TestInfoDefault)
                {
                    _data.TestInfo = "";
                }
            }
            else
            {
                paragraph.AddText(_data.TestInfo);
            }

            // A calibration date of 1899-12-30 or DateTime.MinValue prints the failed status and
            // any other date prints passed. Only date parts are compared, so a time of day on
            // either date does not matter.
            DateTime originalDate = DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            //add sequences test status
            this._document.LastSection.AddParagraph();
            paragraph = this._document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;
            if (_data.CalibrationDate.Date == originalDate.Date || _data.CalibrationDate.Date == DateTime.MinValue)
            {
                paragraph.AddFormattedText(ReportTexts.TestSequencesFailed, TextFormat.Bold);
            }
            else
            {
                paragraph.AddFormattedText(ReportTexts.TestSequencesPassed, TextFormat.Bold);
            }
        }

        /// <summary>
        /// Builds a block framed by two rules around a borderless grid. Columns of 2, 4, 5 and 4 cm
        /// (15 cm) hold a label and the transducer, voltmeter and reference device; rows give type,
        /// serial and version, read straight from the three device objects on _data.
        /// </summary>
        protected virtual void AddProductInfo()
        {
            Paragraph paragraph;
            paragraph = this._document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;


            // An empty paragraph with a bottom border serves as the line above the grid.
            paragraph.Format.Borders.Bottom = new Border()
            {
                Width = "1pt",
                Color = Colors.DarkGray,
            };

            this._document.LastSection.AddParagraph();

            Table table = this._document.LastSection.AddTable();
            table.Borders.Width = 0;

            table.AddColumn(Unit.FromCentimeter(2.0)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromCentimeter(4.0)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromCentimeter(5.0)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromCentimeter(4.0)).Format.Alignment = ParagraphAlignment.Left;

            //Add header row
            Row r = table.AddRow();
            r.Cells[0].AddParagraph().AddFormattedText("", TextFormat.Bold);
            r.Cells[1].AddParagraph().AddFormattedText(ReportTexts.Transducer, TextFormat.Bold);
            r.Cells[2].AddParagraph().AddFormattedText(TransducerReportTexts.Voltmeter, TextFormat.Bold);
            r.Cells[3].AddParagraph().AddFormattedText(ReportTexts.MeasureDevice, TextFormat.Bold);

            //Add Type row
            r = table.AddRow();
            r.Cells[0].AddParagraph(ReportTexts.Type);
            r.Cells[1].AddParagraph(this._data.Transducer.Model);
            r.Cells[2].AddParagraph(this._data.DigitalVoltmeter.Model);
            r.Cells[3].AddParagraph(this._data.ReferenceDevice.Model);

            // Add Serial#
            r = table.AddRow();
            r.Cells[0].AddParagraph(ReportTexts.Serial);
            r.Cells[1].AddParagraph(this._data.Transducer.Serial);
            r.Cells[2].AddParagraph(this._data.DigitalVoltmeter.Serial);
            r.Cells[3].AddParagraph(this._data.ReferenceDevice.Serial);

            // Add Version
            r = table.AddRow();
            r.Cells[0].AddParagraph(ReportTexts.Version);
            r.Cells[1].AddParagraph(this._data.Transducer.Version);
            r.Cells[2].AddParagraph(this._data.DigitalVoltmeter.Version);
            r.Cells[3].AddParagraph(this._data.ReferenceDevice.Version);

            paragraph = this._document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Center;
            paragraph.Format.Borders.Bottom = new Border()
            {
                Width = "1pt",
                Color = Colors.DarkGray,
            };
        }

        /// <summary>
        /// Margins and header and footer distances are 1 cm. The page size is copied from the PDF
        /// size in millimetres so the layout and the drawn pages agree.
        /// </summary>
        protected virtual Document CreateDocument()
        {
            Document document = new Document();
            document.Info.Title = "ObriTia, Certificate";
            document.Info.Subject = "JaldaTo transducer test certificate";
            document.Info.Author = "";

            PageSetup page = document.DefaultPageSetup.Clone();
            page.LeftMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1);
            page.RightMargin = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1);
            page.FooterDistance = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1);
            page.HeaderDistance = MigraDoc.DocumentObjectModel.Unit.FromCentimeter(1);
            page.PageHeight = MigraDoc.DocumentObjectModel.Unit.FromMillimeter(this._pageHeight.Millimeter);
            page.PageWidth = MigraDoc.DocumentObjectModel.Unit.FromMillimeter(this._pageWidth.Millimeter);
            DefineStyles(document);
            // A section must exist before the next line, since LastSection is read there; an
            // override of DefineContentSection has to add one.
            DefineContentSection(document);
            // The cloned setup replaces the section's own, so the margins and size above govern
            // the body and the header and footer sizing in AddTableHeaderFooter.
            document.LastSection.PageSetup = page;
            return document;
        }


        /// <summary>
        /// Empty hook called after the headers are built; a subclass can add a title block here.
        /// </summary>
        protected virtual void AddTitle()
        {
        }

        #region LoadImageToPath

        /// <summary>
        /// If the embedded logo is absent, the method returns and _ACLogoImagePath keeps its value.
        /// Otherwise the image is decoded and saved under a fixed name in the temp folder, and the
        /// path is stored only after the save succeeds. The finally block closes the stream even
        /// when decoding or saving throws, and that exception then leaves SetData.
        /// </summary>
        protected virtual void LoadImageToPath()
        {
            Stream imageStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldaTo.Reports.AC-logo-blue.jpg");
            if (imageStream == null)
                return;
            try
            {
                using (System.Drawing.Image im = System.Drawing.Image.FromStream(imageStream))
                {
                    im.Save(Path.Combine(Path.GetTempPath(), "JaldaTo.Reports.AC-logo-blue.jpg"));
                    _ACLogoImagePath = Path.Combine(Path.GetTempPath(), "JaldaTo.Reports.AC-logo-blue.jpg");
                }
            }
            finally
            {
                imageStream.Close();
            }
        }

        #endregion LoadImageToPath

        /// <summary>
        /// Four empty paragraphs move the date line down the page. Only 1899-12-30 prints the
        /// placeholder ---; any other value, DateTime.MinValue included, prints its short date in
        /// the current culture.
        /// </summary>
        protected virtual void AddDataOfTest()
        {
            //add empty parapgraphs to access second half of page
            this._document.LastSection.AddParagraph();
            this._document.LastSection.AddParagraph();
            this._document.LastSection.AddParagraph();
            this._document.LastSection.AddParagraph();
            Paragraph paragraph = this._document.LastSection.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;
            DateTime originalDate = DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            if (_data.CalibrationDate.Date == originalDate.Date)
            {
                paragraph.AddText(string.Format("{0} {1}", ReportTexts.DateOfCertificate, "---"));
            }
            else
            {
                paragraph.AddText(string.Format("{0} {1}", ReportTexts.DateOfCertificate, _data.CalibrationDate.ToShortDateString()));
            }
        }

        /// <summary>
        /// Fills one header and footer set, chosen by AFirstPage; CreateReport calls it once for
        /// each. The header is a three-column table with logo, caption and date in the first row
        /// and a service line in the second.
        /// </summary>
        protected virtual void AddTableHeaderFooter(bool AFirstPage, TransCertificateStyle ACertStyle)
        {
            //header table
            Table table = null;
            if (AFirstPage)
            {
                table = this._document.LastSection.Headers.FirstPage.AddTable();
            }
            else
            {
                table = this._document.LastSection.Headers.Primary.AddTable();
            }

            // With the 1 cm margins on A4, tableWidth is 210 - 2 × 10 = 190 mm. tableDiff reduces
            // to margin minus margin, so it is 0 for any page width and the table starts at the
            // left margin.
            double tableWidth = _document.LastSection.PageSetup.PageWidth.Millimeter -
                                                _document.LastSection.PageSetup.LeftMargin.Millimeter*2;
            double tableDiff = (_document.LastSection.PageSetup.PageWidth.Millimeter/2) - tableWidth/2- _document.LastSection.PageSetup.LeftMargin.Millimeter;
            table.Format.Alignment = ParagraphAlignment.Center;
            table.Borders.Width = 0;
            // Columns split the width 1:3:1, so 190 mm gives 38, 114 and 38 mm.
            table.AddColumn(Unit.FromMillimeter(tableWidth / (4.0 + 1.0))).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromMillimeter(tableWidth / (4.0 + 1.0) * 3.0)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromMillimeter(tableWidth / (4.0 + 1.0) * 1.0)).Format.Alignment = ParagraphAlignment.Right;
            table.Rows.LeftIndent = tableDiff;



            Row row = table.AddRow();
            row.Height = Unit.FromMillimeter(10);
            row.VerticalAlignment = VerticalAlignment.Top;
            Cell cell = row.Cells[0];
            Paragraph paragraph = cell.AddParagraph();
            // The logo cell spans both header rows. Its height is 1.6 times the 10 mm row in
            // points, about 28.35 × 1.6 ≈ 45.4 pt or 16 mm, so the image reaches into the second
            // row.
            cell.MergeDown = 1;
            Image image = paragraph.AddImage(_ACLogoImagePath);
            image.LockAspectRatio = true;
            image.Height = row.Height.Point * 1.60;

            paragraph = row.Cells[1].AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Center;
            // Each style has its own caption text, set in the Heading1 style.
            if (ACertStyle == TransCertificateStyle.Production)
            {
                paragraph.AddFormattedText(TransducerReportTexts.TransCaptionProd, "Heading1");
            }
            else if (ACertStyle == TransCertificateStyle.ServiceCenter)
            {
                paragraph.AddFormattedText(TransducerReportTexts.TransCaption, "Heading1");
            }

            cell = row.Cells[2];
            cell.MergeDown = 1;
            paragraph = cell.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Right;
            // The header date comes from DateTime.Now at this moment, not from _reportTime, and
            // prints in the current culture's short date format.
            paragraph.AddFormattedText(string.Format("{0}", DateTime.Now.ToShortDateString()));

            row = table.AddRow();
            row.Height = Unit.FromMillimeter(6);

            paragraph = row.Cells[1].AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Center;
            row.VerticalAlignment = VerticalAlignment.Top;
            // Here the test is one-sided: ServiceCenter gets FooterTexAC and every other style
            // gets FooterTextService.
            if (ACertStyle == TransCertificateStyle.ServiceCenter)
            {
                paragraph.AddFormattedText(ReportTexts.FooterTexAC, "Normal");
            }
            else
            {
                paragraph.AddFormattedText(ReportTexts.FooterTextService, "Normal");
            }

            //footer
            if (AFirstPage)
            {
                // The footer opens with an empty 9 pt paragraph whose top border draws a line
                // above the footer table.
                paragraph = _document.LastSection.Footers.FirstPage.AddParagraph();
            }
            else
            {
                paragraph = _document.LastSection.Footers.Primary.AddParagraph();
            }
            paragraph.AddText("");
            paragraph.Format.Font.Size = 9;
            paragraph.Format.Alignment = ParagraphAlignment.Center;
            paragraph.Format.Borders.Top = new Border()
            {
                Width = "1pt",
                Color = Colors.DarkGray,
            };

            table = null;
            if (AFirstPage)
            {
                table = _document.LastSection.Footers.FirstPage.AddTable();
            }
            else
            {
                table = _document.LastSection.Footers.Primary.AddTable();
            }
            table.Format.Alignment = ParagraphAlignment.Center;
            table.Borders.Width = 0;
            // Three equal footer columns: 190 mm gives about 63.3 mm each.
            table.AddColumn(Unit.FromMillimeter(tableWidth / 3.0)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromMillimeter(tableWidth / 3.0)).Format.Alignment = ParagraphAlignment.Left;
            table.AddColumn(Unit.FromMillimeter(tableWidth / 3.0)).Format.Alignment = ParagraphAlignment.Right;
            table.Rows.LeftIndent = tableDiff;

            row = table.AddRow();
            // Two rows: the left column carries the document number above the certificate number,
            // the middle column is merged over both for the address, and the right column holds
            // the page counter above the URL.
            Row row2 = table.AddRow();
            row.Height = Unit.FromMillimeter(5);
            row.VerticalAlignment = VerticalAlignment.Top;
            paragraph = row.Cells[0].AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;
            paragraph.AddFormattedText(string.Format("{0} {1}", ReportTexts.DocumentName, this._DocumentNo), "Normal");

            row2.Height = Unit.FromMillimeter(5);
            row2.VerticalAlignment = VerticalAlignment.Top;
            paragraph = row2.Cells[0].AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Left;

            // Milliseconds since midnight range from 0 to 86,399,999, which fits in an int and in
            // the eight hex digits of the format.
            int mSecFromMidnight = _reportTime.Hour * 60 * 60 * 1000 + _reportTime.Minute * 60 * 1000 + _reportTime.Second * 1000 + _reportTime.Millisecond;
            // For example, 2024 at noon on day 45 gives 07E8-045-02932E00. Both header sets read
            // the report's time, so every page shows the same certificate number.
            string CertNo = string.Format("{0:X4}-{1:d3}-{2:X8}", _reportTime.Year, _reportTime.DayOfYear, mSecFromMidnight);
            paragraph.AddFormattedText(string.Format("{0} {1}", ReportTexts.CertificateNo, CertNo), "Normal");
                        
            cell = row.Cells[1];
            row.VerticalAlignment = VerticalAlignment.Top;
            cell.MergeDown = 1;
            paragraph = cell.AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Center;
            paragraph.AddFormattedText(_data.ServiceCenterAddressName + "\n");
            paragraph.AddFormattedText(_data.ServiceCenterAddressStreet + "\n");
            paragraph.AddFormattedText(_data.ServiceCenterAddressZipCode + " " + _data.ServiceCenterAddressCity + "\n");
            paragraph.AddFormattedText(_data.ServiceCenterAddressCountry + "\n");
            paragraph.AddFormattedText(_data.ServiceCenterAddressPhone + "\n");

            paragraph = row.Cells[2].AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Right;
            // Only the Primary footer gets the counter, so page 1 shows none; page 2 of 3 shows
            // 2(3).
            if (AFirstPage == false)
            {
                paragraph.AddPageField();
                paragraph.AddText("(");
                paragraph.AddNumPagesField();
                paragraph.AddText(")");
            }
            paragraph = row2.Cells[2].AddParagraph();
            paragraph.Format.Alignment = ParagraphAlignment.Right;
            paragraph.AddFormattedText(_data.ServiceCenterAddressUrl, "Normal");
        }

        /// <summary>
        /// CertifiedAccuracy is used as a format string with AllowedDiff as argument {0}; a text
        /// without {0} drops the value, and one referring to {1} throws FormatException, which
        /// CreateReport wraps.
        /// </summary>
        protected virtual void AddLimitsInfo()
        {
            this._document.LastSection.AddParagraph();
            this._document.LastSection.AddParagraph().AddFormattedText(string.Format(TransducerReportTexts.CertifiedAccuracy, this._data.AllowedDiff));
        }

        /// <summary>
        /// Two empty paragraphs give space, then a two-column row of 6 and 10 cm holds the
        /// certificate date on the left and the signature on the right.
        /// </summary>
        protected virtual void AddSigningInfo()
        {
            for (int i = 0; i < 2; i++)
            {
                this._document.LastSection.AddParagraph();
            }
            Table table = this._document.LastSection.AddTable();
            table.AddColumn(Unit.FromCentimeter(6));
            table.AddColumn(Unit.FromCentimeter(10));
            Row row = table.AddRow();
            row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
            Paragraph paragraph = row.Cells[0].AddParagraph();
            DateTime originalDate = DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            // The same two dates as in AddTestInfo print --- instead of a date.
            if (_data.CalibrationDate.Date == originalDate.Date || this._data.CalibrationDate.Date == DateTime.MinValue)
            {
                paragraph.AddFormattedText(string.Format("{0} {1}", ReportTexts.DateOfCertificate, "---"), TextFormat.Bold);
            }
            else
            {
                paragraph.AddFormattedText(string.Format("{0} {1}", ReportTexts.DateOfCertificate, this._data.CalibrationDate.ToShortDateString()), TextFormat.Bold);
            }

            paragraph = row.Cells[1].AddParagraph();
            paragraph.AddFormattedText(ReportTexts.SignOfCertificate, TextFormat.Bold);

            // signature.png is resolved against the process's current directory; when present it
            // is drawn 16 points high after the label, otherwise the SignOfCertificateLine text
            // follows the label.
            if (File.Exists("signature.png"))
            {
                paragraph.AddText("  ");
                Image image = paragraph.AddImage("signature.png");
                image.LockAspectRatio = true;
                image.Height = new Unit(16);
            }
            else
            {
                paragraph.AddText(ReportTexts.SignOfCertificateLine);
            }
        }

        /// <summary>
        /// Adds the one section that all body content goes into; every later step writes to
        /// LastSection.
        /// </summary>
        protected virtual void DefineContentSection(Document document)
        {
            document.AddSection();
        }

        protected virtual void DefineStyles(Document document)
        {
            // Get the predefined style Normal.
            Style style = document.Styles["Normal"];
            // Because all styles are derived from Normal, the next line changes the 
            // font of the whole document. Or, more exactly, it changes the font of
            // all styles and paragraphs that do not redefine the font.
            style.Font.Name = "Times New Roman";
            style.Font.Size = Unit.FromPoint(9);

            // Heading1 to Heading3 are predefined styles with an outline level. An outline level
            // other than outlineLevelBodyText automatically creates the outline (or bookmarks) 
            // in PDF.
            Style style2 = document.Styles["Heading1"];
            // Heading1 is the style given to the certificate caption in each header.
            style2.Font.Name = "Tahoma";
            style2.Font.Size = 20;
            style2.Font.Bold = false;
            style2.Font.Color = Colors.Black;
            style2.ParagraphFormat.PageBreakBefore = true;
            style2.ParagraphFormat.SpaceAfter = 6;

            Style style3 = document.Styles["Heading2"];
            style3.Font.Size = 12;
            style3.Font.Bold = false;
            style3.ParagraphFormat.PageBreakBefore = false;
            style3.ParagraphFormat.SpaceBefore = 6;
            style3.ParagraphFormat.SpaceAfter = 6;

            Style style4 = document.Styles["Heading3"];
            style4.Font.Size = 14;
            style4.Font.Bold = true;
            style4.Font.Italic = true;
            style4.ParagraphFormat.SpaceBefore = 6;
            style4.ParagraphFormat.SpaceAfter = 3;
        }

        /// <summary>
        /// Empty hook called after the test info block and before the measurement tables.
        /// </summary>
        protected virtual void AddWatermark()
        {
        }

        /// <summary>
        /// Replaced by CreateCertificate before the footers print it.
        /// </summary>
        protected string _DocumentNo = "123456789";

        /// <summary>
        /// Set by LoadImageToPath; stays empty when the logo resource is absent.
        /// </summary>
        protected string _ACLogoImagePath = "";

        /// <summary>
        /// Set by SetData and read by most build steps; until then a build fails at its first
        /// stage, and CreateReport wraps the error with that stage name.
        /// </summary>
        protected ITransducerCertificationData _data;

        protected string _reportPath;

        protected string _reportName;

        /// <summary>
        /// The page size starts at A4; the printer check replaces it with Letter when the default
        /// printer has Letter paper.
        /// </summary>
        protected XUnit _pageHeight = XUnit.FromMillimeter(297);

        protected XUnit _pageWidth = XUnit.FromMillimeter(210);

        protected Document _document;

        protected PdfPage _page;

        protected XGraphics _gfx;

        protected DateTime _reportTime;

        /// <summary>
        /// Selects the caption and service line in the header and whether AddTestInfo prints the
        /// test text; CreateCertificate always passes ServiceCenter.
        /// </summary>
        protected enum TransCertificateStyle
        {
            Production,
            ServiceCenter,
        }

    }
}
