/*
 * Holds the filter, sorting and grouping options of a leading-team field, edited in a property
 * grid through the localized names, descriptions, categories and editors on each property. The
 * constructor gives the group, role group, leading list and sorting collections empty instances,
 * sets the sex filter to NotSelect and the cast filter to None. The nullable filters and the
 * grouping strings start as null. Options fall into a Filter category and a Grouping category,
 * which has a primary and a secondary level, each with a grouping kind, a format string and a
 * separator.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class LeadingTeamConverterFieldInnerSetting
    {
        public LeadingTeamConverterFieldInnerSetting()
        {
            // Empty collections rather than null, so the filter lists can be filled in place.
            GroupIds = new CollectionWithFunctions<int>();
            RoleGroups = new List<int>();
            LeadingList = new List<int>();

            // Explicit starting values for both enum filters, NotSelect and None, instead of
            // whatever the enums' first members are.
            SexFilter = PersonFilter.Sex.NotSelect;
            Filter = CastFieldFilter.None;
            Sortings = new CollectionWithFunctions<Sort>();
        }

        /// <summary>
        /// Unlike the other lists, it has an editor but no count type converter.
        /// </summary>
        [LocalizedDisplayName("Leadingteam_ListDisplayName")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.LeadingteamUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        public List<int> LeadingList { get; set; }

        /// <summary>
        /// Role groups use a role-type category editor and show their count through the count type
        /// converter.
        /// </summary>
        [LocalizedDisplayName("RoleArea_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.RoleTypeCategoryUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public List<int> RoleGroups { get; set; }

        [LocalizedDisplayName("CastConvererField_Group_DisplayName")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.GroupUIEditor, TelveTix.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> GroupIds { get; set; }

        /// <summary>
        /// A list of Sort values edited with the generic enum-list editor, so more than one sort
        /// can be picked.
        /// </summary>
        [LocalizedDisplayName("Sorting_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<Sort>, TS_Framework.Forms", typeof(UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<Sort>, TS_Framework.Forms")]
        public CollectionWithFunctions<Sort> Sortings { get; set; }

        /// <summary>
        /// The sex filter carries no type converter attribute, unlike the boolean filters.
        /// </summary>
        [LocalizedDisplayName("SexFilter_Caption")]
        [LocalizedCategory("Filter")]
        public PersonFilter.Sex SexFilter { get; set; }

        /// <summary>
        /// Nullable, so null is a third, unset state besides true and false; it starts as null.
        /// </summary>
        [LocalizedDisplayName("RoleConverterFieldInnerSetting_StarRoleFilterCaption")]
        [LocalizedDescription("RoleConverterFieldInnerSetting_StarRoleFilterDescription")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool? StarRoleFilter { get; set; }

        /// <summary>
        /// Starts as null, like StarRoleFilter.
        /// </summary>
        [LocalizedDisplayName("RoleConverterFieldInnerSetting_HasSetUpTimeFilterCaption")]
        [LocalizedDescription("RoleConverterFieldInnerSetting_HasSetUpTimeFilterDescription")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool? HasSetupTimeFilter { get; set; }

        /// <summary>
        /// Resource keys here are taken with nameof, so a renamed or removed TextResource entry
        /// fails to compile.
        /// </summary>
        [LocalizedDisplayName(nameof(TextResource.CastConverterFieldInnerSetting_UsePrintRoleCaption))]
        [LocalizedDescription(nameof(TextResource.CastConverterFieldInnerSetting_UsePrintRoleDesc))]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool UsePrintRole { get; set; }

        [LocalizedDisplayName(nameof(TextResource.CastConverterFieldInnerSetting_LepoPlacardFilterCaption))]
        [LocalizedDescription(nameof(TextResource.CastConverterFieldInnerSetting_LepoPlacardFilterDesc))]
        [LocalizedCategory("Filter")]
        public CastFieldFilter Filter { get; set; }

        /// <summary>
        /// This and UnderstudyPositionsUpTo are separate nullable ints, each null until set.
        /// </summary>
        [LocalizedDisplayName(nameof(TextResource.CastConverterFieldInnerSetting_UnderstudyPositionsFrom_DisplayName))]
        [LocalizedDescription(nameof(TextResource.CastConverterFieldInnerSetting_UnderstudyPositionsFrom_Description))]
        [LocalizedCategory("Filter")]
        public int? UnderstudyPositionsFrom { get; set; }

        [LocalizedDisplayName(nameof(TextResource.CastConverterFieldInnerSetting_UnderstudyPositionsUpTo_DisplayName))]
        [LocalizedDescription(nameof(TextResource.CastConverterFieldInnerSetting_UnderstudyPositionsUpTo_Description))]
        [LocalizedCategory("Filter")]
        public int? UnderstudyPositionsUpTo { get; set; }

        /// <summary>
        /// No starting value is set in the constructor.
        /// </summary>
        [LocalizedDisplayName(nameof(TextResource.CastConverterFieldInnerSetting_ModulfilterCaption))]
        [LocalizedCategory("Filter")]
        public DataClasses.ts_Module Modul { get; set; }

        /// <summary>
        /// The primary grouping has its kind, a format string and a separator, all under the
        /// Grouping category; the secondary grouping repeats the same three.
        /// </summary>
        [LocalizedDisplayName(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_PrimaryGrouping_DisplayName))]
        [LocalizedDescription(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_PrimaryGrouping_Description))]
        [LocalizedCategory("Grouping")]
        public PrimaryBasicCastGrouping PrimaryGrouping { get; set; }

        /// <summary>
        /// Null until set; the constructor gives no default format.
        /// </summary>
        [LocalizedDisplayName(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_PrimaryGroupingFormat_DisplayName))]
        [LocalizedDescription(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_PrimaryGroupingFormat_Description))]
        [LocalizedCategory("Grouping")]
        public string PrimaryGroupingFormat { get; set; }

        [LocalizedDisplayName(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_PrimaryGroupingSeparator_DisplayName))]
        [LocalizedDescription(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_PrimaryGroupingSeparator__Description))]
        [LocalizedCategory("Grouping")]
        public string PrimaryGroupingSeparator { get; set; }

        /// <summary>
        /// Same three settings as the primary level, for the secondary grouping.
        /// </summary>
        [LocalizedDisplayName(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_SecondaryGrouping_DisplayName))]
        [LocalizedDescription(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_SecondaryGrouping_Description))]
        [LocalizedCategory("Grouping")]
        public SecondaryBasicCastGrouping SecondaryGrouping { get; set; }

        [LocalizedDisplayName(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName))]
        [LocalizedDescription(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_SecondaryGroupingFormat_Description))]
        [LocalizedCategory("Grouping")]
        public string SecondaryGroupingFormat { get; set; }

        [LocalizedDisplayName(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_SecondaryGroupingSeparator_DisplayName))]
        [LocalizedDescription(nameof(TextResource.LeadingTeamConverterFieldInnerSetting_SecondaryGroupingSeparator_Description))]
        [LocalizedCategory("Grouping")]
        public string SecondaryGroupingSeparator { get; set; }
    }
}
