/*
 * Declares one verification row: applied torque against the reading, deviations, load, weight,
 * meter reading and direction.
 */
namespace JaldaTo.Reports
{
    public interface ITransducerVerification
    {
        float AppliedTorque { get; set; }
        float TorqueReading { get; set; }
        /// <summary>
        /// Has no setter, unlike DeviationInTorquePercent.
        /// </summary>
        float DeviationInTorque { get; }

        float DeviationInTorquePercent { get; set; }

        float LoadPercent { get; set; }

        int Weight { get; set; }

        float DMMReading { get; set; }
        float DiffInPercent { get; set; }
        /// <summary>
        /// Despite the name, holds either CW or CCW.
        /// </summary>
        MeasureDirection DirectionCW { get; set; }
    }
}
