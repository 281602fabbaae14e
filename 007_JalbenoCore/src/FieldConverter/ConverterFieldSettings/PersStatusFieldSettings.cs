/*
 * Settings for a list field over person status records. The inner object carries the filter,
 * grouping and sort choices shown in a property grid, and the outer setting shares one
 * PersStatusConverter across instances. Shift types can arrive either as older numeric TypeIds or
 * as node names. Reading ShiftTypeNodes turns any pending TypeIds into names and clears them, and
 * ShiftTypes resolves those names into a cached set. Configure replaces any existing columns with
 * a single last-name column and sets the sort to person name.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Guard = Jalbeno.Framework.Guard.Guard;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Linq;
  using Base;
  using DataClasses.Dispo;
  using DataTypes.Enums;
  using FieldConverter.ConverterFields;
  using FieldConverter.Tools;
  using Framework.Annotations;

  [XmlRoot]
  public class PersStatusListConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
  {
    /// <summary>
    /// Cache behind ShiftTypes, filled on first read.
    /// </summary>
    private HashSet<ts_DataAZTypen> m_shiftTypes;
    private CollectionWithFunctions<eStatusStatus> m_status;
    private List<string> m_shiftTypeNodes;
    private CollectionWithFunctions<int> m_groupIds;
    private CollectivesOrPersonsFilter m_collectiveOrPersonFilter;
    private AvailableStatus? m_availableStatus;
    private StatusGrouping m_grouping;
    private string m_groupSeparator;
    private CollectionWithFunctions<int> m_contactCategories;
    private PersStatusSort m_sort;
    private bool m_showOnlyFirstOccurence;

    /// <summary>
    /// Collections are created here so that the filters start empty rather than null;
    /// CollectiveOrPersonFilter, AvailableStatus, Grouping and Sort keep their type defaults.
    /// </summary>
    public PersStatusListConverterFieldInnerSettings()
    {
      Status = new CollectionWithFunctions<eStatusStatus>();
      ContactCategories = new CollectionWithFunctions<int>(i => i.ToString(), i => i.ToString());
      GroupIds = new CollectionWithFunctions<int>(i => i.ToString(), i => i.ToString());
      TypeIds = new CollectionWithFunctions<int>(i => i.ToString(), i => i.ToString());

      OutputFunction = OutputFunction.List;
      // The verbatim string holds the two characters backslash and n, not a line break.
      GroupSeperator = @"\n";
    }

    [LocalizedDisplayName(nameof(Resources.Status_attributeName))]
    [LocalizedCategory(nameof(Resources.Filter))]
    [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ts_DataPersStatus.eStatusStatus>, TS_Framework.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ts_DataPersStatus.eStatusStatus>, TS_Framework.Forms")]
    public CollectionWithFunctions<eStatusStatus> Status
    {
      get => m_status;
      set => m_status = value;
    }

    /// <summary>
    /// Hidden from the grid; it only carries old ids until ShiftTypeNodes converts them.
    /// </summary>
    [Browsable(false)]
    public CollectionWithFunctions<int> TypeIds { get; set; }

    /// <summary>
    /// Computed on first read and then cached, so later changes to ShiftTypeNodes do not refresh
    /// it; excluded from XML. If the lookup returns null, the cache stays null and the lookup runs
    /// again on the next read.
    /// </summary>
    [CanBeNull]
    [XmlIgnore]
    [Browsable(false)]
    public HashSet<ts_DataAZTypen> ShiftTypes => m_shiftTypes ?? (m_shiftTypes = TreeViewHelper.GetShiftTypesByName(ShiftTypeNodes)?.ToHashSet());

    [Editor("Jalbeno.Core.Forms.UiEditors.DispoShiftTypesTreeNodeUIEditor, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedDisplayName(nameof(Resources.Type_AttributeName))]
    [LocalizedCategory(nameof(Resources.Filter))]
    public List<string> ShiftTypeNodes
    {
      get
      {
        // Reading this property has a side effect. Pending TypeIds are translated into node names,
        // replacing the stored names, and TypeIds is then emptied so the conversion happens only
        // once. For example, TypeIds {3, 7} yields the node names for ids 3 and 7 and leaves
        // TypeIds empty.
        if (TypeIds.Count > 0)
        {
          m_shiftTypeNodes = TreeViewHelper.GetShiftTypesNodeNamesByOldId(TypeIds);

          TypeIds = new CollectionWithFunctions<int>(n => n.ToString(), n => n.ToString());
        }

        return m_shiftTypeNodes;
      }
      set => m_shiftTypeNodes = value;
    }

    [Editor("Jalbeno.Core.Forms.UiEditors.GroupUIEditor, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedCategory(nameof(Resources.Filter))]
    [LocalizedDisplayName(nameof(Resources.CastConvererField_Group_DisplayName))]
    public CollectionWithFunctions<int> GroupIds
    {
      get => m_groupIds;
      set => m_groupIds = value;
    }

    [LocalizedCategory(nameof(Resources.Filter))]
    [LocalizedDisplayName(nameof(Resources.CollectiveOrPersonFilter_Name))]
    public CollectivesOrPersonsFilter CollectiveOrPersonFilter
    {
      get => m_collectiveOrPersonFilter;
      set => m_collectiveOrPersonFilter = value;
    }

    [LocalizedCategory(nameof(Resources.Filter))]
    [LocalizedDisplayName(nameof(Resources.AvailableStatusFilter_Name))]
    public AvailableStatus? AvailableStatus
    {
      get => m_availableStatus;
      set => m_availableStatus = value;
    }

    [LocalizedCategory(nameof(Resources.Grouping))]
    [LocalizedDisplayName(nameof(Resources.Status_Grouping))]
    public StatusGrouping Grouping
    {
      get => m_grouping;
      set => m_grouping = value;
    }

    [LocalizedCategory(nameof(Resources.Grouping))]
    [LocalizedDisplayName(nameof(Resources.PersStatusListConverterFieldInnerSetting_GroupSeperator_Caption))]
    public string GroupSeperator
    {
      get => m_groupSeparator;
      set => m_groupSeparator = value;
    }

    [Editor("Jalbeno.Core.Forms.UiEditors.ContactCategoryUIEditor, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedCategory(nameof(Resources.Filter))]
    [LocalizedDisplayName(nameof(Resources.PersStatusList_ContactCategoryDisplayName))]
    public CollectionWithFunctions<int> ContactCategories
    {
      get => m_contactCategories;
      set => m_contactCategories = value;
    }

    [LocalizedCategory(nameof(Resources.Filter))]
    [LocalizedDisplayName(nameof(Resources.PersStatusList_Sort_DisplayName))]
    public PersStatusSort Sort
    {
      get => m_sort;
      set => m_sort = value;
    }

    [LocalizedCategory(nameof(Resources.Filter))]
    [LocalizedDisplayName(nameof(Resources.PersStatusList_ShowOnlyFirstOccurence_DisplayName))]
    [TypeConverter(typeof(LocalizedBooleanConverter))]
    public bool ShowOnlyFirstOccurence
    {
      get => m_showOnlyFirstOccurence;
      set => m_showOnlyFirstOccurence = value;
    }
  }

  public class PersStatusListConverterFieldSettings : ListConverterFieldSettingBase
  {
    static PersStatusListConverterFieldSettings()
    {
      // Created with a null argument and advanced once; every instance returns this same
      // converter.
      m_converter = new PersStatusConverter(null);
      m_converter.MoveNext();
    }

    public PersStatusListConverterFieldSettings()
    {
      Settings = new PersStatusListConverterFieldInnerSettings();
    }

    public PersStatusListConverterFieldInnerSettings XmlSettings
    {
      get => Settings as PersStatusListConverterFieldInnerSettings;
      set => Settings = value;
    }

    private static readonly PersStatusConverter m_converter;

    protected override IConverter GetConverter() =>
      m_converter;

    public override void Configure()
    {
      // Unlike the settings that only fill an empty list, this Configure always sets the sort and
      // always overwrites ListSettings.
      XmlSettings.Sort = PersStatusSort.PersonName;

      ListSettings = new List<ConverterFieldContentSetting>
                     {
                       new ConverterFieldContentSetting
                       {
                         // Because the path is built with nameof, it reads "person.lastname".
                         Order = 5, OutputFormat = "[Value]", OutputPath = $"{nameof(ts_DataPersStatus.person)}.{nameof(ts_DataPersStatus.person.lastname)}"
                       }
                     };
    }
  }
}
