/*
 * Adds transducer-report captions, table headings and a certification sentence as read-only static
 * properties, each returning a fixed literal on every call. Because the class derives from
 * ReportTexts, the inherited static texts can also be read through this class name.
 */
using System.Runtime.CompilerServices;

using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace JaldaTo.Reports
{
	/// <summary>
	/// Static captions and column headings for transducer reports, beside those of ReportTexts.
	/// </summary>
	public class TransducerReportTexts : ReportTexts
	{

    static public string TransCaption
    {
        get { return "TRANSDUCER TEST REPORT"; }
    }
		
    static public string TransCaptionProd
    { 
        get { return "TRANSDUCER TEST CERTIFICATE"; }
    }

		static public string TransCaptionTELLENOR
		{
			get { return "CALIBRATION REPORT"; }
		}

		static public string FooterTexTELLENOR
		{
			get { return "Atlas Brabetra TELLENOR"; }
		}

		static public string Voltmeter
		{
			get { return "Voltmeter"; }
		}

		static public string Measured
		{
			get { return "Measured"; }
		}

		static public string Clockwise
		{
			get { return "CW"; }
		}

		/// <summary>
		/// Returns the same CCW text as CounterClockwise, so either name gives identical output.
		/// </summary>
		static public string CouinterClockwise
		{
			get { return "CCW"; }
		}

		static public string Load
		{
			get { return "Load"; }
		}

		static public string CounterClockwise
		{
			get { return "CCW"; }
		}

		static public string Manufactor
		{
			get { return "Manufactor"; }
		}

		static public string Model
		{
			get { return "Model"; }
		}

		static public string Capacity
		{
			// The unit in this heading is fixed text and does not follow any TorqueUnit set on the
			// data.
			get { return "Capacity (cNm)"; }
		}

		static public string ZeroCell
		{
			get { return "Zero Cell Value (pts,)"; }
		}

		static public string AppliedTorque
		{
			get { return "Applied torque"; }
		}

		static public string Readings
		{
			get { return "Readings"; }
		}

		static public string Operator
		{
			get { return "Operator"; }
		}

		/// <summary>
		/// This is a composite format string where index 0 takes the tolerance with N1. For
		/// example, 2 becomes ±2.0% and 1.5 becomes ±1.5%, with the decimal separator taken from
		/// the formatting culture.
		/// </summary>
		static public string CertifiedAccuracy
		{
			get { return "Certified to be within accuracy of ±{0:N1}% rated torque"; }
		}

	}

}
