/*
 * Holds the settings for a wage data export: profile, departments, period and a target path whose
 * environment variables are expanded only when GetExportFolder builds the DirectoryInfo.
 */
using System;
using System.IO;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export
{
    public class ExportWageDataConfiguration
    {
        public ts_DataWageDataExportProfile ExportProfile { get; set; }
        public ts_DataDepartment[] ExportedDepartments { get; set; }
        public string ExportPath { get; set; }
        public PeriodMonth ExportedPeriod { get; set; }

        public DirectoryInfo GetExportFolder()
        {
            return new DirectoryInfo(Environment.ExpandEnvironmentVariables(ExportPath));
        }
    }
}
