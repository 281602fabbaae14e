/*
 * Bundles the export provider, departments, target file name and month that a file export needs.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export
{
    public class ExportDataToFileConfiguration
    {
        public IWageDataExportProvider Exporter;
        public ts_DataDepartment[] Departments;
        public string FileName;
        public YearMonth Period;
    }
}
