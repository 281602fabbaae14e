/*
 * Exposes PersonReportData to the field converter under the prefix report.. Plain fields turn the
 * totals, the calculation flag and the sorting into text. Sub-converters cover the period, the
 * production and the role bonus groups. Both lookup tables are built once in the static
 * constructor, shared by every instance, and keyed without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Plan
{
    public class PersonReportDataConverter : ConverterBase<PersonReportData>
    {
        private static readonly Dictionary<String, IConverterField>                              ConverterFieldDictionary;
        private static readonly Dictionary<String, Func<PersonReportData, IConverter>>           SubConverterDictionary;

        static PersonReportDataConverter()
        {
            // ToDictionary keys the fields by name, so two fields with the same name would throw
            // when the type is first used; lookups ignore case, e.g. BONUSVALUESUM finds
            // bonusValueSum.
            ConverterFieldDictionary = new IConverterField[]
                                       {
                                           new DynamicNumberConverterField<PersonReportData>("bonusValueSum"      , report => report.BonusSumTotal + report.SalesTaxSumTotal, "N2"),
                                           new DynamicNumberConverterField<PersonReportData>("salesTaxValueSum"   , report => report.SalesTaxSumTotal                                , "N2"),
                                           new DynamicNumberConverterField<PersonReportData>("netBonusValueSum"   , report => report.BonusSumTotal                                   , "N2"),
                                           new DynamicNumberConverterField<PersonReportData>("dayFeeSum"          , report => report.DayFeeSumTotal                                   , "N2"),
                                           new DynamicConverterField<PersonReportData>("isCalculation", (report, setting) => report.IsCalculation ? "1" : "0"),
                                           new DynamicConverterField<PersonReportData>("sorting"      , (report, setting) => report.Sorting.ConvertToString()),
                                           new DynamicConverterField<PersonReportData>("sortingValue" , (report, setting) => report.Sorting.ToString("d"))
                                       }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            // Each key ends with a dot, and each function gets the current report, which may be
            // null.
            SubConverterDictionary = new Dictionary<String, Func<PersonReportData, IConverter>>(StringComparer.OrdinalIgnoreCase)
                                     {
                                         { "period."       , GetPeriodConverter },
                                         { "production."   , GetProductionConverter },
                                         { "roleBonusGroups.", GetRoleBonusGroupConverter }
                                     };
        }

        private static IConverter GetRoleBonusGroupConverter(PersonReportData report)
        {
            // The cast selects the single-group constructor for the null case, while a report
            // hands over its whole Data list.
            return report == null ? new RoleBonusGroupConverter((RoleBonusGroup)null) : new RoleBonusGroupConverter(report.Data);
        }

        private static IConverter GetPeriodConverter([CanBeNull] PersonReportData report)
        {
            // Without a report the period converter gets the default Zeitraum, and the production
            // converter below gets a null production with that same default period.
            return report == null ? new PeriodConverter(default(Zeitraum)) : new PeriodConverter(report.Period);
        }

        [NotNull]
        private static IConverter GetProductionConverter([CanBeNull] PersonReportData report)
        {
            return report == null ? new ProductionConverter(null, default(Zeitraum)) : new ProductionConverter(report.Production, report.Period);
        }

        public PersonReportDataConverter([CanBeNull] PersonReportData data) : base(data) { }
        public PersonReportDataConverter(IList<PersonReportData> data)       : base(data) { }
        public PersonReportDataConverter(IEnumerable<PersonReportData> data) : base(data) { }

        public override String FieldNamePrefix => "report.";
        public override Dictionary<String, IConverterField> Fields => ConverterFieldDictionary;
        public override Dictionary<String, Func<PersonReportData, IConverter>> SubConverter => SubConverterDictionary;
    }
}
