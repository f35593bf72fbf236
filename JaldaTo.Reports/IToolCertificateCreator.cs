/*
 * Declares a COM-visible contract that builds certificate variants from CertificationValues and
 * then prints or views them, with the output placed by ReportPath and ReportName.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports {
    [Guid("FE92D9F8-0D04-4E28-85F7-8B981B5D54A1")]
    [ComVisible(true)]
    public interface IToolCertificateCreator {
        void CreateCertificateExtended();
        void CreateCertificate();
        void CreateCertificateAnalysis();
        void CreateCertificateService();
        void PrintCertificate();
        void ViewCertificate();
        ICertificationData CertificationValues { get; set; }
        string ReportPath { get; set; }
        /// <summary>
        /// Read-only, while ReportPath and ReportName are settable.
        /// </summary>
        string ReportFullPath { get; }

        string ReportName { get; set; }
    }



}
