/*
 * Builds an export file name from the profile name, plus the department name when exactly one
 * department is exported, plus the start month's name and year, then passes it through
 * ts_FileTools.GetSafeFileName.
 */
using System.Linq;
using System.Text;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Export
{
    public static class ExportTools
    {
        public static string GetPrettyFileName(ExportWageDataConfiguration configuration, string extension)
        {
            StringBuilder builder = new StringBuilder(255);
            builder.Append(configuration.ExportProfile.Name);
            if (configuration.ExportedDepartments.Length == 1)
            {
                var department = configuration.ExportedDepartments[0];
                builder.Append("_").Append(department.Name);
            }

            builder.Append("_").Append(configuration.ExportedPeriod.Start.GetMonthName())
                   .Append(configuration.ExportedPeriod.Start.Year);

            // The extension is appended with no separator, so it must bring its own leading dot.
            builder.Append(extension);
            return ts_FileTools.GetSafeFileName(builder.ToString());
        }
    }
}
