namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Jalbeno.Core.DataModel;
    using Jalbeno.Core.FieldConverter.Converter.Activity;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Converter;
    using Jalbeno.Framework.Converter.Interfaces;
    using Jalbeno.Framework.Extensions;

    /// <seealso cref="DynamicListConverterField{ts_DataActivity, ActivityTimeFlowElement, ActivityTimeFlowElementConverter}" />
    public class ActivityTimeFlowConverterField : DynamicListConverterField<ts_DataActivity, ActivityTimeFlowElement, ActivityTimeFlowElementConverter>
    {
        #region Public Properties
        /// <summary>
        /// Functional name of Field. Not translatable. Needs to be Invariant in code
        /// </summary>
        public override string Name => "timeflow";

        #endregion 
        
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityTimeFlowConverterField"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="getListFunction">The get list function.</param>
        /// <param name="getConverterFunction">The get converter function.</param>
        /// <param name="equalsItemFunction">The equals item function.</param>
        /// <exception cref="ArgumentNullException">name
        /// or
        /// getListFunction
        /// or
        /// getConverterFunction
        /// or
        /// equalsItemFunction</exception>
        public ActivityTimeFlowConverterField(
            [NotNull] string name, 
            [NotNull] Func<ts_DataActivity, IEnumerable<ActivityTimeFlowElement>> getListFunction, 
            [NotNull] Func<ts_DataActivity, IEnumerable<ActivityTimeFlowElement>, IConverter> getConverterFunction, 
            [NotNull] Func<ActivityTimeFlowElement, string[], bool> equalsItemFunction) : 
            base(name, getListFunction, getConverterFunction, equalsItemFunction)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityTimeFlowConverterField"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="getListFunction">The get list function.</param>
        /// <param name="getConverterFunction">The get converter function.</param>
        /// <param name="equalsItemFunction">The equals item function.</param>
        /// <exception cref="ArgumentNullException">name
        /// or
        /// getListFunction
        /// or
        /// getConverterFunction
        /// or
        /// equalsItemFunction</exception>
        public ActivityTimeFlowConverterField(
            [NotNull] string name,
            [CanBeNull] string description,
            [NotNull] Func<ts_DataActivity, IEnumerable<ActivityTimeFlowElement>> getListFunction,
            [NotNull] Func<ts_DataActivity, IEnumerable<ActivityTimeFlowElement>, IConverter> getConverterFunction,
            [NotNull] Func<ActivityTimeFlowElement, string[], bool> equalsItemFunction ) :
                base(name, description, getListFunction, getConverterFunction, equalsItemFunction)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityTimeFlowConverterField"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="getListFunction">The get list function.</param>
        /// <param name="getConverterFunction">The get converter function.</param>
        /// <param name="equalsItemFunction">The equals item function.</param>
        /// <exception cref="ArgumentNullException">name
        /// or
        /// getListFunction
        /// or
        /// getConverterFunction
        /// or
        /// equalsItemFunction</exception>
        public ActivityTimeFlowConverterField(
            [NotNull] string name,
            [CanBeNull] string description,
            [NotNull] Func<ts_DataActivity, IDictionary<string, object>, IEnumerable<ActivityTimeFlowElement>> getListFunction,
            [NotNull] Func<ts_DataActivity, IEnumerable<ActivityTimeFlowElement>, IDictionary<string, object>, IConverter> getConverterFunction,
            [NotNull] Func<ActivityTimeFlowElement, string[], bool> equalsItemFunction) :
                base(name, description, getListFunction, getConverterFunction, equalsItemFunction)
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Applies the list filters given in the filterValue to the filteredData
        ///  </summary>
        /// <param name="filteredData">The filtered data.</param>
        /// <param name="filterValue">The filter value.</param>
        /// <returns></returns>
        protected override IEnumerable<ActivityTimeFlowElement> ApplyListFilterItem(
            IEnumerable<ActivityTimeFlowElement> filteredData,
            string filterValue)
        {
            // The filter string is a pipe-separated list of tokens, so "IsBreak_1|x" is split into
            // "IsBreak_1" and "x" and each token is matched whole.
            var filter = filterValue.Split('|');

            // Token matching ignores case, so "isbreak_1" selects breaks just as "IsBreak_1" does.
            if (filter.Contains("IsBreak_1", StringComparer.OrdinalIgnoreCase))
            {
                // Only pauses are kept here; the Where is deferred, so nothing is enumerated until
                // the base filter or the converter reads the sequence.
                filteredData = filteredData.Where(n => n.IsPause);
            }
            // Both tokens may be present at once; the two Where clauses then chain and the result
            // is always empty.
            if (filter.Contains("IsBreak_0", StringComparer.OrdinalIgnoreCase))
            {
                filteredData = filteredData.Where(n => n.IsPause == false);
            }

            // The break tokens are not removed before the base call, so the base filter receives
            // the full filter string including them.
            return base.ApplyListFilterItem(filteredData, filterValue);
        }


        /// <summary>
        /// Get value via single converter field settings
        /// </summary>
        /// <param name="data">data to _converter from</param>
        /// <param name="parameter">converterfield setting</param>
        /// <param name="settingsDictionary">additional settings</param>
        /// <returns>string</returns>
        public override string GetValue(ts_DataActivity data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Both the outer setting type and its inner settings object must match; any other
            // combination falls through to the base implementation.
            if (parameter is ActivityTimeFlowConverterFieldSetting &&
                    parameter.Settings is ActivityTimeFlowConverterFieldInnerSetting)
            {
                ActivityTimeFlowConverterFieldInnerSetting timeflowInnersetting =
                    parameter.Settings as ActivityTimeFlowConverterFieldInnerSetting;

                // The pattern test above already guarantees a non-null cast, so this branch always
                // runs once that test passes.
                if (timeflowInnersetting != null)
                {
                    // The time flow is built fresh from the activity for every call, so repeated
                    // calls see current data.
                    IEnumerable<ActivityTimeFlowElement> converter = new ActivityTimeflowModel(data);

                    // A null IsBreak means no break filter, so breaks and ordinary entries are
                    // both kept.
                    if (timeflowInnersetting.IsBreak.HasValue)
                    {
                        // IsBreak true keeps only pauses and false keeps only non-pauses, the same
                        // split the IsBreak_1 and IsBreak_0 filter tokens make.
                        converter = converter.Where(n => n.IsPause == timeflowInnersetting.IsBreak.Value);
                    }


                    // The already filtered sequence is passed in, so the list settings format only
                    // the selected entries.
                    return this.GetValueViaConverterFieldSetting(data, parameter, settingsDictionary, converter);
                }
            }

            // Settings of any other type are handled by the generic list conversion with no break
            // filter.
            return base.GetValue(data, parameter, settingsDictionary);
        }
        #endregion

        /// <summary>
        /// Gets the sections the field might get data from
        /// </summary>
        public override PreloadSection? DataToPreload => PreloadSection.Members;

        #region wordprocessing

        /// <summary>
        /// Gets the type of the settings associated with a field
        /// </summary>
        /// <value>The type of the settings.</value>
        public override Type SettingsType => typeof(ActivityTimeFlowConverterFieldSetting);

        /// <summary>
        /// Gets the type of the settings associated with a word field, i.e. if <see cref="GetFieldFormat" /> is overriden
        /// </summary>
        /// <value>The type of the word settings.</value>
        public override Type WordSettingsType => typeof(ActivityTimeFlowConverterFieldWordSettings);

        #endregion
    }
}
