/*
 * Holds the options of a cast list field: filters on roles, task areas, persons, groups, status
 * and flags, plus output formats, grouping formats and sort order. Properties carry localized
 * names, categories, editors and type converters for display in a property grid, and XmlIgnore and
 * XmlElement shape how they are stored. Grouping and XmlGrouping share one backing field; only the
 * Grouping setter can clear HideFirstPeriod. CastStatus is derived from CastStatusNodes on first
 * read and then cached in a private field.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
	public class CastConverterFieldInnerSetting : DynamicListConverterFieldInnerSettings
	{
		#region Constructors

		/// <summary>
		/// The collections start empty. The task area, person and group id filters each get two
		/// functions that both turn an int into its string, so 42 becomes "42". SexFilter and
		/// GuestFilter default to both, OutputFunction to List and HideFirstPeriod to true.
		/// NotCastedRolesOutputFormat starts as an empty string, while the other strings, the bool?
		/// filters and CastStatusNodes stay null.
		/// </summary>
		public CastConverterFieldInnerSetting()
		{
			NotCastedRolesOutputFormat = string.Empty;

			RoleGroups = new List<int>();
			TaskAreaIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString());

			PersonIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString());
            GroupIds = new CollectionWithFunctions<int>(a => a.ToString(), a => a.ToString());

			Sortings = new CollectionWithFunctions<Sort>();

			SexFilter = PersonFilter.Sex.both;

			// OutputFunction is not declared in this class, so this assigns an inherited member.
			OutputFunction = Jalbeno.Core.FieldConverter.Tools.OutputFunction.List;

			GuestFilter = ts_DataAddressPlan.ContractType.Both;

			HideFirstPeriod = true;
		}

		#endregion

		#region PublicProperties

		[LocalizedDisplayName("RoleArea_Caption")]
		[LocalizedCategory("Filter")]
		[Editor("Jalbeno.Core.Forms.UiEditors.RoleTypeCategoryUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		public List<int> RoleGroups { get; set; }

		[LocalizedDisplayName("ShowOnlyOnPremiereActivity_Caption")]
		[LocalizedCategory("Filter")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool OnlyIfPremier { get; set; }

		[LocalizedDescription("OutputOnlyIfNotDefault_Description")]
		[LocalizedDisplayName("OutputOnlyIfNotDefault_DisplayName")]
		[LocalizedCategory("CastNotDefaultSettings_CategoryCaption")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool OutputOnlyIfNotDefault { get; set; }

		[LocalizedDescription("AddProductionTeam_Description")]
		[LocalizedDisplayName("AddProductionTeam_DisplayName")]
		[LocalizedCategory("CastNotDefaultSettings_CategoryCaption")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool AddProductionTeam { get; set; }

		[LocalizedDisplayName("TaskAreas_Caption")]
		[LocalizedCategory("Filter")]
		[Editor("Jalbeno.Core.Forms.UiEditors.TaskAreaUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		public CollectionWithFunctions<int> TaskAreaIds { get; set; }

		[LocalizedDisplayName("CastConverterNegativePersonList_DisplayName")]
		[LocalizedCategory("Filter")]
		[Editor("Jalbeno.Core.Forms.UiEditors.PersonListUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		public CollectionWithFunctions<int> PersonIds { get; set; }

		[LocalizedDisplayName("CastConvererField_Group_DisplayName")]
		[LocalizedCategory("Filter")]
		[Editor("Jalbeno.Core.Forms.UiEditors.GroupUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
        public CollectionWithFunctions<int> GroupIds { get; set; }

		/// <summary>
		/// Starts as an empty string from the constructor, unlike the other format and separator
		/// strings here, which start null.
		/// </summary>
		[LocalizedDisplayName("NotCastedRolesOutputFormat_Caption")]
		[LocalizedCategory("CastNotDefaultSettings_CategoryCaption")]
		public string NotCastedRolesOutputFormat { get; set; }

		[LocalizedDisplayName("Sorting_Caption")]
		[LocalizedCategory("Filter")]
		[Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<Sort>, TS_Framework.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<Sort>, TS_Framework.Forms")]
		public CollectionWithFunctions<Sort> Sortings { get; set; }

		[LocalizedDisplayName("SexFilter_Caption")]
		[LocalizedCategory("Filter")]
		public PersonFilter.Sex SexFilter { get; set; }

		[LocalizedDisplayName("GuestFilter_Caption")]
		[LocalizedCategory("Filter")]
		public ts_DataAddressPlan.ContractType GuestFilter { get; set; }

		[LocalizedDisplayName("GuestsInCapitalLettersSetting_Caption")]
		[LocalizedCategory("GuestsInCapitalLettersSetting_CategoryCaption")]
		public bool GuestsInCapitalLetters { get; set; }

		/// <summary>
		/// Defaults to true in the constructor; apart from direct assignment, only the Grouping
		/// setter changes it.
		/// </summary>
		[LocalizedDisplayName("CastConverterFieldInnerSetting_GroupingHideFirstPeriod_Caption")]
		[LocalizedDescription("CastConverterFieldInnerSetting_GroupingHideFirstPeriod_Description")]
		[LocalizedCategory("Grouping")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool HideFirstPeriod { get; set; }

		[LocalizedDisplayName("CastConverterFieldInnerSetting_GroupFormat_Caption")]
		[LocalizedDescription("CastConverterFieldInnerSetting_GroupFormat_Description")]
		[LocalizedCategory("Grouping")]
		public string GroupFormat { get; set; }

		/// <summary>
		/// For example, a new instance has HideFirstPeriod true. Assigning
		/// ProductionPartStartEndForced to Grouping sets it to false, while assigning the same
		/// value to XmlGrouping leaves it true.
		/// </summary>
		[LocalizedDisplayName("CastConverterFieldInnerSetting_Grouping_Caption")]
		[LocalizedDescription("CastConverterFieldInnerSetting_Grouping_Desc")]
		[LocalizedCategory("Grouping")]
		[XmlIgnore]
		public CastGrouping Grouping
		{
			get => m_grouping;
			// Choosing ProductionPartStartEndForced always clears HideFirstPeriod. Setting
			// HideFirstPeriod to true afterwards turns it back on. Loading goes through
			// XmlGrouping, so a stored HideFirstPeriod is kept.
			set
			{
				m_grouping = value;
				// The check runs after the field is assigned and only for this one value.
				// Switching to any other grouping leaves HideFirstPeriod as it is, so a value
				// cleared earlier stays false.
				if (m_grouping == CastGrouping.ProductionPartStartEndForced)
				{
					HideFirstPeriod = false;
				}
			}
		}

		/// <summary>
		/// Grouping as stored in the "Grouping" element; setting it leaves HideFirstPeriod as it is.
		/// </summary>
		[Browsable(false)]
		[XmlElement("Grouping")]
		public CastGrouping XmlGrouping
		{
			get => m_grouping;
			set => m_grouping = value;
		}

		[LocalizedDisplayName("CastConverterFieldInnerSetting_GroupSeperator_Caption")]
		[LocalizedCategory("Grouping")]
		public string GroupSeperator { get; set; }

		[LocalizedDisplayName("CastConverterFieldInnerSetting_TextBeforeGroupMembers_Caption")]
		[LocalizedDescription("CastConverterFieldInnerSetting_TextBeforeGroupMembers_Description")]
		[LocalizedCategory("Grouping")]
		public string TextBeforeGroupMembers { get; set; }

		[LocalizedDisplayName("CastConverterFieldInnerSetting_SecondaryGrouping_DisplayName")]
		[LocalizedDescription("CastConverterFieldInnerSetting_SecondaryGrouping_Description")]
		[LocalizedCategory("Grouping")]
		public SecondaryCastGrouping SecondaryGrouping { get; set; }

		[LocalizedDisplayName("CastConverterFieldInnerSetting_SecondaryGroupingFormat_DisplayName")]
		[LocalizedDescription("CastConverterFieldInnerSetting_SecondaryGroupingFormat_Description")]
		[LocalizedCategory("Grouping")]
		public string SecondaryGroupingFormat { get; set; }

		[LocalizedDisplayName("CastConverterFieldInnerSetting_SecondaryGroupingSeperator_DisplayName")]
		[LocalizedDescription("CastConverterFieldInnerSetting_SecondaryGroupingSeperator_Description")]
		[LocalizedCategory("Grouping")]
		public string SecondaryGroupingSeperator { get; set; }

		[LocalizedDisplayName("CastConverterFieldInnerSetting_LepoPlacardFilterCaption")]
		[LocalizedDescription("CastConverterFieldInnerSetting_LepoPlacardFilterDesc")]
		[LocalizedCategory("Filter")]
		public CastFieldFilter Filter { get; set; }

		[LocalizedDisplayName("CastConverterFieldInnerSetting_UsePrintRoleCaption")]
		[LocalizedDescription("CastConverterFieldInnerSetting_UsePrintRoleDesc")]
		[LocalizedCategory("Filter")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool UsePrintRole { get; set; }

		[LocalizedDisplayName("RoleConverterFieldInnerSetting_StarRoleFilterCaption")]
		[LocalizedDescription("RoleConverterFieldInnerSetting_StarRoleFilterDescription")]
		[LocalizedCategory("Filter")]
		[TypeConverter(typeof(LocalizedNullableBooleanConverter))]
		public bool? StarRoleFilter { get; set; }

		[LocalizedDisplayName("RoleConverterFieldInnerSetting_HasSetUpTimeFilterCaption")]
		[LocalizedDescription("RoleConverterFieldInnerSetting_HasSetUpTimeFilterDescription")]
		[LocalizedCategory("Filter")]
		[TypeConverter(typeof(LocalizedNullableBooleanConverter))]
		public bool? HasSetUpTimeFilter { get; set; }

		[LocalizedDisplayName("CastConverterFieldInnerSetting_ModulfilterCaption")]
		[LocalizedCategory("Filter")]
		public ts_Module Modul { get; set; }

		[LocalizedDisplayName("CastConverterFieldInnerSetting_OnlyCoachCaption")]
		[LocalizedDescription("CastConverterFieldInnerSetting_OnlyCoachDescription")]
		[LocalizedCategory("Filter")]
		[TypeConverter(typeof(LocalizedBooleanConverter))]
		public bool OnlyCoach { get; set; }

		[LocalizedDisplayName("RoleConverterFieldInnerSetting_OnlyCoverFilterCaption")]
		[LocalizedDescription("RoleConverterFieldInnerSetting_OnlyCoverFilterDescription")]
		[LocalizedCategory("Filter")]
		[TypeConverter(typeof(LocalizedNullableBooleanConverter))]
		public bool? OnlyCover { get; set; }

		/// <summary>
		/// The constructor does not create this list, so it stays null until it is assigned or
		/// loaded; CastStatus resolves its names.
		/// </summary>
		[LocalizedDisplayName("CastConverterFieldInnerSetting_CastStatus")]
		[LocalizedCategory("Filter")]
		[Editor("Jalbeno.Core.Forms.UiEditors.CastStatusTreeNodeUIEditor, TS_Core.Forms", typeof(UITypeEditor))]
		[TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
		public List<string> CastStatusNodes { get; set; }

		/// <summary>
		/// On the first read, the names in CastStatusNodes are resolved with
		/// GetCastStatusTypesByName and the set is stored in m_castStatus; later reads return that
		/// stored set without reading CastStatusNodes again. A null lookup result is not stored, so
		/// the lookup runs again on the next read. XmlIgnore keeps this derived set out of the
		/// stored form, which holds only the node names.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore, CanBeNull]
		public HashSet<ts_DataCastStatus> CastStatus => m_castStatus ?? (m_castStatus = CastStatusNodes.GetCastStatusTypesByName()?.ToHashSet());

		#endregion

		#region FieldsAndProperties

		/// <summary>
		/// Backing value shared by Grouping and XmlGrouping.
		/// </summary>
		private CastGrouping m_grouping;
		/// <summary>
		/// Cache for CastStatus; it stays null until a read finds a non-null lookup result.
		/// </summary>
		private HashSet<ts_DataCastStatus> m_castStatus;

		#endregion
	}
}
