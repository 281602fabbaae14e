/*
 * Export field "personalnumber" that renders PersonalNumber with its parameterless ToString, so
 * the field's format string and culture have no effect on the output.
 */
using System.Globalization;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public class PersonnelNumberField : WageDataExportFieldBase
    {
        public override string ExportFieldId
        {
            get { return "personalnumber"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.PersonnelNumberField_DisplayName; }
        }

        public override string GetValue(BsoLohnartDaten data, string format, CultureInfo culture)
        {
            return data.PersonalNumber.ToString();
        }
    }
}
