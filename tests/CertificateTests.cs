/*
 * Renders each certificate from the example's data into a temporary folder, turns the PDF into
 * text with pdftotext, and checks the page count and the text on each page. xUnit makes a new
 * instance for every test, so each test gets its own folder, which Dispose deletes. The long-data
 * tests add rows until the tables run past one page, then check that the closing content lands on
 * the last page.
 */
using System;
using System.Diagnostics;
using System.IO;
using JaldaTo.Reports.Example;
using JaldaTo.Reports.TTReports;
using Xunit;

namespace JaldaTo.Reports.Tests {
    /// <summary>
    /// Writes each certificate as the example does and reads the PDF back with pdftotext. The tests
    /// share one class, so they run one after another.
    /// </summary>
    public class CertificateTests : IDisposable {
        /// <summary>
        /// The GUID in the "N" format has no dashes, so separate test instances do not share a
        /// folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "jaldato-tests-" + Guid.NewGuid().ToString("N"));

        public CertificateTests() {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose() {
            if (Directory.Exists(_folder)) {
                Directory.Delete(_folder, true);
            }
        }

        /// <summary>
        /// The text of each page of the PDF; pdftotext ends every page with a form feed.
        /// </summary>
        private string[] Pages(string name) {
            // -layout keeps the column layout. The trailing "-" sends the text to standard output,
            // and the quotes keep a path with spaces as one argument.
            var info = new ProcessStartInfo("pdftotext", $"-layout \"{Path.Combine(_folder, name)}\" -") {
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            using (var process = Process.Start(info)) {
                // The output is read to its end before WaitForExit, so a full output pipe cannot
                // stall the child process.
                var text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                // Trimming the last form feed stops Split from adding an empty page: "a\fb\f"
                // becomes ["a", "b"].
                return text.TrimEnd('\f').Split('\f');
            }
        }

        private ToolCertificateCreator ToolCreator(CertificationData data, string name) {
            return new ToolCertificateCreator(data, _folder, name);
        }

        [Fact]
        public void OnePageCertificateShowsBothMeasurements() {
            ToolCreator(Program.CreateToolData(), "onepage.pdf").CreateCertificate();
            var pages = Pages("onepage.pdf");
            Assert.Single(pages);
            Assert.Contains("TEST CERTIFICATE", pages[0]);
            Assert.Contains("Document 9834 5258 11", pages[0]);
            Assert.Contains("Setup - Hard joint", pages[0]);
            Assert.Contains("Setup - Soft joint", pages[0]);
            Assert.Contains("This test procedure has followed instruction", pages[0]);
            // The pages are joined so that the phrase is searched for across the whole document.
            Assert.DoesNotContain("not found", string.Join("", pages));
        }

        [Fact]
        public void ExtendedCertificateAddsReadingsAndToolInformation() {
            ToolCreator(Program.CreateToolData(), "extended.pdf").CreateCertificateExtended();
            var pages = Pages("extended.pdf");
            // There are three pages: the first page, the readings page and the tool-information
            // page.
            Assert.Equal(3, pages.Length);
            Assert.Contains("Document 9834 5258 12", pages[0]);
            Assert.Contains("Cmk", pages[1]);
            Assert.Contains("39.20", pages[1]);
            Assert.Contains("Tool information", pages[2]);
            Assert.Contains("M-61", pages[2]);
        }

        [Fact]
        public void AnalysisCertificateGivesEachMeasurementAPage() {
            ToolCreator(Program.CreateToolData(), "analysis.pdf").CreateCertificateAnalysis();
            var pages = Pages("analysis.pdf");
            // There is one page for each of the three measurements, after the first page and the
            // tool-information page.
            Assert.Equal(5, pages.Length);
            Assert.Contains("Document 9834 5258 13", pages[0]);
            Assert.Contains("Tool information", pages[1]);
            Assert.Contains("Setup - Hard joint", pages[2]);
            Assert.Contains("Setup - Soft joint", pages[3]);
            Assert.Contains("Setup - Medium joint", pages[4]);
        }

        [Fact]
        public void ServiceCertificateLeavesOutTheDefaultTestText() {
            var data = Program.CreateToolData();
            ToolCreator(data, "service.pdf").CreateCertificateService();
            var pages = Pages("service.pdf");
            Assert.Contains("Document 9834 5258 15", pages[0]);
            Assert.DoesNotContain("This test procedure has followed instruction", pages[0]);
            // The service layout clears TestInfo on the data object itself, so that object no
            // longer holds the default text afterwards.
            Assert.Equal("", data.TestInfo);
        }

        [Theory]
        [InlineData(VerificationResultCode.OK, "All sequences passed specified limits.")]
        [InlineData(VerificationResultCode.NOK, "One or more sequences failed specified limits.")]
        public void VerificationCertificatePassesOnlyOk(VerificationResultCode result, string line) {
            var data = Program.CreateVerificationData();
            data.VerificationMeasurement.VerificationResult = result;
            new VerificationCertificateCreator(data, _folder, "verification.pdf").CreateCertificateVerification();
            var pages = Pages("verification.pdf");
            Assert.Single(pages);
            Assert.Contains("VERIFICATION RESULT", pages[0]);
            Assert.Contains("Document 9834 5258 14", pages[0]);
            Assert.Contains(line, pages[0]);
            // The spaces around the result stop " OK " from matching inside NOK.
            Assert.Contains(" " + result + " ", pages[0]);
        }

        [Fact]
        public void TransducerCertificateListsBothDirections() {
            var certificate = new TransducerCertificate();
            certificate.SetData(Program.CreateTransducerData(), _folder, "transducer.pdf");
            certificate.CreateCertificate();
            var page = Pages("transducer.pdf")[0];
            Assert.Contains("TRANSDUCER TEST REPORT", page);
            Assert.Contains("Document 9834 5258 16", page);
            // "CCW" also contains "CW", so the first "CW" has to come before "CCW". The text
            // between them then holds the CW rows.
            var cw = page.IndexOf("CW", StringComparison.Ordinal);
            var ccw = page.IndexOf("CCW", StringComparison.Ordinal);
            Assert.True(cw >= 0 && ccw > cw);
            Assert.Contains("100.4", page.Substring(cw, ccw - cw));
            Assert.Contains("99.7", page.Substring(ccw));
        }

        [Fact]
        public void ExtendedCertificateFlowsLongReadingsOntoFurtherPages() {
            var data = Program.CreateToolData();
            // The 400 extra readings are added on top of Hard's 12, which pushes the readings
            // table onto more pages.
            for (var i = 0; i < 400; i++) {
                data.Measurement1.AddMeasurementResult(40f, 40f);
            }
            ToolCreator(data, "extended-long.pdf").CreateCertificateExtended();
            var pages = Pages("extended-long.pdf");
            Assert.True(pages.Length > 3);
            Assert.Contains("Tool information", pages[pages.Length - 1]);
        }

        [Fact]
        public void TransducerCertificateFlowsLongTablesOntoFurtherPages() {
            var data = Program.CreateTransducerData();
            for (var i = 0; i < 40; i++) {
                // DiffInPercent is left at its default. Only the reading 512.3 is searched for on
                // the last page.
                data.TransducerVerificationList.Add(new TransducerVerificationItem { AppliedTorque = 500, TorqueReading = 512.3f, DirectionCW = MeasureDirection.CCW });
            }
            var certificate = new TransducerCertificate();
            certificate.SetData(data, _folder, "transducer-long.pdf");
            certificate.CreateCertificate();
            var pages = Pages("transducer-long.pdf");
            Assert.True(pages.Length > 1);
            Assert.Contains("512.3", pages[pages.Length - 1]);
        }
    }
}
