namespace JaldaTo.Reports {
    /// <summary>
    /// The measurements that CertificationDataMT holds and adds.
    /// </summary>
    public class ListedMeasurement : Measurement {
    }

    public class ListedMeasurementMT : Measurement {
    }
}
