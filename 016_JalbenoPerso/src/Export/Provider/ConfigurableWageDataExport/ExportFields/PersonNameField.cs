/*
 * Export field "personname" that returns the record's PersonName unchanged; the format and culture
 * arguments are not used, so formatting settings do not apply.
 */
using System.Globalization;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public class PersonNameField : WageDataExportFieldBase
    {
        public override string ExportFieldId
        {
            get { return "personname"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.PersonNameField_DisplayName; }
        }

        public override string GetValue(BsoLohnartDaten data, string format, CultureInfo culture)
        {
            return data.PersonName;
        }
    }
}
