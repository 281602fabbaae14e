/*
 * Export field "numhours" that formats the record's NumHours with the format string and culture
 * supplied by the caller, so separators and digits follow them.
 */
using System.Globalization;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public class NumHoursField : WageDataExportFieldBase
    {
        public override string ExportFieldId
        {
            get { return "numhours"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.NumHoursField_DisplayName; }
        }

        public override string GetValue(BsoLohnartDaten data, string format, CultureInfo culture)
        {
            return data.NumHours.ToString(format, culture);
        }
    }
}
