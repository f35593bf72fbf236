/*
 * SetData supplies the data, path and name, since CreateCertificate takes no parameters.
 */
namespace JaldaTo.Reports
{
    public interface ITransducerCertificate
    {
        void SetData(ITransducerCertificationData AData, string AReportPath, string AReportName);

        void CreateCertificate();
    }
}
