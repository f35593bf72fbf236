/*
 * Maps each TorqueUnit value to the short label printed in reports, using a switch with one case
 * per named member. Compound labels use dotted forms such as in.lbf and gf.cm.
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
    public static class TorqueUnitExtensions
    {
      /// <summary>
      /// A value outside the listed members, such as an integer cast to TorqueUnit, falls to the
      /// default case and yields an empty string. Invalid yields the literal text Invalid.
      /// </summary>
      public static string AsString(this TorqueUnit ATorqueUnit) {
        switch ( ATorqueUnit ) {
          case TorqueUnit.mNm:
            return "mNm";
          case TorqueUnit.cNm:
            return "cNm";
          case TorqueUnit.Nm:
            return "Nm";
          case TorqueUnit.mN:
            return "mN";
          case TorqueUnit.N:
            return "N";
          case TorqueUnit.kN:
            return "kN";
          case TorqueUnit.inlbf:
            return "in.lbf";
          case TorqueUnit.lbf:
            return "lbf";
          case TorqueUnit.inozf:
            return "in.ozf";
          case TorqueUnit.gcm:
            return "gf.cm";
          case TorqueUnit.kgm:
            return "kgf.m";
          case TorqueUnit.ftlbf:
            return "ft.lbf";
          case TorqueUnit.ozf:
            return "ozf";
          case TorqueUnit.kgf:
            return "kgf";
          case TorqueUnit.gf:
            return "gf";
          case TorqueUnit.Invalid:
            return "Invalid";
          default:
            return "";
        }
      }
    }
		
}
