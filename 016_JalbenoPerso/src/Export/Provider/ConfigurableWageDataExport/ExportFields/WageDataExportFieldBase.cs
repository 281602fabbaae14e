/*
 * Base for the wage-data export fields. Subclasses supply a fixed id, a display name from
 * resources and a string value per record, and ToString returns the display name, so any code that
 * prints a field shows that name.
 */
using Jalbeno.Core.Export;
using Jalbeno.Perso.Export.BSO;
using System.Globalization;
namespace Jalbeno.Perso.Export.Provider.ConfigurableWageDataExport.ExportFields
{
    public abstract class WageDataExportFieldBase : IExportField<BsoLohnartDaten>
    {
        public abstract string ExportFieldId { get; }
        public abstract string DisplayName { get; }
        public abstract string GetValue(BsoLohnartDaten data, string format, CultureInfo culture);

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
