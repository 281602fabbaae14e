/*
 * Export field "infotype" that returns the record's Infotype text unchanged; the format and
 * culture arguments are not used, so formatting settings do not change it.
 */
using System.Globalization;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public class InfoTypeField : WageDataExportFieldBase
    {
        public override string ExportFieldId
        {
            get { return "infotype"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.InfoTypeField_DisplayName; }
        }

        public override string GetValue(BsoLohnartDaten data, string format, CultureInfo culture)
        {
            return data.Infotype;
        }
    }
}
