/*
 * Maps journey timetable documents to converter fields and sub-converters. The single field,
 * "activities", is found case-insensitively. Names prefixed "document." go to a common document
 * converter, and names prefixed "activity." go to an activity converter. The child names
 * Activities and Activity build converters on CurrentItem. A null document still yields converters
 * over null. A document without activities yields an EmptyConverter for the "activity." prefix and
 * the Activity child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Dispo.JourneyTimetable;

public class JourneyTimetableDocumentConverter: ConverterBase<JourneyTimetableDocument>
{
  /// <summary>
  /// The key is "activities", from nameof lowered. The OrdinalIgnoreCase comparer lets "Activities"
  /// match it too.
  /// </summary>
  private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
  {
    new JourneyTimetableDocumentActivityConverterField(nameof(JourneyTimetableDocument.Activities).ToLowerInvariant()),
  }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

  /// <summary>
  /// For a non-null document, the "document." handler gets a new, empty CommonDocumentData rather
  /// than data taken from the document. The null casts pick the single-item constructor overloads.
  /// </summary>
  private static readonly Dictionary<string, Func<JourneyTimetableDocument, IConverter>> SubConverterLookup =
    new()
    {
      {
        "document.",
        document => document == null
          ? new CommonDocumentDataConverter((CommonDocumentData)null)
          : new CommonDocumentDataConverter(new CommonDocumentData())
      },
      {
        "activity.",
        document => document == null
          ? new ActivityConverter((ts_DataActivity)null)
          : document.Activities.Count == 0
            ? new EmptyConverter()
            : new ActivityConverter(document.Activities)
      }
    };

  /// <summary>
  /// These converters are used without a prefix. The list holds the same common document factory as
  /// the "document." entry.
  /// </summary>
  private static List<Func<JourneyTimetableDocument, IConverter>> DirectSubConverterList = new()
  {
    document => document == null
      ? new CommonDocumentDataConverter((CommonDocumentData)null)
      : new CommonDocumentDataConverter(new CommonDocumentData())
  };

  public JourneyTimetableDocumentConverter(JourneyTimetableDocument data) : base(data)
  {
  }

  public JourneyTimetableDocumentConverter([CanBeNull] IList<JourneyTimetableDocument> data) : base(data)
  {
  }

  public JourneyTimetableDocumentConverter(IEnumerable<JourneyTimetableDocument> data) : base(data)
  {
  }

  public override string FieldNamePrefix => "document.";
  public override Dictionary<string, IConverterField> Fields => FieldsLookup;

  public override Dictionary<string, Func<JourneyTimetableDocument, IConverter>> SubConverter => SubConverterLookup;

  protected override List<Func<JourneyTimetableDocument, IConverter>> DirectSubConverter => DirectSubConverterList;

  /// <summary>
  /// A new dictionary is built on each call, and its keys compare case-insensitively.
  /// </summary>
  public override IDictionary<string, Func<IConverter>> GetChildConverter() =>
    new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
    {
      { "Activities", GetActivitiesConverter },
      { "Activity", GetActivityConverter }
    };

  /// <summary>
  /// An empty activity list gives an EmptyConverter. With no current item, this returns an activity
  /// converter over null.
  /// </summary>
  [NotNull]
  private IConverter GetActivityConverter()
  {
    if (CurrentItem != null) return CurrentItem.Activities.Count == 0 ? new EmptyConverter() : new ActivityConverter(CurrentItem.Activities);

    return new ActivityConverter((ts_DataActivity)null);
  }
  /// <summary>
  /// Unlike GetActivityConverter, this still returns an ActivityConverter when the list is empty.
  /// </summary>
  [NotNull]
  private IConverter GetActivitiesConverter()
  {
    if (CurrentItem != null) return new ActivityConverter(CurrentItem.Activities);

    return new ActivityConverter((ts_DataActivity)null);
  }
}
