using System;
using System.IO;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Export
{
    public static class PlanExportExtensions
    {
        /// <summary>
        /// The folder the export writes to: its path with environment variables expanded, made absolute; the temp
        /// folder when none is set.
        /// </summary>
        public static string GetResolvedExportPath(this IPlanExport export)
        {
            var path = string.IsNullOrWhiteSpace(export.ExportPfad) ? Path.GetTempPath() : Environment.ExpandEnvironmentVariables(export.ExportPfad.Trim());
            return Path.GetFullPath(path);
        }
    }
}
