/*
 * Lists the two directions, CW and CCW, stored in DirectionCW.
 */
namespace JaldaTo.Reports
{
    public enum MeasureDirection
    {
        CW,
        CCW
    }
}
