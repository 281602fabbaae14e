using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Jalbeno.DataClasses;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    /// <summary>
    /// Filter and grouping options for role fields; empty lists and null flags mean no restriction
    /// is set.
    /// </summary>
    public class RoleConverterFieldInnerSetting
    {
        /// <summary>
        /// Collections start empty rather than null, so editors and serialization never meet a null
        /// list.
        /// </summary>
        public RoleConverterFieldInnerSetting()
        {
            OwnerGroupIds = new CollectionWithFunctions<int>();
            RoleGroupCategories = new List<int>();
            RoleTypeIds = new List<int>();
            // The filter starts at None rather than the enum's zero value, whatever that value is.
            Filter = CastFieldFilter.None;
        }

        /// <summary>
        /// Rollentyp-Filter.
        /// </summary>
        [LocalizedDisplayName("Leadingteam_ListDisplayName")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.LeadingteamUIEditor, TelveTix.Forms", typeof (UITypeEditor))]
        public List<int> RoleTypeIds { get; set; }

        /// <summary>
        /// Rollenart-Filter.
        /// </summary>
        [LocalizedDisplayName("RoleArea_Caption")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.RoleTypeCategoryUIEditor, TelveTix.Forms", typeof (UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public List<int> RoleGroupCategories { get; set; }

 
        /// <summary>
        /// Gibt die Eigentünergruppen-IDs der Rollenobjekte, auf die gefiltert werden soll.
        /// </summary>
        [LocalizedDisplayName("CastConvererField_Group_DisplayName")]
        [LocalizedCategory("Filter")]
        [Editor("Jalbeno.Core.Forms.UiEditors.GroupUIEditor, TelveTix.Forms", typeof (UITypeEditor))]
        [TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> OwnerGroupIds { get; set; }

        /// <summary>
        /// Star-Filter.
        /// </summary>
        [LocalizedDisplayName("RoleConverterFieldInnerSetting_StarRoleFilterCaption")]
        [LocalizedDescription("RoleConverterFieldInnerSetting_StarRoleFilterDescription")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool? StarRoleFilter { get; set; }

        /// <summary>
        /// Rüstzeit-Filter.
        /// </summary>
        [LocalizedDisplayName("RoleConverterFieldInnerSetting_HasSetUpTimeFilterCaption")]
        [LocalizedDescription("RoleConverterFieldInnerSetting_HasSetUpTimeFilterDescription")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool? HasSetupTimeFilter { get; set; }

        /// <summary>
        /// Drucker-Flag.
        /// </summary>
        [LocalizedDisplayName("CastConverterFieldInnerSetting_UsePrintRoleCaption")]
        [LocalizedDescription("CastConverterFieldInnerSetting_UsePrintRoleDesc")]
        [LocalizedCategory("Filter")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool UsePrintRole { get; set; }

        /// <summary>
        /// Filter auf die Art der Besetzungen.
        /// </summary>
        [LocalizedDisplayName("CastConverterFieldInnerSetting_LepoPlacardFilterCaption")]
        [LocalizedDescription("CastConverterFieldInnerSetting_LepoPlacardFilterDesc")]
        [LocalizedCategory("Filter")]
        public CastFieldFilter Filter { get; set; }

        #region Sonstiges

        /// <summary>
        /// Filter auf Modulzugehörigkeit.
        /// </summary>
        [LocalizedDisplayName("CastConverterFieldInnerSetting_ModulfilterCaption")]
        [LocalizedCategory("Filter")]
        public ts_Module Module { get; set; }

        #endregion


        #region Primary Grouping

        /// <summary>
        /// Gets or sets the primary role grouping.
        /// </summary>
        [LocalizedDisplayName("LeadingTeamConverterFieldInnerSetting_PrimaryGrouping_DisplayName")]
		[LocalizedDescription("LeadingTeamConverterFieldInnerSetting_PrimaryGrouping_Description")]
        [LocalizedCategory("Grouping")]
        public PrimaryRoleGrouping PrimaryGrouping { get; set; }

        /// <summary>
        /// Gets or sets the format of the primary grouping roles.
        /// </summary>
        /// <value>The format of the primary grouping.</value>
        [LocalizedDisplayName("LeadingTeamConverterFieldInnerSetting_PrimaryGroupingFormat_DisplayName")]
		[LocalizedDescription("LeadingTeamConverterFieldInnerSetting_PrimaryGroupingFormat_Description")]
        [LocalizedCategory("Grouping")]
        public string PrimaryGroupingFormat { get; set; }

        /// <summary>
        /// Gets or sets the primary grouping separator.
        /// </summary>
		[LocalizedDisplayName("LeadingTeamConverterFieldInnerSetting_PrimaryGroupingSeparator_DisplayName")]
		[LocalizedDescription("LeadingTeamConverterFieldInnerSetting_PrimaryGroupingSeparator__Description")]
        [LocalizedCategory("Grouping")]
        public string PrimaryGroupingSeparator { get; set; }

        #endregion

        #region Secondary Grouping

        /// <summary>
        /// Gets or sets the role grouping.
        /// </summary>
        [LocalizedDisplayName("RoleConverterFieldInnerSetting_SecondaryGrouping_DisplayName")]
        [LocalizedCategory("Grouping")]
        public SecondaryRoleGrouping SecondaryGrouping { get; set; }

        /// <summary>
        /// Gets or sets the format of the secondary grouping elements.
        /// </summary>
        [LocalizedDisplayName("RoleConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName")]
        [LocalizedDescription("RoleConverterFieldInnerSetting_SecondaryGroupingFormat_Desc")]
        [LocalizedCategory("Grouping")]
        public string SecondaryGroupingFormat { get; set; }

        /// <summary>
        /// Gets or sets the secondary grouping separator.
        /// </summary>
		[LocalizedDisplayName("RoleConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName")]
        [LocalizedCategory("Grouping")]
        public string SecondaryGroupingSeparator { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether user wants to see/print empty roletypes.
        /// </summary>
        /// <value><c>true</c> if they should be displayed; otherwise, <c>false</c>.</value>
        [LocalizedDisplayName("RoleConverterFieldInnerSetting_SecondaryGroupingShowEmptyRoleTypesCaption")]
        [LocalizedDescription("RoleConverterFieldInnerSetting_SecondaryGroupingShowEmptyRoleTypesDesc")]
        [LocalizedCategory("Grouping")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool SecondaryGroupingShowEmptyRoleTypes { get; set; }

        #endregion
    }
}
