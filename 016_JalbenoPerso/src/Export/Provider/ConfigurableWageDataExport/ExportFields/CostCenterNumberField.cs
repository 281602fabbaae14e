/*
 * Export field "costcenternumber" that returns the record's CostCenterNumber text as it is; the
 * format and culture arguments are not used, so formatting settings have no effect on it.
 */
using System.Globalization;
using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public class CostCenterNumberField : WageDataExportFieldBase
    {
        public override string ExportFieldId
        {
            get { return "costcenternumber"; }
        }

        public override string DisplayName
        {
            get { return Properties.Resources.CostCenterNumberField_DisplayName; }
        }

        public override string GetValue(BsoLohnartDaten data, string format, CultureInfo culture)
        {
            return data.CostCenterNumber;
        }
    }
}
