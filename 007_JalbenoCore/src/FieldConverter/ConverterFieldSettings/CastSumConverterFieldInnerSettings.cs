/*
 * Carries the filter and output options of a cast-sum field. They are edited through the localized
 * names, categories, editors and type converters on each property, and stored by XML
 * serialization. The constructor gives each of the four collections an empty instance, so a new
 * object holds no filter entries and no null lists. OnlyEnsemble and DurationOutputStyle keep
 * their type defaults.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class CastSumConverterFieldInnerSettings
    {
        public CastSumConverterFieldInnerSettings()
        {
            ActivityTypes = new List<int>();
            // Both delegates turn an id into its decimal text, for example 12 into "12"; the other
            // collections use the parameterless constructor.
            TaskAreaIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString());
            Categories = new CollectionWithFunctions<ts_Category>();
            ContactCategories = new CollectionWithFunctions<int>();
        }

        [LocalizedDisplayName("ActivityCategories")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.ActivityTypeUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        [XmlElement("ActivityTypes")]
        public List<int> ActivityTypes { get; set; }

        [LocalizedDisplayName("TaskAreas_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.TaskAreaUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> TaskAreaIds { get; set; }

        [LocalizedDisplayName("Categories")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ts_Category>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ts_Category>, TS_Framework.Forms")]
        [XmlElement("Categories")]
        public CollectionWithFunctions<ts_Category> Categories { get; set; }

        [LocalizedDisplayName("ContactCategories")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.ContactCategoryUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> ContactCategories { get; set; }

        /// <summary>
        /// False by default, since the constructor sets no value.
        /// </summary>
        [LocalizedDisplayName("OnlyEnsemble")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool OnlyEnsemble { get; set; }

        [LocalizedDisplayName("DurationOutputStyle")]
        [LocalizedCategory("DurationOutputStyle")]
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public DurationOutputStyle DurationOutputStyle { get; set; }
    }
}
