/*
 * Holds the data for one transducer certification: article and torque range, the service centre
 * address fields, the devices involved, the calibration date and the list of verification points.
 * Callers set the properties directly, and the constructor's only work is to create the empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Tables;
using MigraDoc.Rendering;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace JaldaTo.Reports
{
	public class TransducerCertificationData : ITransducerCertificationData
	{


		#region Constructors

		public TransducerCertificationData()
		{
			TransducerVerificationList = new List<ITransducerVerification>();
		}

		#endregion


		#region Publish properties

		public string	ArticleNo
		{ get; set; }

		public int	MaxTorque
		{ get; set; }

		public string TorqueUnit
		{ get; set; }

		public float AllowedDiff
		{ get; set; }

		public string	TestInfo     
		{ get; set; }

		public string ServiceCenterAddressName
		{ get; set; }

		public string ServiceCenterAddressStreet
		{ get; set; }

		public string ServiceCenterAddressCity
		{ get; set; }

		public string ServiceCenterAddressPhone
		{ get; set; }

		public string ServiceCenterAddressZipCode
		{ get; set; }

		public string ServiceCenterAddressCountry
		{ get; set; }

		public string ServiceCenterAddressUrl
		{ get; set; }

		public CertificationDevice DigitalVoltmeter
		{ get; set; }
		 
		public CertificationDevice ReferenceDevice 
		{ get; set; }
		
		public CertificationDevice Transducer
		{ get; set; }
		 
		public DateTime CalibrationDate 
		{ get; set; }

	
		/// <summary>
		/// The setter is private, so callers fill the list created in the constructor rather than
		/// replacing it. The list starts empty and is never null after construction.
		/// </summary>
		public List<ITransducerVerification> TransducerVerificationList
		{
			get; private set;
		}

		#endregion

	}

}
