/*
 * Settings for a list field over persons. The inner object holds the person filters and the
 * "anyway" status and activity choices, and the outer setting shares one ContactConverter built
 * over an empty person sequence. Reading AnywayStatusTypeNodes turns any pending numeric
 * AnywayStatusTypeIds into node names, and AnywayStatusTypes resolves those names into shift types
 * and caches them. Configure resets both the output columns and the whole inner setting. It then
 * seeds ContractTypeIds with contract-category types whose module lies within the artistic module
 * flags.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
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
  using DataTypes.Enums;
  using FieldConverter.ConverterFields;
  using Framework.Annotations;
  using ConvertersContact = Jalbeno.Core.FieldConverter;

  public class PersonListConverterFieldInnerSetting : DynamicListConverterFieldInnerSettings
  {
    /// <summary>
    /// Cache behind AnywayStatusTypes, filled on first read.
    /// </summary>
    private HashSet<ts_DataAZTypen> m_anywayStatusTypeNodes;
    /// <summary>
    /// Backing list for AnywayStatusTypeNodes.
    /// </summary>
    private List<string> m_anywayStatusTypeNodes1;

    public PersonListConverterFieldInnerSetting()
    {
      // Only the status collections are created here; ContractTypeIds, ContractModuleGroupIds and
      // ContactCategoryIds stay null until they are assigned.
      OutputFunction = OutputFunction.List;

      AnywayStatusStatus = new CollectionWithFunctions<eStatusStatus>();
      AnywayStatusTypeIds = new CollectionWithFunctions<int>(i => i.ToString(), i => i.ToString());
    }

    [LocalizedCategory("PersonListConverterFieldInnerSetting_AnywayProperties")]
    [Editor("Jalbeno.Framework.Forms.GenericEnumListUIEditor<ts_DataPersStatus.eStatusStatus>, TS_Framework.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.GenericExpandableObjectConverterList<ts_DataPersStatus.eStatusStatus>, TS_Framework.Forms")]
    [LocalizedDisplayName("PersonListConverterFieldInnerSetting_AnywayStatusStatus")]
    public CollectionWithFunctions<eStatusStatus> AnywayStatusStatus { get; set; }

    /// <summary>
    /// Hidden from the grid; it only carries old ids until AnywayStatusTypeNodes converts them.
    /// </summary>
    [Browsable(false)]
    public CollectionWithFunctions<int> AnywayStatusTypeIds { get; set; }

    [Editor("Jalbeno.Core.Forms.UiEditors.DispoShiftTypesTreeNodeUIEditor, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedCategory("PersonListConverterFieldInnerSetting_AnywayProperties")]
    public List<string> AnywayStatusTypeNodes
    {
      get
      {
        // Reading this property has a side effect: pending ids are turned into node names,
        // replacing the stored names, and the id collection is emptied so the conversion runs only
        // once.
        if (AnywayStatusTypeIds.Count > 0)
        {
          m_anywayStatusTypeNodes1 = TreeViewHelper.GetShiftTypesNodeNamesByOldId(AnywayStatusTypeIds);

          AnywayStatusTypeIds = new CollectionWithFunctions<int>(i => i.ToString(), i => i.ToString());
        }

        return m_anywayStatusTypeNodes1;
      }
      set => m_anywayStatusTypeNodes1 = value;
    }

    [CanBeNull]
    [XmlIgnore]
    [Browsable(false)]
    public HashSet<ts_DataAZTypen> AnywayStatusTypes => m_anywayStatusTypeNodes ?? (m_anywayStatusTypeNodes = TreeViewHelper.GetShiftTypesByName(AnywayStatusTypeNodes)?.ToHashSet());

    [Editor("Jalbeno.Core.Forms.UiEditors.ActivityTypeTreeUIEditor, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedCategory("PersonListConverterFieldInnerSetting_AnywayProperties")]
    [LocalizedDisplayName("PersonListConverterFieldInnerSetting_AnywayActivityTypeNames")]
    public List<string> AnywayActivityTypeNames { get; set; }

    [Editor("Jalbeno.Core.Forms.UiEditors.ContractTypeTreeUIEditors, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedCategory("PersonListConverterFieldInnerSetting_Filter")]
    [LocalizedDisplayName("PersonListConverterFieldInnerSetting_ContractTypes")]
    public CollectionWithFunctions<int> ContractTypeIds { get; set; }

    [LocalizedCategory("PersonListConverterFieldInnerSetting_Filter")]
    [Editor("Jalbeno.Core.Forms.UiEditors.GroupUIEditor, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedDisplayName("PersonListConverterFieldInnerSetting_ContractGroups")]
    public List<int> ContractModuleGroupIds { get; set; }

    [LocalizedCategory("PersonListConverterFieldInnerSetting_Filter")]
    [LocalizedDisplayName("CollectiveOrPersonFilter_Name")]
    public CollectivesOrPersonsFilter CollectivesOrPersonsFilter { get; set; }

    [LocalizedCategory("PersonListConverterFieldInnerSetting_Filter")]
    [Editor("Jalbeno.Core.Forms.UiEditors.ContactCategoryUIEditor, TS_Core.Forms", typeof(UITypeEditor)),
     TypeConverter("Jalbeno.Framework.Forms.ExpandableObjectConverterCount, TS_Framework.Forms")]
    [LocalizedDisplayName("PersonListConverterFieldInnerSetting_ContactCategories")]
    public CollectionWithFunctions<int> ContactCategoryIds { get; set; }
  }

  public class PersonListConverterFieldSettings : ListConverterFieldSettingBase
  {
    static PersonListConverterFieldSettings()
    {
      // Built over an empty person sequence and advanced once; every instance shares it through
      // GetConverter.
      m_converter = new ConvertersContact.ContactConverter(Enumerable.Empty<ts_DataPerson>());
      m_converter.MoveNext();
    }

    public PersonListConverterFieldSettings()
    {
      Settings = new PersonListConverterFieldInnerSetting();
    }

    private static readonly ConvertersContact.ContactConverter m_converter;

    protected override IConverter GetConverter() =>
      m_converter;

    public PersonListConverterFieldInnerSetting XmlSetting
    {
      get => Settings as PersonListConverterFieldInnerSetting;
      set => Settings = value;
    }

    public override void Configure()
    {
      // Replaces any existing columns with a single last-name column.
      ListSettings = new List<ConverterFieldContentSetting>
      {
        new ConverterFieldContentSetting
        {
          Order = 5, OutputFormat = "[Value]", OutputPath = nameof(ts_DataPerson.lastname)
        }
      };

      // The query is deferred and runs when AddRange enumerates it. HasFlag is true when every bit
      // of t.Module is set in ArtisticModules, so a Module of 0 always passes.
      var defaultValues = ts_evt.DataCache.GetMasterDataList<ts_DataContractType_C, ts_DataContractType>()
                                .Where(t => t.ContractTypesCategory == ts_DataContractType.eContractTypesCategory.Contracts && ts_DataOwnerGroup.ArtisticModules.HasFlag(t.Module))
                                .Select(t => t.ContractTypeId);

      // Replaces the whole inner setting and discards earlier filters; ContractTypeIds needs its
      // own collection because the constructor leaves it null.
      XmlSetting = new PersonListConverterFieldInnerSetting { ContractTypeIds = new CollectionWithFunctions<int>(i => i.ToString(), i => i.ToString()) };

      XmlSetting.ContractTypeIds.AddRange(defaultValues);
    }
  }
}
