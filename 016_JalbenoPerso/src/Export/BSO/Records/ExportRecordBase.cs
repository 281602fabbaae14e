/*
 * Joins the values of a record's Fields, in list order, into one line. A semicolon follows every
 * value, including the last one, and field names are never written.
 */
using System.Collections.Generic;
using System.Text;
using Jalbeno.Perso.Export.BSO.Fields;

namespace Jalbeno.Perso.Export.BSO.Records
{
    public abstract class ExportRecordBase : IExportRecord
    {
        public abstract IList<IExportField> Fields { get; }
        public string GetExportOutput()
        {
            // 255 is only the starting capacity, so longer lines still build.
            StringBuilder stringBuilder = new StringBuilder(255);
            foreach (var item in Fields)
            {
                stringBuilder.Append(item.Value);
                stringBuilder.Append(";");
            }
        
            return stringBuilder.ToString();
        }
    }
}
