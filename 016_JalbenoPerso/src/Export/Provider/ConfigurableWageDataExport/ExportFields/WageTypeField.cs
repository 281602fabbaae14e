/*
 * Export field "wagetype" that returns the record's WageType unchanged; the format and culture
 * arguments are not used, so formatting settings do not change it.
 */
using System.Globalization;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public class WageTypeField : WageDataExportFieldBase
    {
        public override string ExportFieldId
        {
            get { return "wagetype"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.WageTypeField_DisplayName; }
        }
        public override string GetValue(BsoLohnartDaten data, string format, CultureInfo culture)
        {
            return data.WageType;
        }
    }
}
