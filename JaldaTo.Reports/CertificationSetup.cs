/*
 * Stores the parameters of a certification run: target, tolerance, speed, count, joint, torque
 * unit and three limits (scatter, deviation and Cmk), plus an enum choosing how deviation is
 * referenced, all exposed to COM. The setup object only holds values; nothing here checks ranges
 * or derives one value from another.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports
{
    /// <summary>
    /// TargetReference has the value 0 and ToolReference 1, and a new CertificationSetup starts at
    /// TargetReference; reordering the members would change both.
    /// </summary>
    [Guid("D1EC9BC9-E167-4475-B505-C9536427174D"), ComVisible(true)]
    public enum DeviationCalulation
    {
        TargetReference,
        ToolReference
    }

    [ClassInterface(ClassInterfaceType.None), Guid("9085512C-15CA-43BD-BD5E-DBC8965C135A")]
    public class CertificationSetup : ICertificationSetup
    {
        private DeviationCalulation _deviationCalc;

        public DeviationCalulation DeviationCalc
        {
            get { return _deviationCalc; }
            set { _deviationCalc = value; }
        }

        #region private fields

        float target;
        float tolerance;
        float scatterLimit;
        float deviationLimit;
        float cmkLimit;
        int speed;
        int count;
        string joint;
        TorqueUnit unit;

        #endregion

        #region construction

        /// <summary>
        /// Leaves every field at its default: numbers 0, Joint null, DeviationCalc TargetReference
        /// and Unit the default value of TorqueUnit.
        /// </summary>
        public CertificationSetup()
        {
        }

        /// <summary>
        /// Sets only the deviation mode and the three limits; target, tolerance, speed, count,
        /// joint and unit stay at their defaults until set through the properties.
        /// </summary>
        public CertificationSetup(DeviationCalulation ADeviationCalc, float AScatterLimit, float ADeviationLimit, float ACmkLimit)
        {
            _deviationCalc = ADeviationCalc;
            scatterLimit = AScatterLimit;
            deviationLimit = ADeviationLimit;
            cmkLimit = ACmkLimit;
        }

        public float Target
        {
            get
            {
                return target;
            }
            set
            {
                target = value;
            }
        }

        public int Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }

        public TorqueUnit Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }

        public float Tolerance
        {
            get
            {
                return tolerance;
            }
            set
            {
                tolerance = value;
            }
        }

        public string Joint
        {
            get
            {
                return joint;
            }
            set
            {
                joint = value;
            }
        }

        public float ScatterLimit
        {
            get
            {
                return scatterLimit;
            }
            set
            {
                scatterLimit = value;
            }
        }

        public float DeviationLimit
        {
            get
            {
                return deviationLimit;
            }
            set
            {
                deviationLimit = value;
            }
        }

        public float CmkLimit
        {
            get
            {
                return cmkLimit;
            }
            set
            {
                cmkLimit = value;
            }
        }

        #endregion

    }
}
