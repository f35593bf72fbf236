/*
 * Stores one verification point of a transducer check: the applied torque, reading, load, weight
 * and meter values set by the caller.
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
	public class TransducerVerificationItem : ITransducerVerification
	{

		#region Properties

		public float AppliedTorque
		{
			get; set;
		}

		public float TorqueReading
		{
			get; set;
		}

		/// <summary>
		/// Computed on each read rather than stored; for example, a reading of 10.2 and an applied
		/// torque of 10.0 give about 0.2. DeviationInTorquePercent is set separately and is not
		/// derived from this value.
		/// </summary>
		public float DeviationInTorque
		{
			get { return TorqueReading - AppliedTorque; }
		}

		public float DeviationInTorquePercent
		{
			get; set;
		}

		public float LoadPercent
		{
			get; set;
		}

		public int Weight
		{
			get; set;
		}

		public float DMMReading
		{
			get; set;
		}

		public float DiffInPercent
		{
			get; set;
		}

		public MeasureDirection DirectionCW
		{
			get; set;
		}


		#endregion

	}

}
