/*
 * Export field "validityperiod" that passes the format string to ValidityPeriod.ToString; the
 * culture argument is not passed on, so only the format shapes the text.
 */
using System.Globalization;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public class ValidityPeriodField : WageDataExportFieldBase
    {
        public override string ExportFieldId
        {
            get { return "validityperiod"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.ValidityPeriodField_DisplayName; }
        }

        public override string GetValue(BsoLohnartDaten data, string format, CultureInfo culture)
        {
            return data.ValidityPeriod.ToString(format);
        }
    }
}
