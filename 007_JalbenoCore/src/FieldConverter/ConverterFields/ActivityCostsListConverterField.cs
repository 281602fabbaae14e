/*
 * Turns a list of activity cost records into the text value of one field. The constructor
 * subscribes OnProcessAggregateParameter to ProcessAggregateParameter. GetValue chooses a path by
 * the type of the setting object. Typed inner settings narrow the list by account, cost type,
 * cost/income and per-unit filters. A parameter dictionary narrows it by production cost type
 * names looked up in the data cache. Both paths sort the remaining records by cost name, wrap them
 * in a CostActivityConverter and pass that converter to ConverterTools for formatting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.FieldConverter.Converter.Production;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Liste der Aktivitätskosten.
    /// </summary>
    public class ActivityCostsListConverterField<T> : DynamicListConverterField<T, ts_DataActivityCosts, CostActivityConverter>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityCostsListConverterField{T}"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="getListFunction">The get list function.</param>
        /// <param name="getConverterFunction">The get converter function.</param>
        /// <param name="equalsItemFunction">The equals item function.</param>
        public ActivityCostsListConverterField([NotNull] string name, [NotNull] Func<T, IEnumerable<ts_DataActivityCosts>> getListFunction,
            [NotNull] Func<T, IEnumerable<ts_DataActivityCosts>, IConverter> getConverterFunction, [NotNull] Func<ts_DataActivityCosts, string[], bool> equalsItemFunction)
            : base(name, getListFunction, getConverterFunction, equalsItemFunction)
        {
            // evt. Sonderbehandlung bei sumonly...
            this.ProcessAggregateParameter += this.OnProcessAggregateParameter;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the WordSettings type.
        /// </summary>
        public override Type SettingsType => typeof(ActivityCostConverterFieldSettings);

        #endregion

        #region Methods

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="settingsDictionary">The settings dictionary.</param>
        /// <returns></returns>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Variante 1: Settings
            if (parameter is ActivityCostConverterFieldSettings productionCostTypeConverterFieldSetting
                && productionCostTypeConverterFieldSetting.Settings is ActivityCostConverterFieldInnerSettings)
            {
                // This path is taken only when Settings is an
                // ActivityCostConverterFieldInnerSettings, because the helper casts Settings
                // without checking its type again.
                return this.GetValueByActivityCostTypeConverterFieldSetting(productionCostTypeConverterFieldSetting, data, settingsDictionary);
            }

            // Variante 2: Parameter
            if (parameter is FieldConverterParameters fieldConverterParameters)
            {
                return this.GetValueByFieldConverterParameters(fieldConverterParameters, data, settingsDictionary);
            }

            // Any other setting type, including null, gives an empty string instead of an
            // exception.
            return string.Empty;
        }

        #endregion

        #region Private Methods

        private string GetValueByActivityCostTypeConverterFieldSetting(ActivityCostConverterFieldSettings parameter, T data, IDictionary<string, object> settingsDictionary)
        {
            // The cast is safe only because GetValue checked the type of Settings before calling
            // this method.
            ActivityCostConverterFieldInnerSettings settings = (ActivityCostConverterFieldInnerSettings)parameter.Settings;
            List<ts_DataActivityCosts> productionCosts = this.GetListData(data, settingsDictionary).ToList();
            // An empty source list returns at once, but a list that becomes empty through the
            // filters below still reaches the converter.
            if (productionCosts.Count == 0)
            {
                return string.Empty;
            }

            // Each filter runs only when its list is non-null and non-empty, so an empty list
            // means no restriction. The filters chain as AND: with AccountIds {3} and a CostsPer
            // entry p, only records whose ProductionCostTypeId is 3 and whose ProPerformance is p
            // remain.
            if (settings.AccountIds != null && settings.AccountIds.Count > 0)
            {
                // A HashSet gives a constant-time membership check for each record instead of a
                // scan of the settings list.
                HashSet<int> accounts = settings.AccountIds.ToHashSet();
                productionCosts = productionCosts.Where(aro => accounts.Contains(aro.Cost.ProductionCostTypeId)).ToList();
            }

            if (settings.CostTypes != null && settings.CostTypes.Count > 0)
            {
                HashSet<CostTypes> filter = settings.CostTypes.ToHashSet();
                // The CostTypes setting is matched against the record's IsIncome property.
                productionCosts = productionCosts.Where(aro => filter.Contains(aro.Cost.IsIncome)).ToList();
            }

            if (settings.CostsIncome != null && settings.CostsIncome.Count > 0)
            {
                HashSet<CostIncome> filter = settings.CostsIncome.ToHashSet();
                productionCosts = productionCosts.Where(aro => filter.Contains(aro.Cost.CostOrIncome)).ToList();
            }

            if (settings.CostsPer != null && settings.CostsPer.Count > 0)
            {
                HashSet<CostsPer> filter = settings.CostsPer.ToHashSet();
                productionCosts = productionCosts.Where(aro => filter.Contains(aro.Cost.ProPerformance)).ToList();
            }

            // Ordering by Cost.Name keeps the output sequence independent of the order the source
            // list delivers.
            CostActivityConverter converter = new CostActivityConverter(productionCosts.OrderBy(n => n.Cost.Name).ToList());

            return Jalbeno.Core.FieldConverter.Tools.ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
        }

        private string GetValueByFieldConverterParameters(FieldConverterParameters fieldConverterParameters,
            T data, IDictionary<string, object> settingsDictionary)
        {
            // This sequence stays lazy until ToList below, so the cost type filter runs only once,
            // when the converter is built.
            IEnumerable<ts_DataActivityCosts> productionCosts = this.GetListData(data, settingsDictionary);
            // A missing "CostTypes" key passes null to the name lookup.
            string groupsString = fieldConverterParameters.Parameters.GetOrDefault("CostTypes", null);
            // Names are matched to cache entries case-insensitively through EqualsAnyIC.
            IList<ts_DataProductionCostType> groups = ts_evt.DataCache.GetDataByNames<ts_DataProductionCostType_C, ts_DataProductionCostType>(
                groupsString, (g, s) => g.Name.EqualsAnyIC(s));
            // A null lookup result leaves the list unfiltered, so every activity cost is rendered.
            if (groups != null)
            {
                // Records are kept by comparing their Cost object with the looked-up cost type
                // objects.
                productionCosts = productionCosts.Where(g => groups.Contains(g.Cost));
            }

            CostActivityConverter converter = new CostActivityConverter(productionCosts.OrderBy(n => n.Cost.Name).ToList());

            return Jalbeno.Core.FieldConverter.Tools.ConverterTools.GetValueViaFieldConverterParameters(fieldConverterParameters, converter);
        }

        private void OnProcessAggregateParameter(ProcessAggregateParameterEventArgs args)
        {
            // The handler acts only when Parameters exists and "sumonly" is exactly "1". Values
            // such as "true" or "yes" leave the event unhandled.
            if (args.ListFieldParameter.Parameters != null &&
                args.ListFieldParameter.Parameters.TryGetValue("sumonly", out string sumOnly) && sumOnly == "1")
            {
                // For an empty list the sum is 0, so a formatted zero is produced rather than an
                // empty string.
                double sumValue = args.ListData.Sum(d => d.ProjectedCosts);
                // The culture and data format of the list field decide how the sum is written, for
                // example the decimal separator.
                NumberValueParameter numberValueParameter = new NumberValueParameter()
                {
                    Culture = args.ListFieldParameter.Culture,
                    Format = args.ListFieldParameter.DataFormat
                };
                args.Value = ts_Tools.GetNumberValue(sumValue, numberValueParameter);
                // Setting Handled marks that this handler has supplied args.Value.
                args.Handled = true;
            }
        }
        #endregion
    }
}
