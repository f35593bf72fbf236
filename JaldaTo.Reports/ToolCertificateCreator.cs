/*
 * Builds a torque test certificate as a PDF with MigraDoc and PDFsharp, and can print the saved
 * file or open it. Each public Create method sets the document number and calls CreateReport.
 * CreateReport checks the input data, picks the page size, and builds a MigraDoc document section
 * by section from the CertificationData in _data. It then lays the document out, renders each page
 * onto PDFsharp pages and saves to ReportPath plus ReportName. The Add methods append to the last
 * section of the shared _document in the order CreateReport calls them, so that call order is the
 * content order in the PDF. Document page breaks and PDF pages are kept in step by hand: each
 * AddPageBreak is paired with AddReportPage, and overflow pages are added after layout.
 */
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Shapes.Charts;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;
using Border = MigraDoc.DocumentObjectModel.Border;
using Color = MigraDoc.DocumentObjectModel.Color;
using Colors = MigraDoc.DocumentObjectModel.Colors;
using Image = MigraDoc.DocumentObjectModel.Shapes.Image;
using Microsoft.Win32;
using ParagraphAlignment = MigraDoc.DocumentObjectModel.ParagraphAlignment;

#endregion

namespace JaldaTo.Reports {
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("2067EAAC-44AE-4BEB-B910-2829BD45891F")]
  [ComVisible(true)]
  public class ToolCertificateCreator : IToolCertificateCreator {
    /// <summary>
    /// Selects which sections CreateReport builds. Verification needs and shows only Measurement1,
    /// adding its raw measurement table and a different header caption. Analysis and Extended
    /// append further pages after the common ones. ServiceCenter leaves out the test info text. The
    /// other styles also require Measurement2 with at least two measurements.
    /// </summary>
    protected enum CertificateStyle {
      OnePageed,
      Extended,
      Analysis,
      Verification,
      ServiceCenter,
    }

    /// <summary>
    /// The document being built by the current CreateReport call. Every Add method writes into its
    /// LastSection, so it must be created before any of them runs.
    /// </summary>
    protected Document _document;
    protected CertificationData _data;
    string _reportName;
    /// <summary>
    /// Document number printed in the footer. Each Create method sets it before CreateReport,
    /// because AddTableHeaderFooter reads it while the header and footer are built.
    /// </summary>
    protected string _DocumentNo = ReportTexts.DocumentV2No;
    /// <summary>
    /// Fixed en-US culture used to format the single torque values in the measurement tables, so
    /// they always use a dot as the decimal separator whatever the machine's culture.
    /// </summary>
    private readonly CultureInfo _culture;
    /// <summary>
    /// The PDFsharp page added most recently. It is reassigned each time a page is added to keep
    /// the PDF page count in step with the document's page breaks.
    /// </summary>
    private PdfPage _page;
    /// <summary>
    /// Page size used both for the PDF pages and for the MigraDoc page setup. It starts at A4 and
    /// is replaced in CreateReport when the default printer's paper falls within a set size range.
    /// </summary>
    protected XUnit _pageHeight = XUnit.FromMillimeter(297); // A4 Height
    protected XUnit _pageWidth = XUnit.FromMillimeter(210);  // A4 Width
    /// <summary>
    /// Graphics of the PDF page currently being rendered. CreateReport creates a new one for each
    /// page in its render loop.
    /// </summary>
    private XGraphics _gfx;
    /// <summary>
    /// Caption chosen from the first measurement's DeviationCalc: Target for target reference, Tool
    /// for tool reference. It keeps the Tool default for any other value.
    /// </summary>
    string _ToolOrTargetName = ReportTexts.Tool;
    /// <summary>
    /// Temp-file path of the logo image, filled by LoadImageToPath. It stays empty when the
    /// embedded resource is not found.
    /// </summary>
    private string _ACLogoImagePath = "";
    private string _reportPath = string.Empty;
    /// <summary>
    /// Time stamp taken once per report, so every page's header and footer derive the same
    /// certificate number from it.
    /// </summary>
    private DateTime _reportTime;

    /// <summary>
    /// Writes the embedded logo to the temp folder so that later header images can be loaded from a
    /// file path. Empty path parts mean IsAllValuesEntered rejects a report until ReportPath and
    /// ReportName are set.
    /// </summary>
    public ToolCertificateCreator() {
      _culture = new CultureInfo("en-US");
      LoadImageToPath();
      ReportName = string.Empty;
      ReportPath = string.Empty;
    }

    /// <summary>
    /// Expects AData to be a CertificationData instance, since it is cast directly, and reads
    /// Measurement1.Setup without a null check. Chaining to this() runs the logo export and culture
    /// setup first. The path and name given here then replace the empty defaults.
    /// </summary>
    public ToolCertificateCreator(ICertificationData AData, string AReportPath, string AReportName) : this() {

      _data = (CertificationData)AData;
      ReportName = AReportName;
      ReportPath = AReportPath;

      switch (_data.Measurement1.Setup.DeviationCalc) {
        case DeviationCalulation.TargetReference:
          _ToolOrTargetName = ReportTexts.Target;
          break;

        case DeviationCalulation.ToolReference:
          _ToolOrTargetName = ReportTexts.Tool;
          break;
      }

    }

    /// <summary>
    /// Each Create method sets the matching document number first and then builds and saves the
    /// whole report. Any failure comes back as an Exception whose message names the step that
    /// failed.
    /// </summary>
    public void CreateCertificateExtended() {
      _DocumentNo = ReportTexts.DocumentV2ExtNo;
      CreateReport(CertificateStyle.Extended);
    }

    public void CreateCertificateAnalysis() {
      _DocumentNo = ReportTexts.DocumentV2AnalysisNo;
      CreateReport(CertificateStyle.Analysis);
    }

    /// <summary>
    /// Produces the basic certificate: header, product table, test info, and charts for both
    /// measurements, with no extra pages added on purpose.
    /// </summary>
    public void CreateCertificate() {
      _DocumentNo = ReportTexts.DocumentV2No;
      CreateReport(CertificateStyle.OnePageed);
    }

    public void CreateCertificateService() {
      _DocumentNo = ReportTexts.DocumentV2ServiceNo;
      CreateReport(CertificateStyle.ServiceCenter);
    }

    /// <summary>
    /// With no printer name, walks the installed printers and returns the page settings of the one
    /// flagged as default. If none is flagged it returns null, and CreateReport then keeps the A4
    /// size. With a name, returns that printer's default page settings directly.
    /// </summary>
    public PageSettings GetPrinterPageInfo(string printerName = "") {

      if (string.IsNullOrEmpty(printerName)) {
        // A fresh PrinterSettings is made for each name, because IsDefaultPrinter is answered for
        // the name currently set on the settings object.
        foreach (var printer in PrinterSettings.InstalledPrinters) {
          var settings = new PrinterSettings();
          settings.PrinterName = printer.ToString();
          if (settings.IsDefaultPrinter) {
            return settings.DefaultPageSettings;
          }
        }

        return null;
      }

      var settings2 = new PrinterSettings();
      settings2.PrinterName = printerName;
      return settings2.DefaultPageSettings;
    }

    /// <summary>
    /// Sends the saved report at ReportPath plus ReportName to the printer through the shell, so
    /// the report must already have been created and saved.
    /// </summary>
    public void PrintCertificate() {

      var docPath = this.ReportPath + this.ReportName;
      var settings = new PrinterSettings();
      var pp = new PageSettings();
      // The file is opened with the shell's printto verb, with the printer name of a new
      // PrinterSettings, which is the default printer, quoted as the argument.
      using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe"))
      using (var p = new Process {
        StartInfo = {
            WindowStyle = ProcessWindowStyle.Minimized,
            FileName = @docPath,
            Verb = "printto",
            Arguments = "\"" + settings.PrinterName + "\"",
          }
      }) {
        // Waits at most 10 s for the printing application, and stops it only if it is still
        // running then. When the shell hands the job to a running viewer, no process is started.
        if (p.Start() && !p.WaitForExit(10000)) {
          p.Kill();
        }
      }
    }

    /// <summary>
    /// Opens the saved file by handing its full path to Process.Start. The report must already
    /// exist at ReportFullPath.
    /// </summary>
    public void ViewCertificate() {
      Process.Start(this.ReportFullPath);
    }

    /// <summary>
    /// Unlike the constructor, this setter checks Measurement1 and its Setup for null before it
    /// reads DeviationCalc. When either is missing, the Tool or Target caption keeps its previous
    /// value. The value must still be a CertificationData, because it is cast directly.
    /// </summary>
    public ICertificationData CertificationValues {
      set {
        _data = (CertificationData)value;
        if (_data.Measurement1 != null && _data.Measurement1.Setup != null) {
          switch (_data.Measurement1.Setup.DeviationCalc) {
            case DeviationCalulation.TargetReference:
              _ToolOrTargetName = ReportTexts.Target;
              break;
            case DeviationCalulation.ToolReference:
              _ToolOrTargetName = ReportTexts.Tool;
              break;
          }
        }
      }
      get { return _data; }
    }

    public string ReportName {
      get { return _reportName; }
      set { _reportName = value; }
    }

    /// <summary>
    /// Plain concatenation of path and name. It relies on the ReportPath setter to supply the
    /// trailing separator.
    /// </summary>
    public string ReportFullPath {
      get {
        return _reportPath + _reportName;
      }
    }

    /// <summary>
    /// A null value is ignored. Any other non-empty value gets a trailing directory separator,
    /// because ReportFullPath joins path and name with plain concatenation. For example, "C:\out"
    /// plus "a.pdf" gives "C:\out\a.pdf".
    /// </summary>
    public string ReportPath {
      get { return _reportPath; }
      set {
        if (value != null) {
          _reportPath = value;
          if (_reportPath != string.Empty && !_reportPath.EndsWith(Path.DirectorySeparatorChar.ToString())) {
            _reportPath += Path.DirectorySeparatorChar;
          }
        }
      }
    }

    /// <summary>
    /// Checks the data in a fixed order and stops at the first problem, writing its text into
    /// errorMsg. The result is true only when errorMsg is still empty afterwards, so callers must
    /// pass in an empty string. For example, a report with 5 measurements in Measurement1 but a
    /// null Measurement2 fails with the Measurement2 message for every style except Verification.
    /// </summary>
    protected virtual bool IsAllValuesEntered(ref string errorMsg, CertificateStyle certStyle) {
      var res = true;
      try {
        if (_data == null) {
          errorMsg = "CertificationData is not set";
        } else if (_data.CalibrationDate == DateTime.MinValue) {
          errorMsg = "CertificationData.CalibrationDate not set";
        } else if (_data.Measurement1 == null) {
          errorMsg = "CertificationData.Measurement1 not set";
        } else if (certStyle != CertificateStyle.Verification && _data.Measurement1.MeasurementCount < 2) {
          errorMsg = "Minimum of 2 must be set for Measurement1";
        } else if (certStyle != CertificateStyle.Verification && _data.Measurement2 == null) {
          errorMsg = "CertificationData.Measurement2 not set";
        } else if (certStyle != CertificateStyle.Verification && _data.Measurement2.MeasurementCount < 2) {
          errorMsg = "Minimum of 2 must be set for Measurement2";
        } else if (ReportPath == string.Empty) {
          errorMsg = "ReportPath not set";
        } else if (ReportName == string.Empty) {
          errorMsg = "ReportName not set";
        }
      } finally {
        // The result is derived from errorMsg rather than tracked per branch, so any check that
        // writes a message makes the method return false.
        res = errorMsg == string.Empty;
      }

      return res;
    }

    /// <summary>
    /// Every PDF page takes the current _pageWidth and _pageHeight. Those must therefore be final
    /// before the first page is added, which is why CreateReport reads the printer size first.
    /// </summary>
    private PdfPage AddReportPage(PdfDocument APdfDocument) {
      var result = APdfDocument.AddPage();
      result.Height = _pageHeight;
      result.Width = _pageWidth;
      return result;
    }

    /// <summary>
    /// Builds the whole MigraDoc document, then renders it onto PDFsharp pages that were created by
    /// hand. Each AddPageBreak in the document gets a matching AddReportPage, and pages that the
    /// content flows onto are added once the document is laid out. errorMsg is set to the name of
    /// the current step so that a failure reports where it happened.
    /// </summary>
    protected void CreateReport(CertificateStyle certStyle) {
      // Holds the name of the step in progress. The catch block turns it into the message of the
      // exception thrown to the caller.
      var errorMsg = "";

      try {
        if (!IsAllValuesEntered(ref errorMsg, certStyle)) {
          throw new Exception("All values are not set: \n" + errorMsg);
        }

        // PaperSize is in hundredths of an inch. The default printer's paper replaces A4 only when
        // its width is between 820 and 855 and its height between 1050 and 1200. Otherwise, or
        // with no default printer, the A4 size stays.
        var grSetting = this.GetPrinterPageInfo();
        if (grSetting != null && grSetting.PaperSize.Width > 820 && grSetting.PaperSize.Width < 855 && grSetting.PaperSize.Height > 1050 && grSetting.PaperSize.Height < 1200) {

          // Hundredths of an inch become inches. For example, 850 by 1100 gives 8.5 in by 11 in,
          // or 215.9 mm by 279.4 mm.
          _pageHeight = XUnit.FromInch((grSetting.PaperSize.Height) / 100.0);
          _pageWidth = XUnit.FromInch((grSetting.PaperSize.Width) / 100.0);
        }

        // The first PDF page is created up front for the document's first page. Later pages are
        // added with each page break and after layout.
        var pdfDoc = new PdfDocument();
        _page = this.AddReportPage(pdfDoc);

        // CreateDocument copies _pageHeight and _pageWidth into the section's page setup. It must
        // run after the printer check so that the document and the PDF pages share one size.
        _document = CreateDocument();

        errorMsg = "AddTableHeaderFooter()";
        // Lets the first page carry its own header and footer. AddTableHeaderFooter fills both
        // sets, and only the primary footer shows page numbers.
        _document.LastSection.PageSetup.DifferentFirstPageHeaderFooter = true;
        // Taken before the header and footer are built, because both sets derive the certificate
        // number from it.
        _reportTime = DateTime.Now;
        // Called once for the first-page header and footer and once for the primary ones used by
        // all later pages.
        AddTableHeaderFooter(true, certStyle);
        AddTableHeaderFooter(false, certStyle);

        errorMsg = "AddTitle()";
        AddTitle();

        errorMsg = "AddProductInfo()";
        AddProductInfo();

        errorMsg = "AddTestInfo()";
        AddTestInfo(_data.Measurement1, certStyle);

        errorMsg = "AddChart1(_data.Measurement1)";
        // The chart block is skipped for a measurement with no values. Validation already demands
        // two or more for non-Verification styles.
        if (_data.Measurement1.MeasurementCount > 0) {
          AddChartInfo(_data.Measurement1, certStyle);
          AddChart(_data.Measurement1, certStyle, 1);
        }

        // Verification appends the raw values of Measurement1 on the first pages. Every other
        // style adds the second measurement's chart block instead.
        if (certStyle == CertificateStyle.Verification) {
          if (_data.Measurement1.MeasurementCount > 0) {
            AddMeasurementData(_data.Measurement1);
          }
        } else if (certStyle != CertificateStyle.Verification) {
          errorMsg = "AddChart2(_data.Measurement2)";
          if (_data.Measurement2.MeasurementCount > 0) {
            AddChartInfo(_data.Measurement2, certStyle);

            AddChart(_data.Measurement2, certStyle, 2);
          }
        }

        // The traceability text, signing block and watermark follow the charts for every style,
        // before any style-specific extra pages.
        AddTraceabilityTexts();

        errorMsg = "AddDataOfTest()";
        AddSigningInfo();

        errorMsg = "AddWatermark()";
        AddWatermark();

        // Analysis appends the extra-info page for Measurement1, then one page group per entry in
        // Measurements. Each group holds reference info, chart, raw values, Cmk table and, when
        // its image file exists, a tightening trace page.
        if (certStyle == CertificateStyle.Analysis) {
          AddExtraInfo(pdfDoc, _data.Measurement1);

          for (var x = 0; x < _data.Measurements.Count; x++) {
            _document.LastSection.AddPageBreak();
            _page = this.AddReportPage(pdfDoc);
            AddReferenceInfo();
            AddChartInfo(_data.Measurements[x], certStyle);
            // Charts on the analysis pages are numbered from the loop index, so the first one is
            // titled Chart 0.
            AddChart(_data.Measurements[x], certStyle, (x));
            AddMeasurementData(_data.Measurements[x]);
            this.AddCmkTable(_data.Measurements[x]);
            this.AddTighteningTrace(pdfDoc, _data.Measurements[x].TraceImagePath);
          }
        }
        else if (certStyle == CertificateStyle.Extended) {
          _document.LastSection.AddPageBreak();
          _page = this.AddReportPage(pdfDoc);
          errorMsg = "AddReferenceInfo()";
          AddReferenceInfo();

          errorMsg = "AddMeasurementData(_data.Measurement1)";
          AddMeasurementData(_data.Measurement1);

          errorMsg = "AddMeasurementData(AddCmkTable(_data.Measurement1)";
          AddCmkTable(_data.Measurement1);

          errorMsg = "AddMeasurementData(_data.Measurement2)";
          AddMeasurementData(_data.Measurement2);

          errorMsg = "AddMeasurementData(AddCmkTable(_data.Measurement2)";
          AddCmkTable(_data.Measurement2);

          AddExtraInfo(pdfDoc, _data.Measurement1);
        }

        // Fonts are resolved by PDFsharp's fallback resolver only when no resolver has been set
        // globally, so an application-wide resolver takes priority.
        if (GlobalFontSettings.FontResolver == null) {
          GlobalFontSettings.FontResolver = new FailsafeFontResolver();
        }
        var renderer = new DocumentRenderer(_document);

        errorMsg = "PrepareDocument()";
        // Lays out the whole document so that its final page count is known before rendering.
        // Content can run past the explicit page breaks onto further pages.
        renderer.PrepareDocument();
        // Adds the pages the layout produced beyond those created with page breaks. For example, a
        // document with 2 explicit pages that formats to 4 gets 2 more PDF pages here.
        while (pdfDoc.PageCount < renderer.FormattedDocument.PageCount) {
          _page = this.AddReportPage(pdfDoc);
        }

        // Renders each PDF page in turn. RenderPage numbers pages from 1 while the PDF page list
        // is indexed from 0, hence the offset.
        for (int pageCount = 0; pageCount < pdfDoc.PageCount; pageCount++) {
          _gfx = XGraphics.FromPdfPage(pdfDoc.Pages[pageCount]);
          renderer.RenderPage(_gfx, pageCount + 1);    
        }

        // Saves to ReportPath plus ReportName. Both are known to be non-empty, because
        // IsAllValuesEntered rejects empty values before this point.
        pdfDoc.Save(ReportFullPath);      
        
      } catch (Exception ex) {
        // Any failure, including the validation exception above, is rethrown with the step name as
        // its message. The inner exception's message, when there is one, is appended, and the
        // original exception is kept as InnerException.
        if (ex.InnerException != null) {
          errorMsg += "'\n" + ex.InnerException.Message;
        }

        throw new Exception(errorMsg, ex);
      }
    }

    private void AddWatermark() {
    }

    /// <summary>
    /// Draws the logo straight onto the current PDF graphics at 30, 20 with a height of 55 and a
    /// width that keeps the image's aspect ratio. It needs _gfx and the temp logo file to exist,
    /// and does nothing when the embedded resource is missing.
    /// </summary>
    private void LoadImage() {
      var st = System.Reflection.Assembly.GetExecutingAssembly().
        GetManifestResourceStream("JaldaTo.Reports.AC-logo-blue.jpg");

      if (st == null) {
        return;
      }

      try {
        using (var image = System.Drawing.Image.FromStream(st)) {
          using (var xImage = PdfSharp.Drawing.XImage.FromFile(this._ACLogoImagePath)) {
            var imageHeight = 55;
            // Height over width in pixels. For example, a 400 by 200 pixel image gives a ratio of
            // 0.5 and a drawn width of round(55 / 0.5) = 110.
            var imgRatio = (double)xImage.PixelHeight / xImage.PixelWidth;
            var imageWidth = (int)Math.Round(imageHeight / imgRatio);
            this._gfx.DrawImage(xImage, 30, 20, imageWidth, imageHeight);
          }
        }
      } finally {
        st.Close();
      }
    }

    /// <summary>
    /// Writes the embedded logo into the temp folder under a fixed file name and records that path.
    /// Each construction overwrites the same file. When the resource is missing, the path stays
    /// empty.
    /// </summary>
    private void LoadImageToPath() {
      var st = System.Reflection.Assembly.GetExecutingAssembly().
        GetManifestResourceStream("JaldaTo.Reports.AC-logo-blue.jpg");

      if (st == null) {
        return;
      }

      try {
        using (var image = Bitmap.FromStream(st)) {
          // MigraDoc images are referenced by file name, so the resource stream has to be saved to
          // disk before the header can use it.
          image.Save(Path.Combine(Path.GetTempPath(), "JaldaTo.Reports.AC-logo-blue.jpg"));
          this._ACLogoImagePath = Path.Combine(Path.GetTempPath(), "JaldaTo.Reports.AC-logo-blue.jpg");
        }
      }
      finally {
        st.Close();
      }
    }

    /// <summary>
    /// Adds four empty paragraphs of spacing, then a left-aligned line with the certificate date,
    /// or three dashes when no real date is set.
    /// </summary>
    private void AddDataOfTest() {
      this._document.LastSection.AddParagraph();

      this._document.LastSection.AddParagraph();
      this._document.LastSection.AddParagraph();
      this._document.LastSection.AddParagraph();

      var ts = this._document.LastSection.AddParagraph();
      ts.Format.Alignment = ParagraphAlignment.Left;

      // 1899-12-30 is treated the same as DateTime.MinValue: either one means no calibration date
      // and prints three dashes.
      var dt1 = DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", CultureInfo.InvariantCulture);
      if (_data.CalibrationDate.Date == dt1.Date || _data.CalibrationDate.Date == DateTime.MinValue) {
        ts.AddText(string.Format("{0} {1}", ReportTexts.DateOfCertificate, "---"));
      } else {
        ts.AddText(string.Format("{0} {1}", ReportTexts.DateOfCertificate, _data.CalibrationDate.ToShortDateString()));
      }
    }

    /// <summary>
    /// Builds one set of header and footer, for the first page or for the primary pages as
    /// AFirstPage selects. The header is a three-column table holding the logo, the caption with a
    /// line of text below it, and the customer info with today's date. The footer is a rule line
    /// followed by a three-column table holding the document and certificate numbers, the service
    /// center address, and page numbers with the web address.
    /// </summary>
    private void AddTableHeaderFooter(bool AFirstPage, CertificateStyle ACertStyle) {
      Table table;
      if (AFirstPage) {
        table = this._document.LastSection.Headers.FirstPage.AddTable();
      } else {
        table = this._document.LastSection.Headers.Primary.AddTable();
      }

      // With the A4 default and 1 cm margins, tableWidth is 210 - 20 = 190 mm, sectionWidth is 105
      // - 95 = 10 mm and indentWidth is 10 - 10 = 0 mm.
      var tableWidth  = this._document.LastSection.PageSetup.PageWidth.Millimeter - this._document.LastSection.PageSetup.LeftMargin.Millimeter * 2;
      var sectionWidth = this._document.LastSection.PageSetup.PageWidth.Millimeter / 2 - tableWidth / 2;
      var indentWidth = sectionWidth - this._document.LastSection.PageSetup.LeftMargin.Millimeter;
      table.Format.Alignment = ParagraphAlignment.Center;
      table.Borders.Width = 0;

      // Columns take a fifth, three fifths and a fifth of the table width: 38, 114 and 38 mm on
      // A4.
      table.AddColumn(Unit.FromMillimeter(tableWidth / 5)).Format.Alignment = ParagraphAlignment.Left;
      table.AddColumn(Unit.FromMillimeter(tableWidth / 5 * 3)).Format.Alignment = ParagraphAlignment.Left;
      table.AddColumn(Unit.FromMillimeter(tableWidth / 5)).Format.Alignment = ParagraphAlignment.Right;
      table.Rows.LeftIndent = indentWidth;

      var row = table.AddRow();
      row.Height = Unit.FromMillimeter(10);
      row.VerticalAlignment = VerticalAlignment.Top;
      var cell = row.Cells[0];
      var par = cell.AddParagraph();
      // The logo cell spans both header rows, which are 10 mm and 6 mm high.
      cell.MergeDown = 1;


      var img = par.AddImage(this._ACLogoImagePath);
      img.LockAspectRatio = true;
      // 1.6 times the 10 mm first row is 16 mm, about 45.4 pt. That is the combined height of the
      // two rows the logo cell spans.
      img.Height = row.Height.Point * 1.6;

      par = row.Cells[1].AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Center;
      if (ACertStyle == CertificateStyle.Verification) {
        par.AddFormattedText(ReportTexts.Caption_Verification, "Heading1");
      } else if (ACertStyle != CertificateStyle.Verification) {
        par.AddFormattedText(ReportTexts.Caption, "Heading1");
      }

      cell = row.Cells[2];
      cell.MergeDown = 1;
      par = cell.AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Right;

      // One line per customer info entry. An empty list leaves only the date in this cell.
      foreach (var s in _data.CustomerInfo) {
        par.AddFormattedText(s + "\n", "Normal");
      }

      // The header date is the time of rendering, not the calibration date. It uses the machine's
      // short date format.
      par.AddFormattedText(string.Format("{0}", DateTime.Now.ToShortDateString()));

      // Second header row. Its middle cell carries the footer text under the caption, while cells
      // 0 and 2 stay occupied by the merged cells above.
      row = table.AddRow();
      row.Height = Unit.FromMillimeter(6);
      par = row.Cells[1].AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Center;
      row.VerticalAlignment = VerticalAlignment.Top;
      par.AddFormattedText(ReportTexts.FooterTextJaldaTo, "Normal");

      // An empty paragraph whose top border draws the rule above the footer table.
      if (AFirstPage) {
        par = this._document.LastSection.Footers.FirstPage.AddParagraph();
      } else {
        par = this._document.LastSection.Footers.Primary.AddParagraph();
      }
      par.AddText("");
      par.Format.Font.Size = 9;
      par.Format.Alignment = ParagraphAlignment.Center;
      par.Format.Borders.Top = new Border {
        Width = "1pt",
        Color = Colors.DarkGray,
      };

      Table tablenew;
      if (AFirstPage) {
        tablenew = this._document.LastSection.Footers.FirstPage.AddTable();
      } else {
        tablenew = this._document.LastSection.Footers.Primary.AddTable();
      }

      tablenew.Format.Alignment = ParagraphAlignment.Center;
      tablenew.Borders.Width = 0;

      // Three equal columns of the header table width, about 63.3 mm each on A4.
      tablenew.AddColumn(Unit.FromMillimeter(tableWidth / 3)).Format.Alignment = ParagraphAlignment.Left;
      tablenew.AddColumn(Unit.FromMillimeter(tableWidth / 3)).Format.Alignment = ParagraphAlignment.Left;
      tablenew.AddColumn(Unit.FromMillimeter(tableWidth / 3)).Format.Alignment = ParagraphAlignment.Right;
      tablenew.Rows.LeftIndent = indentWidth;

      // Both footer rows are created before they are filled, because cell 1 of the first row is
      // merged down across both.
      row = tablenew.AddRow();
      var row1 = tablenew.AddRow();
      row.Height = Unit.FromMillimeter(5);
      row.VerticalAlignment = MigraDoc.DocumentObjectModel.Tables.VerticalAlignment.Top;
      row1.Height = Unit.FromMillimeter(5);
      row1.VerticalAlignment = MigraDoc.DocumentObjectModel.Tables.VerticalAlignment.Top;
      par = row.Cells[0].AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Left;
      par.AddFormattedText(string.Format("{0} {1}", ReportTexts.DocumentName, this._DocumentNo), "Normal");

      par = row1.Cells[0].AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Left;
      // Milliseconds since midnight of the report's time, so every page shows the same code. For
      // 13:45:30 with 250 ms, that gives 46 800 000 + 2 700 000 + 30 000 + 250 = 49 530 250, which
      // formats as hex 02F3C58A.
      var timeAsNumber = _reportTime.Hour * 3600 * 1000 + _reportTime.Minute * 60 * 1000 + _reportTime.Second * 1000 + _reportTime.Millisecond;
      // The year becomes four hex digits and the day of the year three decimal digits, so day 45
      // becomes 045. The milliseconds value becomes eight hex digits.
      var certificateCode = string.Format("{0:X4}-{1:d3}-{2:X8}", _reportTime.Year, _reportTime.DayOfYear, timeAsNumber);
      par.AddFormattedText(string.Format("{0} {1}", ReportTexts.CertificateNo, certificateCode), "Normal");

      var cell1 = row.Cells[1];
      row.VerticalAlignment = MigraDoc.DocumentObjectModel.Tables.VerticalAlignment.Top;
      // The service center address spans both footer rows in the middle column. One line is added
      // per address entry.
      cell1.MergeDown = 1;
      par = cell1.AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Center;

      foreach (var addressInfo in _data.ServiceCenterAddress) {
        par.AddFormattedText(addressInfo + "\n", "Normal");
      }

      par = row.Cells[2].AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Right;
      // The first page shows no page number. Later pages show the current page followed by the
      // total page count in parentheses.
      if (!AFirstPage) {
        par.AddPageField();
        par.AddText("(");
        par.AddNumPagesField();
        par.AddText(")");
      }

      par = row1.Cells[2].AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Right;
      par.AddFormattedText(ReportTexts.ACWebAddress, "Normal");

    }

    /// <summary>
    /// Adds a blank spacer paragraph and then the standard test information text.
    /// </summary>
    private void AddTraceabilityTexts() {
      this._document.LastSection.AddParagraph(" ");
      this._document.LastSection.AddParagraph()
        .AddFormattedText(ReportTexts.TestInfoISO);
    }

    /// <summary>
    /// Adds two spacer paragraphs, then a borderless table with the certificate date on the left (6
    /// cm) and the signature on the right (10 cm).
    /// </summary>
    private void AddSigningInfo() {
      for (var i = 0; i < 2; i++) {
        this._document.LastSection.AddParagraph();
      }

      var tl = this._document.LastSection.AddTable();
      tl.AddColumn(Unit.FromCentimeter(6));
      tl.AddColumn(Unit.FromCentimeter(10));

      var row = tl.AddRow();
      row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
      row.Cells[1].Format.Alignment = ParagraphAlignment.Right;

      var par = row.Cells[0].AddParagraph();
      // Same no-date rule as elsewhere: MinValue or 1899-12-30 prints three dashes in place of the
      // calibration date.
      var dt1 = DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", CultureInfo.InvariantCulture);
      if (_data.CalibrationDate.Date == dt1.Date || _data.CalibrationDate.Date == DateTime.MinValue) {
        par.AddFormattedText(string.Format("{0} {1}", ReportTexts.DateOfCertificate, "---"), TextFormat.Bold);
      } else {
        par.AddFormattedText(string.Format("{0} {1}", ReportTexts.DateOfCertificate, _data.CalibrationDate.ToShortDateString()), TextFormat.Bold);
      }

      par = row.Cells[1].AddParagraph();
      par.AddFormattedText(ReportTexts.SignOfCertificate, TextFormat.Bold);

      // The relative name is resolved against the process's current directory. When that file
      // exists, the image, 16 pt high, is placed after the signing label; otherwise the printed
      // signature line text is used.
      if (File.Exists("signature.png")) {
        par.AddText("  ");

        var img = par.AddImage("signature.png");
        img.LockAspectRatio = true;
        img.Height = new Unit(16, UnitType.Point);
      } else {
        par.AddText(ReportTexts.SignOfCertificateLine);
      }
    }



    /// <summary>
    /// Adds a page only when the trace image file exists. The page break and the PDF page are added
    /// together to keep the page counts matched. The page holds a one-column table with a 1 cm
    /// spacer row and the centred image.
    /// </summary>
    private void AddTighteningTrace(PdfDocument pdfDoc, string AnImagePath) {
      if (File.Exists(AnImagePath)) {
        _document.LastSection.AddPageBreak();
        _page = this.AddReportPage(pdfDoc);

        var newTableOfTrace = this._document.LastSection.AddTable();
        newTableOfTrace.Format.Alignment = ParagraphAlignment.Center;
        newTableOfTrace.Borders.Width = 0;

        newTableOfTrace.AddColumn(Unit.FromCentimeter(18)).Format.Alignment = ParagraphAlignment.Center;

        var row = newTableOfTrace.AddRow();
        row.Height = Unit.FromCentimeter(1);
        row.Cells[0].AddParagraph("");

        var row1 = newTableOfTrace.AddRow();
        var par = row1.Cells[0].AddParagraph();

        par.Format.Alignment = ParagraphAlignment.Center;
        var img = par.AddImage(AnImagePath);
        // Bare numbers are MigraDoc points, so the image is drawn 500 by 300 pt. The width fits
        // within the 18 cm, about 510 pt, column.
        img.Width = 500;
        img.Height = 300;
      }
    }

    /// <summary>
    /// Adds a new page only when the measurement carries info entries, with a rule, a heading and a
    /// two-column name and value table. The page break and PDF page are added together.
    /// </summary>
    private void AddExtraInfo(PdfDocument pdfDoc, IMeasurement AMeasurement) {
      if (AMeasurement.InfoCount > 0) {
        _document.LastSection.AddPageBreak();
        _page = AddReportPage(pdfDoc);

        this._document.LastSection.AddParagraph().AddText(" ");
        var hrLine = this._document.LastSection.AddParagraph();
        hrLine.AddText(" ");
        hrLine.Format.Font.Size = 9;
        hrLine.Format.Alignment = ParagraphAlignment.Center;
        // The top border of an otherwise blank, centred paragraph draws the horizontal rule above
        // the heading.
        hrLine.Format.Borders.Top = new Border {
          Width = "1pt",
          Color = Colors.DarkGray,
        };

        this._document.LastSection.AddParagraph()
          .AddFormattedText(ReportTexts.ToolInformation, TextFormat.Bold);

        var table = this._document.LastSection.AddTable();
        table.Format.Alignment = ParagraphAlignment.Center;
        table.Borders.Width = 0.1;

        table.AddColumn(Unit.FromCentimeter(6)).Format.Alignment = ParagraphAlignment.Right;
        var column = table.AddColumn(Unit.FromCentimeter(4));
        column.Format.Alignment = ParagraphAlignment.Left;
        column.LeftPadding = Unit.FromCentimeter(0.5);

        // the Header row
        var row = table.AddRow();
        row.Shading.Color = ReportColors.ExtendedTablesHeader;

        var cell = row.Cells[0];
        cell.Format.Alignment = ParagraphAlignment.Center;
        cell.AddParagraph(ReportTexts.Name);

        cell = row.Cells[1];
        cell.Format.Alignment = ParagraphAlignment.Center;
        cell.AddParagraph(ReportTexts.Value);

        for (var i = 0; i < AMeasurement.InfoCount; i++) {
          // Only entries for which GetInfo returns true become rows, so the table can have fewer
          // rows than InfoCount.
          if (AMeasurement.GetInfo(i, out var info, out var infoValue)) {
            var newRow = table.AddRow();
            newRow.Cells[0].AddParagraph(info);
            newRow.Cells[1].AddParagraph(infoValue);
          }
        }
      }
    }

    /// <summary>
    /// Builds the Cm and Cmk table for five fixed tolerances. Reference statistics always appear.
    /// The tool columns are added only for tool-reference measurements, which gives 5 columns of 2,
    /// 2.5, 2.5, 2.5 and 2.5 cm, or otherwise 3 columns.
    /// </summary>
    private void AddCmkTable(IMeasurement AMeasurement) {
      this._document.LastSection.AddParagraph();
      var table = this._document.LastSection.AddTable();

      // the style of the table
      table.Format.Alignment = ParagraphAlignment.Center;
      table.Borders.Width = 0.1;

      table.AddColumn(Unit.FromCentimeter(2)).Format.Alignment = ParagraphAlignment.Center;
      table.AddColumn(Unit.FromCentimeter(2.5)).Format.Alignment = ParagraphAlignment.Center;
      table.AddColumn(Unit.FromCentimeter(2.5)).Format.Alignment = ParagraphAlignment.Center;
      // The tool columns exist only for ToolReference. Every later use of cells 3 and 4 is guarded
      // by the same condition, so those indexes always exist when written.
      if (AMeasurement.Setup.DeviationCalc == DeviationCalulation.ToolReference) {
        table.AddColumn(Unit.FromCentimeter(2.5)).Format.Alignment = ParagraphAlignment.Center;
        table.AddColumn(Unit.FromCentimeter(2.5)).Format.Alignment = ParagraphAlignment.Center;
      }

      // the Header row
      var row = table.AddRow();
      row.Shading.Color = ReportColors.ExtendedTablesHeader;

      var cell = row.Cells[0];
      cell.AddParagraph("");
      cell = row.Cells[1];
      // The Reference heading spans the Cm and Cmk columns 1 and 2, and the Tool heading spans
      // columns 3 and 4.
      cell.MergeRight = 1;
      cell.AddParagraph(ReportTexts.Reference);

      if (AMeasurement.Setup.DeviationCalc == DeviationCalulation.ToolReference) {
        cell = row.Cells[3];
        cell.MergeRight = 1;
        cell.AddParagraph(ReportTexts.Tool);
      }

      // the Second Header row
      row = table.AddRow();
      row.Shading.Color = ReportColors.ExtendedTablesHeader;

      cell = row.Cells[0];
      cell.AddParagraph(ReportTexts.Tolerance);

      cell = row.Cells[1];
      cell.AddParagraph(ReportTexts.Cm);

      cell = row.Cells[2];
      cell.AddParagraph(ReportTexts.Cmk);

      if (AMeasurement.Setup.DeviationCalc == DeviationCalulation.ToolReference) {
        cell = row.Cells[3];
        cell.AddParagraph(ReportTexts.Cm);

        cell = row.Cells[4];
        cell.AddParagraph(ReportTexts.Cmk);
      }

      // the body rows

      var tolerances = new[] { 5f, 7.5f, 10f, 12.5f, 15.0f };
      // One body row per tolerance percentage, so the table always has two header rows and five
      // body rows.
      foreach (var tolerance in tolerances) {
        // Two statistics are computed over the same target and tolerance: one from the reference
        // readings and one from the controller readings. A measurement that is not a Measurement
        // instance fails at the cast.
        var stat = new MeasurementStatistic(AMeasurement.Setup.Target,
          ((Measurement)AMeasurement).TorqueMeasurements.Select(x => x.ReferenceValue).ToArray(), tolerance);
        var toolStat = new MeasurementStatistic(AMeasurement.Setup.Target,
          ((Measurement)AMeasurement).TorqueMeasurements.Select(x => x.ControllerValue).ToArray(), tolerance);

        row = table.AddRow();

        cell = row.Cells[0];
        cell.AddParagraph(string.Format("{0:N1}%", stat.Tolerance));

        cell = row.Cells[1];
        // With a zero target, the reference Cm and Cmk cells are left empty. A NaN result prints
        // three dashes.
        if (AMeasurement.Setup.Target != 0.00f) {
          if (double.IsNaN(stat.Cm)) {
            cell.AddParagraph("---");
          } else {
            cell.AddParagraph(string.Format("{0:N2}", stat.Cm));
          }
        }

        cell = row.Cells[2];
        if (AMeasurement.Setup.Target != 0.00f) {
          if (double.IsNaN(stat.Cmk)) {
            cell.AddParagraph("---");
          } else {
            cell.AddParagraph(string.Format("{0:N2}", stat.Cmk));
          }
        }

        // Tool statistics are not guarded by the target check, so for a zero target only their NaN
        // results turn into dashes.
        if (AMeasurement.Setup.DeviationCalc == DeviationCalulation.ToolReference) {
          cell = row.Cells[3];
          if (double.IsNaN(toolStat.Cm)) {
            cell.AddParagraph("---");
          } else {
            cell.AddParagraph(string.Format("{0:N2}", toolStat.Cm));
          }

          cell = row.Cells[4];
          if (double.IsNaN(toolStat.Cmk)) {
            cell.AddParagraph("---");
          } else {
            cell.AddParagraph(string.Format("{0:N2}", toolStat.Cmk));
          }

        }
      }
    }
    /// <summary>
    /// Adds the raw-value table with its header row. ToolReference uses 5 column groups of Number,
    /// Tool and Reference (0.6, 1.6 and 1.6 cm, 19 cm in all). Target reference uses 8 groups of
    /// Number and Reference (0.6 and 1.6 cm, 17.6 cm). The caller adds the body rows.
    /// </summary>
    private Table GetResultTable(string heading, int noOfRows, DeviationCalulation devCalc) {
      var table = this._document.LastSection.AddTable();
      table.Borders.Width = 0.75;

      // Number of column groups, not of columns: 5 groups give 15 columns and 8 groups give 16.
      var noOfColumn = devCalc == DeviationCalulation.ToolReference ? 5 : 8;
      for (var index = 0; index < noOfColumn; index++) {
        table.AddColumn(Unit.FromCentimeter(0.6)).Format.Alignment = ParagraphAlignment.Center;
        if (devCalc == DeviationCalulation.ToolReference) {
          table.AddColumn(Unit.FromCentimeter(1.6)).Format.Alignment = ParagraphAlignment.Center;
        }
        table.AddColumn(Unit.FromCentimeter(1.6)).Format.Alignment = ParagraphAlignment.Center;
      }

      var row = table.AddRow();
      row.Shading.Color = ReportColors.ExtendedTablesHeader;

      // Offsets inside a group. For ToolReference, group g has Number at 3g, Tool at 3g+1 and
      // Reference at 3g+2. Otherwise Number is at 2g and Reference at 2g+1, and the -1 tool offset
      // is never used.
      var cell1offset = devCalc == DeviationCalulation.ToolReference ? 2 : 1;
      var cell0offset = devCalc == DeviationCalulation.ToolReference ? 1 : -1;
      var columnWidth = devCalc == DeviationCalulation.ToolReference ? 3 : 2;
      for (var index = 0; index < noOfColumn; index++) {
        row.Cells[index * columnWidth].AddParagraph(ReportTexts.Number);
        if (devCalc == DeviationCalulation.ToolReference) {
          row.Cells[cell0offset + index * columnWidth].AddParagraph(ReportTexts.Tool);
        }
        row.Cells[cell1offset + index * columnWidth].AddParagraph(ReportTexts.Reference);
      }

      return table;
    }

    /// <summary>
    /// Lists every torque measurement in the raw-value table, filling it column group by column
    /// group. Within a group the values run down the rows, so numbers read top to bottom, then left
    /// to right.
    /// </summary>
    private void AddMeasurementData(IMeasurement AMeasurement) {
      var noOfMeasPerColumn = AMeasurement.Setup.DeviationCalc == DeviationCalulation.ToolReference ? 5 : 8;
      // Row count is the measurement count divided by the number of groups, rounded up. For
      // example, 12 tool-reference measurements give ceil(12 / 5) = 3 rows. Dividing by that count
      // never needs more groups than the table has. With no measurements there are no body rows
      // and the loop below does not run.
      var rows = (int)Math.Ceiling((double)((Measurement)AMeasurement).TorqueMeasurements.Count / noOfMeasPerColumn);
      this._document.LastSection.AddParagraph();
      var table = this.GetResultTable(AMeasurement.Setup.Joint, rows, AMeasurement.Setup.DeviationCalc);
      table.Borders.Width = 0.1;
      for (var index = 0; index < rows; index++) {
        // Body rows start at index 1, after the header row that GetResultTable added.
        table.AddRow();
      }
      var cell1offset = AMeasurement.Setup.DeviationCalc == DeviationCalulation.ToolReference ? 2 : 1;
      var cell0offset = AMeasurement.Setup.DeviationCalc == DeviationCalulation.ToolReference ? 1 : -1;
      var columnWidth = AMeasurement.Setup.DeviationCalc == DeviationCalulation.ToolReference ? 3 : 2;
      for (var mIndex = 0; mIndex < ((Measurement)AMeasurement).TorqueMeasurements.Count; mIndex++) {
        // For 3 rows, measurement index 7 goes to group 7 / 3 = 2, which is column 6, and to row 7
        // % 3 + 1 = 2. Its number, tool and reference values then go into cells 6, 7 and 8.
        var columnIndex = mIndex / rows * columnWidth;
        var rowIndex = mIndex % rows + 1;

        table.Rows[rowIndex].Cells[columnIndex].AddParagraph(((Measurement)AMeasurement).TorqueMeasurements[mIndex].Number.ToString());
        // Controller values get their own column only for tool-reference measurements, which
        // matches the extra column GetResultTable added.
        if (AMeasurement.Setup.DeviationCalc == DeviationCalulation.ToolReference) {
          table.Rows[rowIndex].Cells[cell0offset + columnIndex].AddParagraph(((Measurement)AMeasurement).TorqueMeasurements[mIndex].ControllerValue
            .ToString("0.00", _culture));
        }
        table.Rows[rowIndex].Cells[cell1offset + columnIndex].AddParagraph(((Measurement)AMeasurement).TorqueMeasurements[mIndex].ReferenceValue
          .ToString("0.00", _culture));
      }
    }

    /// <summary>
    /// Adds the free test info text and a bold passed or failed line. For ServiceCenter the text is
    /// not printed, and the default text is cleared in _data, which changes the shared data for
    /// later use.
    /// </summary>
    protected virtual void AddTestInfo(IMeasurement info, CertificateStyle ACertStyle) {
      this._document.LastSection.AddParagraph();
      var par = this._document.LastSection.AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Left;
      if (ACertStyle == CertificateStyle.ServiceCenter) {
        if (this._data.TestInfo == ReportTexts.TestInfoDefault) {
          this._data.TestInfo = "";
        }
      } else {
        par.AddText(this._data.TestInfo);
      }

      var dt1 = DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", CultureInfo.InvariantCulture);
      this._document.LastSection.AddParagraph();
      par = this._document.LastSection.AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Left;
      // Failed is printed only when the calibration date is MinValue or 1899-12-30. Any other date
      // prints passed.
      if (_data.CalibrationDate.Date == dt1.Date || _data.CalibrationDate.Date == DateTime.MinValue) {
        par.AddFormattedText(ReportTexts.TestSequencesFailed, TextFormat.Bold);
      } else {
        par.AddFormattedText(ReportTexts.TestSequencesPassed, TextFormat.Bold);
      }

    }

    /// <summary>
    /// Adds a nine-column summary table for one measurement. It has a small note row, a group
    /// heading row (setup over columns 0 to 3, result over 4 to 8), a label row, a value row and a
    /// footnote row explaining the deviation basis. Column widths total 19 cm.
    /// </summary>
    protected virtual void AddChartInfo(IMeasurement info, CertificateStyle ACertStyle) {
      var par = this._document.LastSection.AddParagraph();
      par.Format.Alignment = ParagraphAlignment.Center;

      var chartInfo = this._document.LastSection.AddTable();
      chartInfo.Borders.Width = 0.1;
      chartInfo.Format.Alignment = ParagraphAlignment.Center;

      // define the asme  width of the columns
      // note: number of columns in this row is unequall to in the second one
      // the width of second row are controled by the current width of the columns
      //
      var col = chartInfo.AddColumn(Unit.FromCentimeter(2.5));
      col.Format.Alignment = ParagraphAlignment.Left;
      col.Shading.Color = ReportColors.PreSetValuesBackground;

      col = chartInfo.AddColumn(Unit.FromCentimeter(1.5));
      col.Format.Alignment = ParagraphAlignment.Left;
      col.Shading.Color = ReportColors.PreSetValuesBackground;

      col = chartInfo.AddColumn(Unit.FromCentimeter(1.5));
      col.Format.Alignment = ParagraphAlignment.Left;
      col.Shading.Color = ReportColors.PreSetValuesBackground;

      col = chartInfo.AddColumn(Unit.FromCentimeter(1.5));
      col.Format.Alignment = ParagraphAlignment.Left;
      col.Shading.Color = ReportColors.PreSetValuesBackground;

      // From here on the columns are the result columns, which carry no preset background shading.
      col = chartInfo.AddColumn(Unit.FromCentimeter(2.5));
      col.Format.Alignment = ParagraphAlignment.Left;

      col = chartInfo.AddColumn(Unit.FromCentimeter(2.0));
      col.Format.Alignment = ParagraphAlignment.Left;

      col = chartInfo.AddColumn(Unit.FromCentimeter(2.5));
      col.Format.Alignment = ParagraphAlignment.Left;

      col = chartInfo.AddColumn(Unit.FromCentimeter(3.0));
      col.Format.Alignment = ParagraphAlignment.Left;

      col = chartInfo.AddColumn(Unit.FromCentimeter(2.0));
      col.Format.Alignment = ParagraphAlignment.Left;

      var column = 0;
      var r1 = chartInfo.AddRow();
      r1.VerticalAlignment = VerticalAlignment.Bottom;
      r1.Borders.Width = 0;
      // Note and footnote rows are 6 pt high, borderless and shaded white so they read as plain
      // text above and below the boxed table.
      r1.Height = 6;
      r1.Shading.Color = Color.FromRgb(255, 255, 255);
      var cell = r1.Cells[0];
      // MergeRight of 8 makes this cell span all nine columns.
      cell.MergeRight = 8;
      par = cell.AddParagraph(ReportTexts.TestParantesesDesc);
      par.Format.Font.Size = Unit.FromPoint(6);
      par.Format.Alignment = ParagraphAlignment.Left;

      // first row headers
      var r2 = chartInfo.AddRow();
      var c = r2.Cells[0];

      par = c.AddParagraph();
      // The joint name is added to the setup heading only when it is not empty.
      if (info.Setup.Joint != string.Empty) {
        par.AddFormattedText(string.Format("{0} - {1} {2}", ReportTexts.Setup, info.Setup.Joint, ReportTexts.Joint.ToLower()), TextFormat.NotBold);
      } else {
        par.AddFormattedText(string.Format("{0}", ReportTexts.Setup, info.Setup.Joint), TextFormat.NotBold);
      }

      // The setup heading covers the four preset columns 0 to 3, and the result heading then
      // starts at cell 4 and covers the remaining five.
      c.MergeRight = 3;

      // Result columns
      c = r2.Cells[4];
      par = c.AddParagraph();
      par.AddFormattedText(ReportTexts.Result, TextFormat.NotBold);
      c.MergeRight = 4;

      //Second row results below headers  
      column = 0;
      var r3 = chartInfo.AddRow();

      par = r3.Cells[column++].AddParagraph();
      par.AddFormattedText(ReportTexts.Target, TextFormat.NotBold);
      par = r3.Cells[column++].AddParagraph();
      par.AddFormattedText(ReportTexts.Speed, TextFormat.NotBold);
      par = r3.Cells[column++].AddParagraph();
      par.AddFormattedText(ReportTexts.Count, TextFormat.NotBold);
      par = r3.Cells[column++].AddParagraph();
      par.AddFormattedText(ReportTexts.Tolerance, TextFormat.NotBold);
      par = r3.Cells[column++].AddParagraph();
      par.AddFormattedText(ReportTexts.ReferenceAvg, TextFormat.NotBold);
      par = r3.Cells[column++].AddParagraph();
      par.AddFormattedText(ReportTexts.AngleAvg, TextFormat.NotBold);

      par = r3.Cells[column++].AddParagraph();
      // A limit of zero is shown as two dashes in parentheses rather than as 0 %.
      if (info.Setup.ScatterLimit == 0f) {
        par.AddFormattedText(ReportTexts.Scatter + " (--)", TextFormat.NotBold);
      } else {
        par.AddFormattedText(string.Format(ReportTexts.Scatter + " ({0:N2}%)", info.Setup.ScatterLimit), TextFormat.NotBold);
      }

      par = r3.Cells[column++].AddParagraph();
      if (info.Setup.DeviationLimit == 0f) {
        par.AddFormattedText(ReportTexts.Deviation + " * (--)", TextFormat.NotBold);
      } else {
        par.AddFormattedText(string.Format(ReportTexts.Deviation + " * ({0:N1}%)", info.Setup.DeviationLimit), TextFormat.NotBold);
      }


      par = r3.Cells[column++].AddParagraph();
      if (info.Setup.CmkLimit == 0f) {
        par.AddFormattedText(ReportTexts.Cmk + " (--)", TextFormat.NotBold);
      } else {
        par.AddFormattedText(string.Format(ReportTexts.Cmk + " ({0:N2})", info.Setup.CmkLimit), TextFormat.NotBold);
      }

      column = 0;
      var r4 = chartInfo.AddRow();
      par = r4.Cells[column++].AddParagraph();
      // The value row fills the nine cells left to right in the same order as the labels above,
      // with column counting from 0 again.
      par.AddFormattedText(string.Format("{0:N2} {1}", info.Setup.Target, info.Setup.Unit.AsString()), TextFormat.NotBold);
      par = r4.Cells[column++].AddParagraph();
      par.AddFormattedText(string.Format("{0} {1}", info.Setup.Speed, "rpm"), TextFormat.NotBold);
      par = r4.Cells[column++].AddParagraph();
      par.AddFormattedText(info.Setup.Count.ToString(), TextFormat.NotBold);
      par = r4.Cells[column++].AddParagraph();
      // Tolerance is shown as plus or minus with one decimal. For example, 7.5 gives ±7.5%.
      par.AddFormattedText(string.Format("±{0:N1}%", info.Setup.Tolerance), TextFormat.NotBold);
      par = r4.Cells[column++].AddParagraph();
      par.AddFormattedText(string.Format("{0:N2} {1}", info.ReferenceValueAvg, info.Setup.Unit.AsString()), TextFormat.NotBold);
      par = r4.Cells[column++].AddParagraph();
      par.AddFormattedText(string.Format("{0:N0}°", info.AngleAvg), TextFormat.NotBold);
      par = r4.Cells[column++].AddParagraph();
      par.AddFormattedText(string.Format("{0:N2}%", info.Scatter), TextFormat.NotBold);
      par = r4.Cells[column++].AddParagraph();
      par.AddFormattedText(string.Format("{0:N2}%", info.Deviation), TextFormat.NotBold);

      par = r4.Cells[column++].AddParagraph();
      par.AddFormattedText(string.Format("{0:N2}", info.Cmk), TextFormat.NotBold);

      // The footnote row takes the asterisk used in the Deviation label and explains whether
      // deviation is measured against the target or against the tool.
      var r5 = chartInfo.AddRow();
      r5.VerticalAlignment = VerticalAlignment.Top;
      r5.Borders.Width = 0;
      r5.Height = 6;
      r5.Shading.Color = Color.FromRgb(255, 255, 255);
      cell = r5.Cells[0];
      cell.MergeRight = 8;
      par = cell.AddParagraph();
      par.Format.Font.Size = Unit.FromPoint(6);
      par.Format.Alignment = ParagraphAlignment.Left;

      if (info.Setup.DeviationCalc == DeviationCalulation.TargetReference) {
        par.AddText("*" + ReportTexts.DeviationTargetReference);
      } else {
        par.AddText("*" + ReportTexts.DeviationToolReference);
      }
    }

    /// <summary>
    /// Copies the first MeasurementCount controller and reference readings into arrays and adds the
    /// chart that ReportChart builds from them, titled with AChartNo. TorqueMeasurements must hold
    /// at least MeasurementCount entries.
    /// </summary>
    private void AddChart(IMeasurement AMeasurement, CertificateStyle ACertStyle, int AChartNo) {
      this._document.LastSection.AddParagraph();

      this._document.LastSection.AddParagraph("").Format.Alignment = ParagraphAlignment.Center;
      var controllerValues = new double[AMeasurement.MeasurementCount];
      var refValues = new double[AMeasurement.MeasurementCount];

      for (var i = 0; i < AMeasurement.MeasurementCount; i++) {
        controllerValues[i] = ((Measurement)AMeasurement).TorqueMeasurements[i].ControllerValue;
        refValues[i] = ((Measurement)AMeasurement).TorqueMeasurements[i].ReferenceValue;
      }

      // The deviation label defaults to Target and stays so for any DeviationCalc value other than
      // the two handled.
      var devType = ReportTexts.Target;
      switch (AMeasurement.Setup.DeviationCalc) {
        case DeviationCalulation.TargetReference:
          devType = ReportTexts.Target;
          break;
        case DeviationCalulation.ToolReference:
          devType = ReportTexts.Tool;
          break;
        default:
          break;
      }

      var rc = new ReportChart();
      var chart = rc.CreateChart(
          $"Chart {AChartNo}",
          AMeasurement.Setup.Target,
          controllerValues,
          refValues,
          AMeasurement.Setup.Unit.AsString(),
          AMeasurement.Setup.Tolerance, devType);

      this._document.LastSection.Add(chart);
    }

    /// <summary>
    /// Adds the device table for the extended and analysis pages: type, serial and version for
    /// tool, controller, measuring device and transducer, an optional device ID row, and a
    /// calibrated row. Unlike AddProductInfo it reads the four device objects without null checks.
    /// </summary>
    private void AddReferenceInfo() {
      var topRule = this._document.LastSection.AddParagraph();
      topRule.Format.Alignment = ParagraphAlignment.Left;
      // The bottom border of an empty paragraph draws the rule above the table.
      topRule.Format.Borders.Bottom = new Border {
        Width = "1pt",
        Color = Colors.DarkGray,
      };

      this._document.LastSection.AddParagraph();
      var table = this._document.LastSection.AddTable();
      table.Borders.Width = 0;

      // define the width of the columns
      table.AddColumn(Unit.FromCentimeter(2)).Format.Alignment = ParagraphAlignment.Left;
      table.AddColumn(Unit.FromCentimeter(5)).Format.Alignment = ParagraphAlignment.Left;
      table.AddColumn(Unit.FromCentimeter(4)).Format.Alignment = ParagraphAlignment.Left;
      table.AddColumn(Unit.FromCentimeter(4)).Format.Alignment = ParagraphAlignment.Left;
      table.AddColumn(Unit.FromCentimeter(4)).Format.Alignment = ParagraphAlignment.Left;

      //first header column
      var column = 0;
      var r1 = table.AddRow();
      var c = r1.Cells[column++];
      c.AddParagraph().AddFormattedText(string.Empty, TextFormat.Bold);
      c = r1.Cells[column++];
      c.AddParagraph().AddFormattedText(ReportTexts.Tool, TextFormat.Bold);
      c = r1.Cells[column++];
      c.AddParagraph().AddFormattedText(ReportTexts.Controller, TextFormat.Bold);
      c = r1.Cells[column++];
      c.AddParagraph().AddFormattedText(ReportTexts.MeasureDevice, TextFormat.Bold);
      c = r1.Cells[column++];
      c.AddParagraph().AddFormattedText(ReportTexts.Transducer, TextFormat.Bold);

      var r2 = table.AddRow();
      c = r2.Cells[0];
      c.AddParagraph(ReportTexts.Type);
      c = r2.Cells[1];
      c.AddParagraph(_data.Tool.Model);
      c = r2.Cells[2];
      c.AddParagraph(_data.Controller.Model);
      c = r2.Cells[3];
      c.AddParagraph(_data.ReferenceDevice.Model);
      c = r2.Cells[4];
      c.AddParagraph(_data.Transducer.Model);

      var r3 = table.AddRow();
      c = r3.Cells[0];
      c.AddParagraph(ReportTexts.Serial);
      c = r3.Cells[1];
      c.AddParagraph(_data.Tool.Serial);
      c = r3.Cells[2];
      c.AddParagraph(_data.Controller.Serial);
      c = r3.Cells[3];
      c.AddParagraph(_data.ReferenceDevice.Serial);
      c = r3.Cells[4];
      c.AddParagraph(_data.Transducer.Serial);

      var r4 = table.AddRow();
      c = r4.Cells[0];
      c.AddParagraph(ReportTexts.Version);
      c = r4.Cells[1];
      c.AddParagraph(_data.Tool.Version);
      c = r4.Cells[2];
      c.AddParagraph(_data.Controller.Version);
      c = r4.Cells[3];
      c.AddParagraph(_data.ReferenceDevice.Version);
      c = r4.Cells[4];
      c.AddParagraph(_data.Transducer.Version);

      // The device ID row appears only when a customer ID is set. Its other cells get empty
      // paragraphs.
      if (!string.IsNullOrEmpty(_data.DUTCustomerId)) {
        var r5 = table.AddRow();
        c = r5.Cells[0];
        c.AddParagraph(ReportTexts.DeviceID);
        c = r5.Cells[1];
        c.AddParagraph(_data.DUTCustomerId);
        c = r5.Cells[2];
        c.AddParagraph();
        c = r5.Cells[3];
        c.AddParagraph();
        c = r5.Cells[4];
        c.AddParagraph();
      }

      // The tool column of the calibrated row is left empty. Only controller, measuring device and
      // transducer dates are shown.
      var r6 = table.AddRow();
      c = r6.Cells[0];
      c.AddParagraph(ReportTexts.Calibrated);
      c = r6.Cells[1];
      c = r6.Cells[2];
      // A missing date, MinValue or 1899-12-30, leaves the controller and measuring device cells
      // blank.
      if (_data.Controller.Calibrated == DateTime.MinValue ||
          _data.Controller.Calibrated == DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", CultureInfo.InvariantCulture)) {
        c.AddParagraph("");
      } else {
        c.AddParagraph(_data.Controller.Calibrated.ToShortDateString());
      }
      c = r6.Cells[3];
      if (_data.ReferenceDevice.Calibrated == DateTime.MinValue ||
          _data.ReferenceDevice.Calibrated == DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", CultureInfo.InvariantCulture)) {
        c.AddParagraph("");
      } else {
        c.AddParagraph(_data.ReferenceDevice.Calibrated.ToShortDateString());
      }
      c = r6.Cells[4];
      var dt = DateTime.ParseExact("1899-12-30", "yyyy-MM-dd", CultureInfo.InvariantCulture);
      // The transducer cell shows three dashes instead of a blank when it has no date.
      if (_data.Transducer.Calibrated == DateTime.MinValue ||
          _data.Transducer.Calibrated == dt) {
        c.AddParagraph("---");
      } else {
        c.AddParagraph(_data.Transducer.Calibrated.ToShortDateString());
      }

      var bottomRule = this._document.LastSection.AddParagraph();
      bottomRule.Format.Alignment = ParagraphAlignment.Center;

      bottomRule.Format.Borders.Bottom = new Border {
        Width = "1pt",
        Color = Colors.DarkGray,
      };
    }

    /// <summary>
    /// Adds the device overview table on the first page, between two rule lines, with columns of 2,
    /// 5, 4, 4 and 4 cm, which is 19 cm and equal to the A4 width minus the margins. errMsg tracks
    /// the field being read, and any exception is rethrown with it as the message.
    /// </summary>
    private void AddProductInfo() {
      string errMsg = "";

      try
      {

        var topRule = this._document.LastSection.AddParagraph();
        topRule.Format.Alignment = ParagraphAlignment.Left;

        topRule.Format.Borders.Bottom = new Border {
          Width = "1pt",
          Color = Colors.DarkGray,
        };

        this._document.LastSection.AddParagraph();
        var table = this._document.LastSection.AddTable();
        table.Borders.Width = 0;

        // define the width of the columns
        table.AddColumn(Unit.FromCentimeter(2)).Format.Alignment = ParagraphAlignment.Left;
        table.AddColumn(Unit.FromCentimeter(5)).Format.Alignment = ParagraphAlignment.Left;
        table.AddColumn(Unit.FromCentimeter(4)).Format.Alignment = ParagraphAlignment.Left;
        table.AddColumn(Unit.FromCentimeter(4)).Format.Alignment = ParagraphAlignment.Left;
        table.AddColumn(Unit.FromCentimeter(4)).Format.Alignment = ParagraphAlignment.Left;

        //first header column
        var r1 = table.AddRow();
        r1.Cells[0].AddParagraph().AddFormattedText(string.Empty, TextFormat.Bold);
        r1.Cells[1].AddParagraph().AddFormattedText(ReportTexts.Tool, TextFormat.Bold);
        r1.Cells[2].AddParagraph().AddFormattedText(ReportTexts.Controller, TextFormat.Bold);
        r1.Cells[3].AddParagraph().AddFormattedText(ReportTexts.MeasureDevice, TextFormat.Bold);
        r1.Cells[4].AddParagraph().AddFormattedText(ReportTexts.Transducer, TextFormat.Bold);
        errMsg = "Starting";
        string item;

        var r2 = table.AddRow();
        r2.Cells[0].AddParagraph(ReportTexts.Type);
        var c = r2.Cells[1];
        errMsg = "_data.Tool";
        // A missing device object gives an empty cell instead of an exception. The same rule
        // applies to each device in the rows below.
        item = (_data.Tool == null) ? "" : _data.Tool.Model;
        c.AddParagraph(item);
        c = r2.Cells[2];
        errMsg = "_data.Controller";
        item = (_data.Controller == null) ? "" : _data.Controller.Model;
        c.AddParagraph(item);
        c = r2.Cells[3];
        errMsg = "_data.refernce";
        item = (_data.ReferenceDevice == null) ? "" : _data.ReferenceDevice.Model;
        c.AddParagraph(item);
        c = r2.Cells[4];
        errMsg = "_data.Transducer";
        item = (_data.Transducer == null) ? "" : _data.Transducer.Model;
        c.AddParagraph(item);

        var r3 = table.AddRow();
        r3.Cells[0].AddParagraph(ReportTexts.Serial);
        c = r3.Cells[1];
        errMsg = "_data.Tool.Serial";
        item = (_data.Tool == null) ? "" : _data.Tool.Serial;
        c.AddParagraph(item);
        c = r3.Cells[2];
        errMsg = "_data.Controller.Serial";
        item = (_data.Controller == null) ? "" : _data.Controller.Serial;
        c.AddParagraph(item);
        c = r3.Cells[3];
        errMsg = "_data.Referencedevice.Serial";
        item = (_data.ReferenceDevice == null) ? "" : _data.ReferenceDevice.Serial;
        c.AddParagraph(item);
        c = r3.Cells[4];
        errMsg = "_data.Transducer.Serial";
        item = (_data.Transducer == null) ? "" : _data.Transducer.Serial;
        c.AddParagraph(item);

        var r4 = table.AddRow();
        r4.Cells[0].AddParagraph(ReportTexts.Version);
        c = r4.Cells[1];
        errMsg = "_data.Tool.Version";
        item = (_data.Tool == null) ? "" : _data.Tool.Version;
        c.AddParagraph(item);
        c = r4.Cells[2];
        errMsg = "_data.Controller.Version";
        item = (_data.Controller == null) ? "" : _data.Controller.Version;
        c.AddParagraph(item);
        c = r4.Cells[3];
        errMsg = "_data.reference.Version";
        item = (_data.ReferenceDevice == null) ? "" : _data.ReferenceDevice.Version;
        c.AddParagraph(item);
        c = r4.Cells[4];
        errMsg = "_data.Transducer.Version";
        item = (_data.Transducer == null) ? "" : _data.Transducer.Version;
        c.AddParagraph(item);

        // Like the reference table, the device ID row appears only for a non-empty customer ID.
        if (!string.IsNullOrEmpty(_data.DUTCustomerId)) {
          var r5 = table.AddRow();
          r5.Cells[0].AddParagraph(ReportTexts.DeviceID);
          r5.Cells[1].AddParagraph(_data.DUTCustomerId);
          r5.Cells[2].AddParagraph();
          r5.Cells[3].AddParagraph();
          r5.Cells[4].AddParagraph();
        }

        errMsg = "All _data passed";
        var bottomRule = this._document.LastSection.AddParagraph();
        bottomRule.Format.Alignment = ParagraphAlignment.Center;

        bottomRule.Format.Borders.Bottom = new Border {
          Width = "1pt",
          Color = Colors.DarkGray,
        };
      }
      catch (Exception ex)
      {
        // The original exception is kept as InnerException, and CreateReport appends its message
        // to the step name.
        throw new Exception(errMsg, ex);
      }
    }

    /// <summary>
    /// Creates the document with its metadata, styles and a single section. That section's page
    /// setup copies the current page size and uses 1 cm margins with header and footer distances of
    /// 1 cm.
    /// </summary>
    Document CreateDocument() {
      const string documentName = "ObriTia, Jaldato, Test Certificate";

      var document = new Document();
      document.Info.Title = documentName;
      document.Info.Subject = "JaldaTo tool test certificate";
      document.Info.Author = "";

      // The default setup is cloned so that the changes below apply to the section and not to the
      // document's defaults.
      var pageSetup = document.DefaultPageSetup.Clone();
      pageSetup.LeftMargin = Unit.FromCentimeter(1);
      pageSetup.RightMargin = Unit.FromCentimeter(1);
      pageSetup.FooterDistance = Unit.FromCentimeter(1);
      pageSetup.HeaderDistance = Unit.FromCentimeter(1);
      // The page size comes from the same fields used for the PDF pages, so the layout matches the
      // pages it is rendered onto.
      pageSetup.PageHeight = Unit.FromMillimeter(this._pageHeight.Millimeter);
      pageSetup.PageWidth = Unit.FromMillimeter(this._pageWidth.Millimeter);

      DefineStyles(document);

      // The section has to exist before its page setup can be assigned through LastSection.
      DefineContentSection(document);
      document.LastSection.PageSetup = pageSetup;

      return document;
    }

    private void AddTitle() {
    }

    /// <summary>
    /// Adds the one content section that the Add methods fill through LastSection.
    /// </summary>
    void DefineContentSection(Document document) {
      document.AddSection();
    }

    /// <summary>
    /// Sets the Normal style to 9 pt Times New Roman and adjusts Heading1 to Heading3. Heading1 is
    /// the style the header caption uses.
    /// </summary>
    void DefineStyles(Document document) {
      var style = document.Styles["Normal"];
      style.Font.Name = "Times New Roman";
      style.Font.Size = Unit.FromPoint(9);

      style = document.Styles["Heading1"];
      style.Font.Name = "Tahoma";
      style.Font.Size = 20;
      style.Font.Bold = false;
      style.Font.Color = Colors.Black;
      // Heading1 paragraphs start on a new page.
      style.ParagraphFormat.PageBreakBefore = true;
      style.ParagraphFormat.SpaceAfter = 6;

      style = document.Styles["Heading2"];
      style.Font.Size = 12;
      style.Font.Bold = false;
      style.ParagraphFormat.PageBreakBefore = false;
      style.ParagraphFormat.SpaceBefore = 6;
      style.ParagraphFormat.SpaceAfter = 6;

      style = document.Styles["Heading3"];
      style.Font.Size = 14;
      style.Font.Bold = true;
      style.Font.Italic = true;
      style.ParagraphFormat.SpaceBefore = 6;
      style.ParagraphFormat.SpaceAfter = 3;
    }
  }
}
