/*
 * Declares COM-visible units numbered from zero in order, mNm 0 to gf 14, with Invalid fixed at
 * -1.
 */
using System;
using System.Runtime.InteropServices;

namespace JaldaTo.Reports {
    [Guid("DC3B3CE5-F765-4173-9EA8-89E1AC78B997")]
    [ComVisible(true)]
    public enum TorqueUnit { mNm, cNm, Nm, mN, N, kN, inlbf, lbf, inozf, gcm, kgm, ftlbf, ozf, kgf, gf, Invalid = -1 };
}
