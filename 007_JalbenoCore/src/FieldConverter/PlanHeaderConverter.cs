/*
 * Fills document placeholders from a plan header: department, season, period, sex, owner groups
 * and contract types, plus a "production." sub-converter. The field names have no prefix, because
 * FieldNamePrefix is empty. The field table is built in a static initializer, and the production
 * factory is added in the static constructor. The owner and contract-type fields build one
 * converter per list item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    using ConverterFields;
    using DataClasses;
    using Framework.Exceptions;

    public partial class PlanHeaderConverter : ConverterBase<PlanHeaderInfo>
    {
        #region Fields
        /// <summary>
        /// Department and Season go through wrappers that return an empty string when the data or
        /// the value is null. Sex has no such guard. Period pairs the period with a tag built from
        /// the setting's pattern; for a pattern "yyyy" the tag is "[period:yyyy]".
        /// </summary>
        private static Dictionary<string, IConverterField> m_fields = new List<IConverterField>
            {
                new DynamicConverterField<PlanHeaderInfo>(
                    "department", GetDepartmentValue(a => a.Department.ToString())
                    ),
                new DynamicConverterField<DataModel.PlanHeaderInfo>(
                    "Season", GetSeasonValue(info => info.Season.ToString())
                    ),
                new DynamicPeriodConverterField<PlanHeaderInfo>(
                    "period",
                    string.Empty, 
                    (data, sett) => Tuple.Create(data.Period, $"[period:{sett.Pattern}]")
                    ),
                new DynamicListConverterField<PlanHeaderInfo, ts_DataOwnerGroup, OwnerGroupConverter>(
                    "owner",
                    a => a.Owner,
                    (a, data) => a == null ? new OwnerGroupConverter((ts_DataOwnerGroup)null) : new OwnerGroupConverter(data),
                    (g, strings) => true),
                new DynamicListConverterField<PlanHeaderInfo, ts_DataContractType, ContractTypeConverter>(
                    "ContractTypes",
                    a => a.ContractTypes,
                    (a, data) => a == null ? new ContractTypeConverter((ts_DataContractType)null) : new ContractTypeConverter(data),
                    (g, strings) => true),
                new DynamicConverterField<PlanHeaderInfo>(
                    "Sex",(data ,sett) => data.Sex.ConvertToString())

            }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Created empty here and filled in the static constructor, which runs after the static
        /// field initializers, so the Add there always finds an existing dictionary.
        /// </summary>
        private static Dictionary<string,Func<PlanHeaderInfo,IConverter>> m_subConverterLookup = new Dictionary<string, Func<PlanHeaderInfo, IConverter>>(StringComparer.OrdinalIgnoreCase);
        #endregion

        static PlanHeaderConverter()
        {
            // Adding the same key a second time would throw, so this registration must happen
            // exactly once.
            m_subConverterLookup.Add("production.",GetProductionConverter);
        }

        /// <summary>The department's text, empty without data or department.</summary>
        private static Func<PlanHeaderInfo, IConverterFieldSetting, string> GetDepartmentValue(Func<PlanHeaderInfo, string> value)
            => (data, sett) => data?.Department == null ? string.Empty : value(data);

        /// <summary>The season's text, empty without data or season.</summary>
        private static Func<PlanHeaderInfo, IConverterFieldSetting, string> GetSeasonValue(Func<PlanHeaderInfo, string> value)
            => (data, sett) => data?.Season == null ? string.Empty : value(data);

        /// <summary>
        /// Without data, it tries to build a ProductionConverter with no production and a default
        /// period. If that throws NoUserRightsException, it returns null instead of a converter.
        /// </summary>
        private static IConverter GetProductionConverter(PlanHeaderInfo data)
        {
            if (data == null)
            {
                try
                {
                    return new ProductionConverter(null, default);
                }
                catch (NoUserRightsException)
                {
                    return null;
                }
            }
            // When a production is set, Season must also be set, because its Period is read here.
            if (data.Production != null) return new ProductionConverter(data.Production, data.Season.Period);
            // A header without a production yields an EmptyConverter built with an empty string.
            return new EmptyConverter(string.Empty);
        }

        public PlanHeaderConverter(PlanHeaderInfo info) : base(info) { }

        public override Dictionary<string, Func<PlanHeaderInfo, IConverter>> SubConverter => m_subConverterLookup;

        /// <summary>
        /// An empty prefix means the field names in m_fields are matched without any prefix.
        /// </summary>
        public override string FieldNamePrefix => string.Empty;

        public override Dictionary<string, IConverterField> Fields => m_fields;
    }
}
