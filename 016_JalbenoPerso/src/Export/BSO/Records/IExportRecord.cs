/*
 * An export record holding a list of fields and producing its output string.
 */
using System.Collections.Generic;
using Jalbeno.Perso.Export.BSO.Fields;

namespace Jalbeno.Perso.Export.BSO.Records
{
    public interface IExportRecord
    {
        IList<IExportField> Fields { get; }
        string GetExportOutput();
    }
}
