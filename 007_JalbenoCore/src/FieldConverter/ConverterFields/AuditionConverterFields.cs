namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Linq;
    using System.Xml.Serialization;

    using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
    using Jalbeno.Core.FieldConverter.ConverterFields.Base;
    using Jalbeno.Core.FieldConverter.Converter.Audition;
    using Jalbeno.Core.FieldConverter.Settings;
    using Jalbeno.Core.FieldConverter.Tools;
    using Jalbeno.Core.Localization;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Converter;
    using Jalbeno.Framework.Converter.Interfaces;
    using Jalbeno.Framework.Extensions;

    /// <seealso cref="Jalbeno.Core.FieldConverter.ConverterFields.Base.ConverterFieldBase{T}" />
    public class AuditionsConverterField<T> : ConverterFieldBase<T>
    {
        /// <summary>
        /// Functional name of Field. Not translatable. Needs to be Invariant in code
        /// </summary>
        public override string Name => "auditions";

        /// <summary>
        /// Gets the type of the settings associated with a field (e.g. ListConverterFieldSetting)
        /// </summary>
        /// <value>The type of the settings.</value>
        public override Type SettingsType => typeof(AuditionsConverterFieldSetting);

        /// <summary>
        /// Gets the type of the settings associated with a word field, i.e. if <see cref="GetFieldFormat" /> is overriden
        /// </summary>
        /// <value>The type of the word settings.</value>
        public override Type WordSettingsType => typeof(AuditionsConverterFieldWordSetting);

        /// <summary>
        /// A Short Description of the functional Field
        /// </summary>
        [CanBeNull]
        public override string Description => string.Empty;

        /// <summary>
        /// Get value via single converter field settings
        /// </summary>
        /// <param name="data">data to _converter from</param>
        /// <param name="parameter">converterfield setting</param>
        /// <param name="settingsDictionary">additional settings</param>
        /// <returns>string</returns>
        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            string content = string.Empty;

            // Mail-merge data may arrive as a person paired with extra letter data; only the
            // person is used here.
            if (data is Tuple<ts_DataPerson, Core.DataModel.ZusatzDatenBrief> personWithExtData)
            {
                return GetValueViaPerson(personWithExtData.Item1, parameter, settingsDictionary);
            }
            
            if (data is ts_DataPerson person)
            {
                return GetValueViaPerson(person, parameter, settingsDictionary);
            }

            // Data that is not a person yields an empty string, never an error.
            return content;
        }

        /// <summary>
        /// Gets the value via person.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="settingsDictionary">The settings dictionary.</param>
        /// <returns></returns>
        private string GetValueViaPerson(ts_DataPerson person, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Plain field settings and Word field settings take separate paths; both apply the
            // same audition type filter and output function.
            if (parameter is AuditionsConverterFieldSetting auditionsetting)
            {
                return GetPersonValueViaConverterFieldSetting(person, auditionsetting, settingsDictionary);
            }

            return GetPersonValueViaWordConverterFieldSetting(person, parameter, settingsDictionary);
        }

        /// <summary>
        /// Gets the person value via word _converter field setting.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="settingsDictionary">The settings dictionary.</param>
        /// <returns></returns>
        private string GetPersonValueViaWordConverterFieldSetting(ts_DataPerson person, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // The hard cast throws when the settings are not AuditionsConverterFieldInnerSetting;
            // a null AuditionTypes list is treated like an empty one.
            var setting = (AuditionsConverterFieldInnerSetting)parameter.Settings;

            var searchedAuditions = person.Auditions;

            // An empty type list means all types; otherwise only auditions whose type id is in the
            // list are kept.
            if (setting.AuditionTypes?.Count > 0)
            {
                searchedAuditions = searchedAuditions.Where(ad => setting.AuditionTypes.Contains(ad.AuditionTypeId)).ToList();
            }

            if (setting.OutputFunction == OutputFunction.Count)
            {
                var c = searchedAuditions.Count();
                // Count is formatted with group separators and no decimals in the current culture,
                // for example 1234 as "1,234" in English.
                return c.ToString("N0");
            }

            if (setting.OutputFunction == OutputFunction.First)
            {
                var sa = searchedAuditions;
                if (sa.Count <= 0)
                {
                    return string.Empty;
                }

                // Ordering by Start makes First the earliest audition and Last the latest; the
                // empty check before this prevents a null element.
                searchedAuditions = new[] { sa.OrderBy(a => a.Start).FirstOrDefault() };
            }
            else if (setting.OutputFunction == OutputFunction.Last)
            {
                var sa = searchedAuditions;
                if (sa.Count <= 0)
                {
                    return string.Empty;
                }

                searchedAuditions = new[] { sa.OrderBy(a => a.Start).LastOrDefault() };
            }

            var converter = new AuditionConverter(searchedAuditions);

            var value = ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
            return value;
        }

        /// <summary>
        /// Gets the person value via _converter field setting.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <param name="auditionsetting">The audition setting.</param>
        /// <param name="settingsDictionary">The settings dictionary.</param>
        /// <returns></returns>
        private string GetPersonValueViaConverterFieldSetting(ts_DataPerson person, AuditionsConverterFieldSetting auditionsetting, IDictionary<string, object> settingsDictionary)
        {
            // The hard cast throws when the settings are not AuditionsConverterFieldInnerSetting;
            // a null AuditionTypes list is treated like an empty one.
            var setting = (AuditionsConverterFieldInnerSetting)auditionsetting.Settings;

            var searchedAuditions = person.Auditions;

            if (setting.AuditionTypes?.Count > 0)
            {
                searchedAuditions = searchedAuditions.Where(ad => setting.AuditionTypes.Contains(ad.AuditionTypeId)).ToList();
            }

            // Count returns the number of matching auditions and skips the converter entirely.
            if (setting.OutputFunction == OutputFunction.Count)
            {
                var c = searchedAuditions.Count();
                return c.ToString("N0");
            }

            if (setting.OutputFunction == OutputFunction.First)
            {
                var sa = searchedAuditions;
                if (sa.Count <= 0)
                {
                    return string.Empty;
                }

                // Only the earliest audition by Start is passed to the converter.
                searchedAuditions = new[] { sa.OrderBy(a => a.Start).FirstOrDefault() };
            }
            else if (setting.OutputFunction == OutputFunction.Last)
            {
                var sa = searchedAuditions;
                if (sa.Count <= 0)
                {
                    return string.Empty;
                }

                // Only the latest audition by Start is passed to the converter.
                searchedAuditions = new[] { sa.OrderBy(a => a.Start).LastOrDefault() };
            }

            var converter = new AuditionConverter(searchedAuditions);
            var value = ConverterTools.GetValueViaConverterFieldSetting(auditionsetting, converter);
            return value;
        }
    }

    /// <seealso cref="Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base.ListConverterFieldSettingBase" />
    /// <seealso cref="Jalbeno.Framework.Converter.Interfaces.IFieldFormatBuilder" />
    public class AuditionsConverterFieldWordSetting : ListConverterFieldSettingBase, IFieldFormatBuilder
    {
        /// <summary>
        /// Shared, data-free converter used only to describe the available output paths for Word
        /// formats.
        /// </summary>
        private static readonly AuditionConverter s_converter;

        /// <summary>
        ///  Initializes the <see cref="AuditionsConverterFieldWordSetting"/> class.
        /// </summary>
        static AuditionsConverterFieldWordSetting()
        {
            s_converter = new AuditionConverter((ts_DataAudition)null);
            s_converter.MoveNext();
        }

        /// <summary>
        /// converter service gets invoked via settings (as IConverterFieldSetting). returns an IConverter type
        /// </summary>
        /// <returns>IConverter</returns>
        protected override IConverter GetConverter() => s_converter;

        /// <summary>
        /// Gets or sets the XML _converter setting.
        /// the _converter (both for collection and configuration) to save serialized, e.g. when used
        /// as a settings. Is used in documents
        /// </summary>
        public AuditionsConverterFieldInnerSetting XmlSetting
        {
            get => Settings as AuditionsConverterFieldInnerSetting;
            set => Settings = value;
        }

        /// <summary>
        /// To field format string.
        /// </summary>
        /// <returns></returns>
        public string ToFieldFormatString()
        {
            // The shared converter is rewound before and after building the format so every call
            // starts at the first element.
            s_converter.Reset();
            s_converter.MoveNext();
            // get the converter
            var wordFormat = ConverterTools.GetFormatValueForWord(this, s_converter);

            s_converter.Reset();

            s_converter.MoveNext();

            // append item
            var item = string.Empty;
            var additionalSetting = XmlSetting;
            // The item option is always written first, since it assigns rather than appends.
            if ((additionalSetting != null) && (string.IsNullOrEmpty(additionalSetting.ItemFilter) == false))
            {
                item = "§item_" + additionalSetting.ItemFilter;
            }

            // fill options to word format
            // format
            if (string.IsNullOrEmpty(wordFormat) == false)
            {
                item += "§format_" + wordFormat;
            }

            // separator
            if (string.IsNullOrEmpty(Seperator) == false)
            {
                item += $"§separator_{Seperator}";
            }

            // Type ids and type names use the "§" prefix like the switches above and are pipe-joined,
            // for example "§auditiontypes_1|4".
            if (additionalSetting != null && additionalSetting.AuditionTypes?.Count > 0)
            {
                item += "§auditiontypes_" + additionalSetting.AuditionTypes.JoinToString("|");
            }

            if (AuditionTypeNames != null && AuditionTypeNames.Count > 0)
            {
                item += "§types_" + AuditionTypeNames.JoinToString("|");
            }

            return string.IsNullOrEmpty(item) == false ? $"{item}" : string.Empty;
        }

        public List<string> AuditionTypeNames { get; set; }
    }

    /// <seealso cref="Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base.ListConverterFieldSettingBase" />
    public class AuditionsConverterFieldSetting : ListConverterFieldSettingBase
    {
        private static readonly AuditionConverter Converter;

        /// <summary>
        ///  Initializes the <see cref="AuditionsConverterFieldSetting"/> class.
        /// </summary>
        static AuditionsConverterFieldSetting()
        {
            Converter = new AuditionConverter((ts_DataAudition)null);
            Converter.MoveNext();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditionsConverterFieldSetting"/> class.
        /// </summary>
        public AuditionsConverterFieldSetting()
        {
            XmlSetting = new AuditionsConverterFieldInnerSetting();
        }

        /// <summary>
        /// Gets or sets the XML _converter setting.
        /// the _converter (both for collection and configuration) to save serialized, e.g. when used
        /// as a settings. Is used in documents
        /// </summary>
        public AuditionsConverterFieldInnerSetting XmlSetting
        {
            get => Settings as AuditionsConverterFieldInnerSetting;
            set => Settings = value;
        }

        /// <summary>
        /// converter service gets invoked via settings (as IConverterFieldSetting). returns an IConverter type
        /// </summary>
        /// <returns>IConverter</returns>
        protected override IConverter GetConverter() => Converter;
    }

    /// <summary>
    /// Inner settings for Audition converter fields
    /// </summary>
    /// <seealso cref="Jalbeno.Core.FieldConverter.ConverterFields.DynamicListConverterFieldInnerSettings" />
    [XmlRoot]
    public class AuditionsConverterFieldInnerSetting : DynamicListConverterFieldInnerSettings
    {
        /// <summary>
        /// Gets the list of IDs of qualified audition types
        /// </summary>
        [LocalizedDisplayName("AuditionTypes_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.AuditionTypeUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> AuditionTypes { get; set; }
    }
}
