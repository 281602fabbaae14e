/*
 * Holds the filter, grouping and display options of an activity field, edited in a property grid
 * and stored as XML. The filters cover activity type ids, type categories, production types and
 * stages. The grouping options give a grouping key plus header, footer and separator formats. The
 * rest controls list output, de-duplication and multipart production parts. Editors and converters
 * are named by assembly-qualified strings, so the forms assemblies are resolved at run time.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    [XmlRoot]
    public class ActivityConverterFieldInnerSetting
    {
        public ActivityConverterFieldInnerSetting()
        {
            // Every collection is created empty here, so a freshly built instance has no null
            // collections. The two category collections are separate instances of the same element
            // type. Multipart parts start off, and the output style starts as a plain list.
            Categories = new CollectionWithFunctions<ActivityTypeCategory>();
            ActivityTypeCategories = new CollectionWithFunctions<ActivityTypeCategory>();
            ActivityTypes = new List<int>();
            ProductionTypes = new ProductionTypesCollectionWithFunctions();
            IncludeAllMultipartProductionParts = false;
            OutputStyle = ListOutputFunction.List;
            Stages = new StagesCollectionWithFunctions();
        }

        [LocalizedDisplayName("OutputStyle")]
        [LocalizedCategory("DataDisplay")]
        [XmlElement("OutputStyle")]
        public ListOutputFunction OutputStyle { get; set; }

        /// <summary>
        /// Shown as a localized yes/no through LocalizedBooleanConverter. It stays false unless it
        /// is set, because the constructor does not touch it.
        /// </summary>
        [LocalizedDisplayName("Distinct")]
        [LocalizedCategory("DataDisplay")]
        [XmlElement("Distinct")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool Distinct { get; set; }

        /// <summary>Anzeigen nur der Stageproben von Vorstellungstermine  </summary>
        [LocalizedDisplayName("OnlyStageRehearsal")]
        [LocalizedCategory("Filter")]
        [XmlElement("OnlyStageRehearsal")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool OnlyStageRehearsal { get; set; }

        /// <summary>
        /// Holds ids edited through an activity type editor from the core forms assembly. The XML
        /// element is named ActivityTypes, while the caption key is ActivityCategories.
        /// </summary>
        [LocalizedDisplayName("ActivityCategories")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.ActivityTypeUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        [XmlElement("ActivityTypes")]
        public List<int> ActivityTypes { get; set; }

        /// <summary>
        /// ActivityTypeCategories and Categories share the element type ActivityTypeCategory, but
        /// each is written to its own XML element and is kept independently.
        /// </summary>
        [LocalizedDisplayName("BaseCategories")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ActivityTypeCategory>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ActivityTypeCategory>, TS_Framework.Forms")]
        [XmlElement("ActivityTypeCategories")]
        public CollectionWithFunctions<ActivityTypeCategory> ActivityTypeCategories { get; set; }

        [LocalizedDisplayName("Categories")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ts_Category>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ts_Category>, TS_Framework.Forms")]
        [XmlElement("Categories")]
        public CollectionWithFunctions<ActivityTypeCategory> Categories { get; set; }

        /// <summary>
        /// ProductionTypes and Stages are string collections whose subclasses take their captions
        /// from TreeViewHelper, so the grid shows readable names rather than raw keys.
        /// </summary>
        [LocalizedDisplayName("ActivityConverterFieldInnerSetting_ProductionTypeCaption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.BranchGenreUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<string>, TS_Framework.Forms")]
        [XmlElement("ProductionTypes")]
        public ProductionTypesCollectionWithFunctions ProductionTypes { get; set; }

        [LocalizedDisplayName("ActivityConverterInnerSettings_StagesCaption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.StageTreeUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<string>, TS_Framework.Forms")]
        [XmlElement("Stages")]
        public StagesCollectionWithFunctions Stages { get; set; }

        /// <summary>
        /// Grouping is a string key chosen through an appointment grouping editor.
        /// GroupHeaderFormat, GroupFooterFormat and GroupSeperator are free text in the same
        /// category with no defaults, so they stay null until set.
        /// </summary>
        [LocalizedDisplayName("ActivityConverterFieldInnerSetting_Grouping_DisplayName")]
        [LocalizedCategory("ActivityConverterFieldInnerSetting_Grouping_Category")]
        [Editor("Jalbeno.Core.Forms.UiEditors.AppointmentGroupingUiEdtor, TS_Core.Forms", typeof(UITypeEditor))]
        [XmlElement("Grouping")]
        public string Grouping { get; set; }

        [LocalizedDisplayName("ActivityConverterFieldInnerSetting_GroupheaderFormat_DisplayName")]
        [LocalizedCategory("ActivityConverterFieldInnerSetting_Grouping_Category")]
        [XmlElement("GroupHeaderFormat")]
        public string GroupHeaderFormat { get; set; }

        [LocalizedDisplayName("ActivityConverterFieldInnerSetting_GroupFooterFormat_DisplayName")]
        [LocalizedCategory("ActivityConverterFieldInnerSetting_Grouping_Category")]
        [XmlElement("GroupFooterFormat")]
        public string GroupFooterFormat { get; set; }

        [LocalizedDisplayName("ActivityConverterFieldInnerSetting_GroupSeperator_DisplayName")]
        [LocalizedCategory("ActivityConverterFieldInnerSetting_Grouping_Category")]
        [XmlElement("GroupSeperator")]
        public string GroupSeperator { get; set; }

        /// <summary>
        /// Also set to false explicitly in the constructor, and it carries a localized description
        /// in its own miscellaneous category.
        /// </summary>
        [LocalizedDisplayName("ActivityConverterFieldInnerSetting_IncludeAllMultipartProductionParts_DisplayName")]
        [LocalizedDescription("ActivityConverterFieldInnerSetting_IncludeAllMultipartProductionParts_Description")]
        [LocalizedCategory("ActivityConverterFieldInnerSetting_MiscSettings_Category")]
        [XmlElement("IncludeAllMultipartProductionParts")]
        public bool IncludeAllMultipartProductionParts { get; set; }
    }
}
