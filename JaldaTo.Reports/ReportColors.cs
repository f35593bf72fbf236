/*
 * Holds two shared MigraDoc colours for preset-value backgrounds and extended table headers. They
 * are public static fields, so reassigning one changes every later use.
 */
using MigraDoc.DocumentObjectModel;
using MigraDoc.DocumentObjectModel.IO;
using MigraDoc.DocumentObjectModel.Shapes;
using MigraDoc.DocumentObjectModel.Shapes.Charts;
using MigraDoc.DocumentObjectModel.Tables;
using PdfSharp.Drawing;

namespace JaldaTo.Reports
{
    public class ReportColors
    {
        public static Color PreSetValuesBackground = Colors.AliceBlue;
        public static Color ExtendedTablesHeader = Colors.LightGray;


    }
}
