/*
 * Export field with id "amount" that formats the record's Amount with the format string and
 * culture supplied by the caller.
 */
using System.Globalization;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public class AmountField : WageDataExportFieldBase
    {
        public override string ExportFieldId
        {
            get { return "amount"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.AmountField_DisplayName; }
        }

        /// <summary>
        /// The culture decides the decimal separator; for example, 12.5 written with "F2" in a
        /// German culture becomes "12,50".
        /// </summary>
        public override string GetValue(BsoLohnartDaten data, string format, CultureInfo culture)
        {
            return data.Amount.ToString(format, culture);
        }
    }
}
