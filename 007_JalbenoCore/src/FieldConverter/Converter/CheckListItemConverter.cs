/*
 * Turns checklist items into named text fields under the "CheckListItem." prefix, for one item or
 * a list. Besides its own fields, it offers a child converter over an item's sub-items. It also
 * offers a sub-converter that exposes the assigned person through the contact converter. The field
 * and sub-converter tables are static and shared by all instances, and their keys ignore case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter;

public class CheckListItemConverter : ConverterBase<ts_DataCheckListItem>
{
  public CheckListItemConverter([CanBeNull] IList<ts_DataCheckListItem> data)
    : base(data)
  {
  }

  public CheckListItemConverter([CanBeNull] ts_DataCheckListItem data)
    : base(data)
  {
  }

  public override string FieldNamePrefix => "CheckListItem.";

  public override Dictionary<string, IConverterField> Fields => FieldsLookup;

  /// <summary>
  /// Builds a fresh table on each call. The "ChildItems" factory reads CurrentItem only when
  /// invoked, and without a current item it yields a converter over a null item instead of touching
  /// ChildCheckListItems.
  /// </summary>
  public override IDictionary<string, Func<IConverter>> GetChildConverter() =>
    new Dictionary<string, Func<IConverter>>
    {
      {
        "ChildItems",
        () =>
          CurrentItem == null
            ? new CheckListItemConverter((ts_DataCheckListItem)null)
            : new CheckListItemConverter(CurrentItem.ChildCheckListItems)
      }
    };

  public override Dictionary<string, Func<ts_DataCheckListItem, IConverter>> SubConverter => SubConverterLookup;

  private static readonly Dictionary<string, IConverterField> FieldsLookup =
  new IConverterField[]
  {
    new DynamicConverterField<ts_DataCheckListItem>("Sort",
      Resources.CheckListItemConverter_Sort_Description,
      (data, sett) => data.Sort.ToString("N0")),
    new DynamicConverterField<ts_DataCheckListItem>("ListingSort",
      Resources.CheckListItemConverter_ListingSort_Description,
      (data, sett) =>
        data.MainCheckListItem != null
          ? data.MainCheckListItem.Sort.ToString("N0") + "." + data.Sort.ToString("N0")
          : data.Sort.ToString("N0")),
    new DynamicConverterField<ts_DataCheckListItem>("Name", Resources.CheckListItemConverter_Name_Description,
      (data, sett) => data.Name),
    new DynamicConverterField<ts_DataCheckListItem>("Description",
      Resources.CheckListItemConverter_Description_Description, (data, sett) => data.Description),
    new DynamicEnumConverterField<ts_DataCheckListItem>("Status", Resources.CheckListItemConverter_Status_Description,
      data => data.Status),
    new DynamicBoolConverterField<ts_DataCheckListItem>("Available",
      Resources.CheckListItemConverter_Available_Description, data => data.Available),
    new DynamicConverterField<ts_DataCheckListItem>("Note", Resources.CheckListItemConverter_Note_Description,
      (data, sett) => data.Note),
    new DynamicBoolConverterField<ts_DataCheckListItem>("IsMain",
      Resources.CheckListItemConverter_IsMain_Description, data => !data.MainCheckListItemId.HasValue)
  }.ToDictionary(a => a.Name, a => a, System.StringComparer.OrdinalIgnoreCase);

  /// <summary>
  /// Maps "Person." to a contact converter. A null item still gets a contact converter over a null
  /// person, while an item without a person gets an empty converter.
  /// </summary>
  private static new readonly Dictionary<string, Func<ts_DataCheckListItem, IConverter>> SubConverterLookup =
    new(System.StringComparer.OrdinalIgnoreCase)
    {
      {
        "Person.",
        (a =>
          a == null
            ? new ContactConverter((ts_DataPerson)null)
            : a.Person != null
              ? new ContactConverter(a.Person)
              : new EmptyConverter(string.Empty))
      }
    };
}
