/*
 * Presents master plan settings to field lookup under the "Plan." prefix. Its own fields are the
 * person list and the production set name. Names with "expression.", "production.", "period." or
 * "document." go to sub converters, and the plan with its period is offered through an
 * ActivityBasedPlanBaseConverter. Each factory accepts null settings and then builds its converter
 * from null or default data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Conditions;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    public class MasterPlanFieldConverter : ConverterBase<MasterPlanConverterSettings>
    {
        /// <summary>
        /// With no settings, period fields fall back to a new Zeitraum and the document converter
        /// to null data; the expression converter ignores the settings.
        /// </summary>
        private static readonly Dictionary<string, Func<MasterPlanConverterSettings, IConverter>> m_subConverter = new Dictionary<string, Func<MasterPlanConverterSettings, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            { "expression.", settings => new ExpressionConverter() },
            { "production.", GetProductionConverter },
            { "period.", a => new PeriodConverter(a?.Settings.Period ?? new Zeitraum()) },
            { "document.", settings => settings != null ? new CommonDocumentDataConverter(new CommonDocumentData()) : new CommonDocumentDataConverter(null) }
        };
        private static readonly List<Func<MasterPlanConverterSettings, IConverter>> m_directSubConverter = [
            item => item != null ? new ActivityBasedPlanBaseConverter(Tuple.Create(item.Settings.Plan, item.Settings.Period)) : new ActivityBasedPlanBaseConverter((Tuple<ts_DataActivityBasedPlanBase, Zeitraum>)null)
        ];
        /// <summary>
        /// Field names serve as case-insensitive keys, so two fields with the same name would make
        /// ToDictionary throw during type initialization. ProductionSet yields null when no
        /// production set is chosen.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>
        {
            new DynamicPersonlistConverterField<MasterPlanConverterSettings>( settings => settings.Settings.Persons, "persons",
                Resources.MasterPlanFieldConverter_PersonsFieldDiscription),
            new DynamicStringConverterField<MasterPlanConverterSettings>("ProductionSet", Resources.MasterPlanFieldConverter_MasterPlanFieldConverter_ProductionSet_Description, s => s.Settings.ProductionSet?.Name)
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        public MasterPlanFieldConverter(MasterPlanConverterSettings plan) : base(plan) { }

        /// <summary>
        /// Returns an EmptyConverter when there are no settings or no production, otherwise a
        /// ProductionConverter that is also given the plan period.
        /// </summary>
        private static IConverter GetProductionConverter(MasterPlanConverterSettings a)
        {
            if (a == null || a.Settings.Production == null)
            {
                return new EmptyConverter();
            }
            return new ProductionConverter(a.Settings.Production, a.Settings.Period);
        }

        public override string FieldNamePrefix => "Plan.";

        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        public override Dictionary<string, Func<MasterPlanConverterSettings, IConverter>> SubConverter => m_subConverter;

        protected override List<Func<MasterPlanConverterSettings, IConverter>> DirectSubConverter => m_directSubConverter;
    }
}
