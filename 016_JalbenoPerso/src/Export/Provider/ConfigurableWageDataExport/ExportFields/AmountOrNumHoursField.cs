/*
 * Export field "amountornumhours" that writes Amount when it is above zero and NumHours otherwise,
 * using the given format and culture. Example: Amount 0 and NumHours 7.5 gives the formatted 7.5.
 */
using System.Globalization;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public class AmountOrNumHoursField : WageDataExportFieldBase
    {
        public override string ExportFieldId
        {
            get { return "amountornumhours"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.AmountOrNumHoursField_DisplayName; }
        }

        public override string GetValue(BsoLohnartDaten data, string format, CultureInfo culture)
        {
            return (data.Amount > 0 ? data.Amount : data.NumHours).ToString(format, culture);
        }
    }
}
