/*
 * Checks that CreateCertificate refuses incomplete input by throwing a plain Exception whose
 * message names what is missing: an unset calibration date, a measurement with fewer than two
 * readings, an empty report name or an empty report path.
 */
using System;
using System.IO;
using JaldaTo.Reports;
using Xunit;

namespace JaldaTo.Reports.Tests {
    public class CertificateCheckTests {
        /// <summary>
        /// Gives each of the two measurements two readings, the smallest count that passes.
        /// </summary>
        private static CertificationData FilledData() {
            var data = new CertificationData { CalibrationDate = new DateTime(2026, 12, 1) };
            for (var i = 0; i < 2; i++) {
                data.Measurement1.AddMeasurementResult(10f + i, 10f);
                data.Measurement2.AddMeasurementResult(20f + i, 20f);
            }
            return data;
        }

        /// <summary>
        /// Assert.Throws needs the exact type Exception, not a subclass. The ?? operator replaces
        /// only a null path with the temp folder, so an empty string is passed through.
        /// </summary>
        private static string FailureOf(CertificationData data, string name = "check.pdf", string path = null) {
            var creator = new ToolCertificateCreator(data, path ?? Path.GetTempPath(), name);
            return Assert.Throws<Exception>(() => creator.CreateCertificate()).Message;
        }

        [Fact]
        public void NoCalibrationDateStopsTheCertificate() {
            var data = FilledData();
            // DateTime.MinValue counts as an unset date.
            data.CalibrationDate = DateTime.MinValue;
            Assert.Equal("CertificationData.CalibrationDate not set", FailureOf(data));
        }

        [Fact]
        public void FewerThanTwoReadingsStopTheCertificate() {
            var data = new CertificationData { CalibrationDate = new DateTime(2026, 12, 1) };
            data.Measurement1.AddMeasurementResult(10f, 10f);
            data.Measurement1.AddMeasurementResult(11f, 10f);
            data.Measurement2.AddMeasurementResult(20f, 20f);
            // Measurement1 has two readings and Measurement2 only one, so the message names
            // Measurement2.
            Assert.Equal("Minimum of 2 must be set for Measurement2", FailureOf(data));
        }

        [Fact]
        public void EmptyReportNameStopsTheCertificate() {
            Assert.Equal("ReportName not set", FailureOf(FilledData(), string.Empty));
        }

        [Fact]
        public void EmptyReportPathStopsTheCertificate() {
            Assert.Equal("ReportPath not set", FailureOf(FilledData(), "check.pdf", string.Empty));
        }
    }
}
