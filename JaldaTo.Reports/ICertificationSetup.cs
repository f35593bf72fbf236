/*
 * Declares the COM contract for certification setup values; every member is a read-write property,
 * so COM clients configure a setup field by field after creating it.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports
{
    [Guid("5DFE72A4-3A0A-4816-A0CD-B0C50E908AAD"), ComVisible(true)]
    public interface ICertificationSetup
    {
        DeviationCalulation DeviationCalc { get; set; }

        float Target { get; set; }

        int Speed { get; set; }

        int Count { get; set; }

        TorqueUnit Unit { get; set; }

        float Tolerance { get; set; }

        string Joint { get; set; }

        float ScatterLimit { get; set; }

        float DeviationLimit { get; set; }

        float CmkLimit { get; set; }
    }
}
