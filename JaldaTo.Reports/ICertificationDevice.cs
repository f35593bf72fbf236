/*
 * Declares the COM contract for one certified device: model, serial, version and calibration date,
 * all readable and writable.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports
{
    [Guid("2F07780D-C1AF-4707-9F8D-8631C055E777"), ComVisible(true)]
    public interface ICertificationDevice
    {
        string Model { get; set; }

        string Serial { get; set; }

        string Version { get; set; }

        DateTime Calibrated { get; set; }
    }
}
