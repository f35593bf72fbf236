/*
 * Builds sample data for the tool, verification and transducer certificates and writes each
 * certificate into the one folder given as the argument, printing every output path. Main reuses
 * one ToolCertificateCreator for four layouts and changes ReportName before each create call. The
 * public Create...Data methods also feed the certificate tests, which look for the exact values
 * set here.
 */
using System;
using System.IO;
using JaldaTo.Reports;
using JaldaTo.Reports.TTReports;

namespace JaldaTo.Reports.Example {
    /// <summary>
    /// Plays the calling program: fills the data classes and writes every certificate into the
    /// folder named on the command line.
    /// </summary>
    public static class Program {
        public static int Main(string[] args) {
            // Exactly one argument is accepted. Any other count prints the usage line to standard
            // error and exits with code 1.
            if (args.Length != 1) {
                Console.Error.WriteLine("usage: Example <folder>");
                return 1;
            }
            // GetFullPath makes a relative argument absolute. CreateDirectory also makes any
            // missing parents and does nothing when the folder already exists.
            var folder = Path.GetFullPath(args[0]);
            Directory.CreateDirectory(folder);

            var tool = new ToolCertificateCreator(CreateToolData(), folder, "onepage.pdf");
            tool.CreateCertificate();
            Console.WriteLine(Path.Combine(folder, tool.ReportName));
            // The printed path reads the same ReportName property, so each line shows the name in
            // use for that call.
            tool.ReportName = "extended.pdf";
            tool.CreateCertificateExtended();
            Console.WriteLine(Path.Combine(folder, tool.ReportName));
            tool.ReportName = "analysis.pdf";
            tool.CreateCertificateAnalysis();
            Console.WriteLine(Path.Combine(folder, tool.ReportName));
            tool.ReportName = "service.pdf";
            tool.CreateCertificateService();
            Console.WriteLine(Path.Combine(folder, tool.ReportName));

            var verification = new VerificationCertificateCreator(CreateVerificationData(), folder, "verification.pdf");
            verification.CreateCertificateVerification();
            Console.WriteLine(Path.Combine(folder, verification.ReportName));

            // This creator takes its data, folder and name through SetData instead of a
            // constructor. SetData is therefore called before CreateCertificate.
            var transducer = new TransducerCertificate();
            transducer.SetData(CreateTransducerData(), folder, "transducer.pdf");
            transducer.CreateCertificate();
            Console.WriteLine(Path.Combine(folder, "transducer.pdf"));
            return 0;
        }

        /// <summary>
        /// The constructor already holds two measurements. FillMeasurement fills both of them, and
        /// CreateAddMeasurement appends a third.
        /// </summary>
        public static CertificationData CreateToolData() {
            var data = new CertificationData {
                CalibrationDate = new DateTime(2026, 12, 1),
                DUTCustomerId = "CUST-0042",
                CustomerInfoRow1 = "Nordic Assembly AB",
                CustomerInfoRow2 = "Line 3",
                CustomerInfoRow3 = "Order 7781",
            };
            FillAddress(data);
            FillDevice(data.Tool, "ETV ST61", "A1234", "1.2");
            FillDevice(data.Controller, "Power Focus 6000", "C5678", "3.4");
            FillDevice(data.ReferenceDevice, "STa 6000", "R9012", "2.0");
            FillDevice(data.Transducer, "IRTT 50", "T3456", "1.0");
            // The tool-information page of the extended certificate is checked for this info
            // value.
            data.Measurement1.AddInfo("Motor", "M-61");
            FillMeasurement(data.Measurement1, "Hard", 40f, 12);
            FillMeasurement(data.Measurement2, "Soft", 20f, 10);
            // The analysis test expects this third measurement to get its own page.
            FillMeasurement(data.CreateAddMeasurement(), "Medium", 30f, 10);
            return data;
        }

        public static TTCertificationData CreateVerificationData() {
            var data = new TTCertificationData { CalibrationDate = new DateTime(2026, 12, 1) };
            FillAddress(data);
            FillDevice(data.Tool, "TT 100", "TT-0001", "1.0");
            FillDevice(data.Controller, "TT controller", "TC-0002", "2.1");
            FillDevice(data.ReferenceDevice, "Leak master", "LM-0003", "1.5");
            FillDevice(data.Transducer, "PT 10", "PT-0004", "1.1");
            var measurement = data.VerificationMeasurement;
            // The test changes only VerificationResult. The joint name stays empty.
            measurement.TTSetup.VerifictionType = VerificationMode.Verification;
            measurement.TTSetup.NOKCountLimit = 2;
            measurement.NOKCount = 0;
            measurement.VerificationResult = VerificationResultCode.OK;
            FillMeasurement(measurement, "", 25f, 10);
            return data;
        }

