/*
 * Defines the settings objects for a production cast field, plus a list field for production
 * costs. ProductionCastConverterFieldSettings keeps a ProductionCastConverterFieldInnerSettings in
 * the base class's Settings slot and exposes it, typed, as XmlSettings. Its constructors fill in
 * filter and output defaults. The overload taking FieldConverterParameters then overrides the role
 * separator and the day and month formats from those parameters. The inner class holds the filter
 * and output values with property-grid and XML serialization attributes, and maps a legacy
 * DatesByAllPersons value onto IssueDates. ProductionCostsListConverterField attaches a handler so
 * that a "sumonly" parameter replaces the list output with one formatted sum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataTypes.Enums;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class ProductionCastConverterFieldSettings : ConverterFieldSettingBase
    {
        /// <summary>
        /// Builds the defaults in two stages. The object initializer gives TaskAreaIds and
        /// GroupIds, which the inner constructor leaves null, collections whose two delegates
        /// render each item with ToString. The following lines then swap the inner constructor's
        /// own Sortings, category and RoleGroups instances for collections of the same kind.
        /// </summary>
        public ProductionCastConverterFieldSettings()
        {
            XmlSettings = new ProductionCastConverterFieldInnerSettings
            {
                RoleFormat = "[name]",
                PersonDatesSeperator = " - ",
                PersonFormat = "[name]",
                PersonInRoleSort = PersonInRoleSort.PerformanceCount,
                PersonPersonSeperator = " / ",
                SexFilter = PersonFilter.Sex.Both,
                TaskAreaIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString()),
                GroupIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString()),
            };
            // GroupIds starts out holding the OwnerGroupId of every group that GetGroupsByName
            // returns for the given name, so a freshly built setting already carries those ids; if
            // the lookup returns no groups, the list stays empty.
            XmlSettings.GroupIds.AddRange(ts_DataOwnerGroup_C.GetGroupsByName("modul1").Select(g => g.OwnerGroupId));
            XmlSettings.Sortings = new CollectionWithFunctions<Sort>(a => a.ToString(), a => a.ToString());
            XmlSettings.ActivityTypes = new List<int>();
            XmlSettings.ActivityTypeCategories = new CollectionWithFunctions<ActivityTypeCategory>(a => a.ToString(), a => a.ToString());
            XmlSettings.Categories = new CollectionWithFunctions<ActivityTypeCategory>(a => a.ToString(), a => a.ToString());
            // RoleGroups starts with the single entry 0, whereas the inner constructor leaves it
            // empty. The assignment compiles because CollectionWithFunctions<int> is assignable to
            // the List<int> property.
            XmlSettings.RoleGroups = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString()) { 0 };
            // The regular string literal "\\n" holds the two characters backslash and n, not a
            // line break.
            XmlSettings.RoleSeperator = "\\n";
        }

        /// <summary>
        /// Runs the default constructor first, so only the separator and the two format values
        /// differ from the defaults. A missing DayFormat or MonthFormat key falls back to "%d" or
        /// "MMMM", the same values the inner constructor sets. For example, parameters holding only
        /// MonthFormat "MMM" give DayFormat "%d" and MonthFormat "MMM".
        /// </summary>
        public ProductionCastConverterFieldSettings(FieldConverterParameters fieldConverterParameters)
            : this()
        {
            // Taken without a check, so whatever Separator holds replaces the "\\n" default set by
            // the chained constructor.
            XmlSettings.RoleSeperator = fieldConverterParameters.Separator;
            if (!fieldConverterParameters.Parameters.TryGetValue("DayFormat", out string sValue))
                sValue = "%d";
            XmlSettings.DayFormat = sValue;
            if (!fieldConverterParameters.Parameters.TryGetValue("MonthFormat", out sValue))
                sValue = "MMMM";
            XmlSettings.MonthFormat = sValue;
        }

        /// <summary>
        /// Typed view of the base Settings slot. The as-cast returns null if Settings holds an
        /// object of another type, and the setter stores whatever instance it is given.
        /// </summary>
        public ProductionCastConverterFieldInnerSettings XmlSettings
        {
            get { return Settings as ProductionCastConverterFieldInnerSettings; }
            set { Settings = value; }
        }
    }

    public class ProductionCastConverterFieldInnerSettings
    {
        /// <summary>
        /// Backing field for the legacy property. The setter only ever stores null here, so the
        /// getter returns null in every case.
        /// </summary>
        private bool? m_datesByAllPersons;

        /// <summary>
        /// Sets only the date formats, the multipart flag and four collections. TaskAreaIds,
        /// GroupIds, ActivityTypes and all the format and separator strings stay null until the
        /// outer constructor or deserialization assigns them. SexFilter, PersonInRoleSort,
        /// SortFilter and IssueDates keep the zero value of their enums.
        /// </summary>
        public ProductionCastConverterFieldInnerSettings()
        {
            DayFormat = "%d";
            MonthFormat = "MMMM";
            IncludeAllMultipartProductionParts = true;
            Sortings = new CollectionWithFunctions<Sort>();
            ActivityTypeCategories = new CollectionWithFunctions<ActivityTypeCategory>();
            Categories = new CollectionWithFunctions<ActivityTypeCategory>();
            RoleGroups = new List<int>();
        }

        [LocalizedDisplayName("TaskAreas_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.TaskAreaUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> TaskAreaIds
        {
            get;
            set;
        }

        [LocalizedDisplayName("CastConvererField_Group_DisplayName")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.GroupUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> GroupIds
        {
            get;
            set;
        }

        [LocalizedDisplayName("Sorting_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<Sort>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<Sort>, TS_Framework.Forms")]
        public CollectionWithFunctions<Sort> Sortings
        {
            get;
            set;
        }

        [LocalizedDisplayName("SexFilter_Caption")]
        [LocalizedCategory("Filter")]
        public PersonFilter.Sex SexFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Because XmlElement is applied to a list, XmlSerializer writes each id as its own
        /// ActivityTypes element directly inside the parent, with no wrapping element.
        /// </summary>
        [LocalizedDisplayName("ActivityCategories")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.ActivityTypeUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        [XmlElement("ActivityTypes")]
        public List<int> ActivityTypes
        {
            get;
            set;
        }


        [LocalizedDisplayName("BaseCategories")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ActivityTypeCategory>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ActivityTypeCategory>, TS_Framework.Forms")]
        [XmlElement("ActivityTypeCategories")]
        public CollectionWithFunctions<ActivityTypeCategory> ActivityTypeCategories
        {
            get;
            set;
        }

        [LocalizedDisplayName("Categories")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ts_Category>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ts_Category>, TS_Framework.Forms")]
        [XmlElement("Categories")]
        public CollectionWithFunctions<ActivityTypeCategory> Categories
        {
            get;
            set;
        }

        [LocalizedDisplayName("RoleArea_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.RoleTypeCategoryUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public List<int> RoleGroups
        {
            get;
            set;
        }

        [LocalizedDisplayName("RoleConverterFieldInnerSetting_StarRoleFilterCaption")]
        [LocalizedDescription("RoleConverterFieldInnerSetting_StarRoleFilterDescription")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedNullableBooleanConverter))]
        public bool? StarRoleFilter
        {
            get;
            set;
        }

        [LocalizedDisplayName("RoleConverterFieldInnerSetting_HasSetUpTimeFilterCaption")]
        [LocalizedDescription("RoleConverterFieldInnerSetting_HasSetUpTimeFilterDescription")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedNullableBooleanConverter))]
        public bool? HasSetupTimeFilter
        {
            get;
            set;
        }

        [LocalizedDisplayName("RoleFormat_Caption")]
        [LocalizedCategory("Output")]
        public string RoleFormat
        {
            get;
            set;
        }

        [LocalizedDisplayName("PersonFormat_Caption")]
        [LocalizedCategory("Output")]
        public string PersonFormat
        {
            get;
            set;
        }

        [LocalizedDisplayName("PersonDatesSeperator_Caption")]
        [LocalizedCategory("Output")]
        public string PersonDatesSeperator
        {
            get;
            set;
        }

        [LocalizedDisplayName("PersonPersonSeperator_Caption")]
        [LocalizedCategory("Output")]
        public string PersonPersonSeperator
        {
            get;
            set;
        }

        [LocalizedDisplayName("RoleSeperator_Caption")]
        [LocalizedCategory("Output")]
        public string RoleSeperator
        {
            get;
            set;
        }

        [LocalizedDisplayName("PersonInRoleSort_Caption")]
        [LocalizedCategory("Output")]
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public PersonInRoleSort PersonInRoleSort
        {
            get;
            set;
        }

        [LocalizedDisplayName("ProductionCastConverterFieldInnerSettings_SortFilter_DisplayName")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedEnumConverter))]
        public CastFieldFilter SortFilter
        {
            get;
            set;
        }

        #region Date Output Setting

        [LocalizedDisplayName("ProductionCastConverterFieldInnerSettings_DayFormat_DisplayName")]
        [LocalizedCategory("Output")]
        public string DayFormat
        {
            get;
            set;
        }

        [LocalizedDisplayName("ProductionCastConverterFieldInnerSettings_MonthFormat_DisplayName")]
        [LocalizedCategory("Output")]
        public string MonthFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Sets prod or per dates.
        /// </summary>
        /// <remarks>Old property</remarks>
        [LocalizedDisplayName("ProductionCastConverterFieldInnerSettings_DatesByAllPersons_DisplayName")]
        [LocalizedCategory("Output")]
        [Browsable(false)]
        public bool? DatesByAllPersons
        {
            get { return m_datesByAllPersons; }
            // Maps the old setting onto IssueDates: true becomes Always and false becomes
            // WhenRequired. Null leaves IssueDates unchanged. The field is then cleared so the old
            // value is never written again.
            set
            {
                if (value.HasValue)
                    IssueDates = value.Value ? IssueDates.Always : IssueDates.WhenRequired;
                m_datesByAllPersons = null;
            }
        }

        /// <summary>
        /// Also set indirectly whenever a non-null DatesByAllPersons value is assigned, for example
        /// while deserializing a document that still contains that element.
        /// </summary>
        [LocalizedDisplayName("ProductionCastConverterFieldInnerSettings_IssueDates_DisplayName")]
        [LocalizedCategory("Output")]
        public IssueDates IssueDates
        {
            get;
            set;
        }
        #endregion

        #region Filter
        /// <summary>
        /// The constructor sets this to true, so a document without this element deserializes with
        /// the flag still true.
        /// </summary>
        [LocalizedDisplayName("ProductionCastConverterFieldInnerSettings_IncludeAllMultipartProductionParts_DisplayName")]
        [LocalizedDescription("ProductionCastConverterFieldInnerSettings_IncludeAllMultipartProductionParts_Description")]
        [LocalizedCategory("Filter")]
        [XmlElement("IncludeAllMultipartProductionParts")]
        public bool IncludeAllMultipartProductionParts { get; set; }
        #endregion
    }

    public class ProductionCostsListConverterField<T> : DynamicListConverterField<T, ts_DataProductionCosts, CostProductionConverter>
    {
        public ProductionCostsListConverterField([NotNull] string name, [NotNull] Func<T, IEnumerable<ts_DataProductionCosts>> getListFunction, [NotNull] Func<T, IEnumerable<ts_DataProductionCosts>, Framework.Converter.Interfaces.IConverter> getConverterFunction, [NotNull] Func<ts_DataProductionCosts, string[], bool> equalsItemFunction) : base(name, getListFunction, getConverterFunction, equalsItemFunction)
        {
            // The handler is attached once per instance in the constructor, so every instance of
            // this list field reacts to its ProcessAggregateParameter event.
            ProcessAggregateParameter += OnProcessAggregateParameter;
        }

        private void OnProcessAggregateParameter(ProcessAggregateParameterEventArgs args)
        {
            // Only the exact value "1" triggers the sum. A null Parameters dictionary, a missing
            // key, or any other value such as "true" or "0" leaves args untouched.
            if (args.ListFieldParameter.Parameters != null && args.ListFieldParameter.Parameters.TryGetValue("sumonly", out string value)
                && value == "1")
            {//Soll nur die Summe angezeigt werden?
                // Example: items with ProjectedCosts 100, 250 and 0 sum to 350, which is then
                // formatted with the list parameter's culture and DataFormat. An empty list sums
                // to 0.
                var sum = args.ListData.Sum(d => d.ProjectedCosts);
                var nvp = new NumberValueParameter { Culture = args.ListFieldParameter.Culture, Format = args.ListFieldParameter.DataFormat };
                args.Value = sum.GetNumberValue(nvp);
                args.Handled = true;
            }
        }
    }
}