        public static TransducerCertificationData CreateTransducerData() {
            // This type takes the zip code, country and web address, and its devices are created
            // here before FillDevice fills them.
            var data = new TransducerCertificationData {
                ArticleNo = "4220 1234 00",
                MaxTorque = 500,
                TorqueUnit = TorqueUnit.cNm.AsString(),
                AllowedDiff = 0.5f,
                TestInfo = ReportTexts.TestInfoDefault,
                ServiceCenterAddressName = "ObriTia Service Center",
                ServiceCenterAddressStreet = "Verkstadsgatan 5",
                ServiceCenterAddressCity = "Stockholm",
                ServiceCenterAddressPhone = "+46 8 123 456",
                ServiceCenterAddressZipCode = "111 22",
                ServiceCenterAddressCountry = "Sweden",
                ServiceCenterAddressUrl = ReportTexts.ACWebAddress,
                DigitalVoltmeter = new CertificationDevice(),
                ReferenceDevice = new CertificationDevice(),
                Transducer = new CertificationDevice(),
                CalibrationDate = new DateTime(2026, 12, 1),
            };
            FillDevice(data.Transducer, "IRTT 500", "T7788", "1.0");
            FillDevice(data.DigitalVoltmeter, "Fluke 8846A", "V1122", "1.3");
            FillDevice(data.ReferenceDevice, "Dead weight 500", "W3344", "1.0");
            // Worked example: CW load 1 gives applied 100 and reading 100 + 0.4 = 100.4, a diff of
            // 0.4 percent. CCW load 1 gives 100 - 0.3 = 99.7. LoadPercent runs 20 to 100, and the
            // tests look for 100.4 and 99.7.
            foreach (var direction in new[] { MeasureDirection.CW, MeasureDirection.CCW }) {
                for (var load = 1; load <= 5; load++) {
                    var applied = load * 100f;
                    var reading = applied + (direction == MeasureDirection.CW ? 0.4f : -0.3f) * load;
                    data.TransducerVerificationList.Add(new TransducerVerificationItem {
                        AppliedTorque = applied,
                        TorqueReading = reading,
                        DiffInPercent = (reading - applied) / applied * 100,
                        LoadPercent = load * 20,
                        DirectionCW = direction,
                    });
                }
            }
            return data;
        }

        /// <summary>
        /// Sets only the four lines that ServiceCenterAddress lists. The city line carries the
        /// postal code in front of the city.
        /// </summary>
        private static void FillAddress(ICertificationData data) {
            data.ServiceCenterAddressName = "ObriTia Service Center";
            data.ServiceCenterAddressStreet = "Verkstadsgatan 5";
            data.ServiceCenterAddressCity = "111 22 Stockholm";
            data.ServiceCenterAddressPhone = "+46 8 123 456";
        }

        private static void FillDevice(CertificationDevice device, string model, string serial, string version) {
            device.Model = model;
            device.Serial = serial;
            device.Version = version;
            // Every device gets the same fixed calibration date.
            device.Calibrated = new DateTime(2026, 6, 1);
        }

        /// <summary>
        /// Adds readings that scatter around the target and the setup and results they give.
        /// </summary>
        private static void FillMeasurement(IMeasurement measurement, string joint, float target, int count) {
            var setup = measurement.Setup;
            setup.Target = target;
            setup.Speed = 300;
            setup.Count = count;
            setup.Unit = TorqueUnit.Nm;
            setup.Tolerance = 10;
            setup.Joint = joint;
            setup.ScatterLimit = 5;
            setup.DeviationLimit = 3;
            setup.CmkLimit = 1.67f;
            float refSum = 0, ctrlSum = 0;
            for (var i = 0; i < count; i++) {
                // For i = 0..4, (i*7)%5 cycles through 0, 2, 4, 1, 3, which gives offsets of -2,
                // 0, 2, -1 and 1 percent. At target 40, i = 0 gives 40 * 0.98 = 39.2, which the
                // extended test finds as 39.20.
                var reference = target * (1 + ((i * 7) % 5 - 2) / 100f);
                // The controller value always reads 0.5 percent above the reference.
                var controller = reference * 1.005f;
                measurement.AddMeasurementResult(reference, controller);
                refSum += reference;
                ctrlSum += controller;
            }
            // Averages over count. A count of 0 would give 0/0, which is NaN in float.
            measurement.ReferenceValueAvg = refSum / count;
            measurement.ControllerValueAvg = ctrlSum / count;
            // AngleAvg, Scatter and Cmk are fixed and are not worked out from the readings.
            measurement.AngleAvg = 720;
            measurement.Scatter = 2.1f;
            // Deviation is a percentage of the target. For Hard's 12 readings, the first ten
            // cancel and the last two add -2 and 0, so the average is 40 * (1 - 0.02/12) ≈ 39.933
            // and the deviation is about -0.17 percent.
            measurement.Deviation = (measurement.ReferenceValueAvg - target) / target * 100;
            measurement.Cmk = 2.3f;
        }
    }
}
