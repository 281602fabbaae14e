/*
 * Exposes a timetable document's activities to the field converter as a single activity field,
 * whatever selection is requested.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;

namespace Jalbeno.Dispo.JourneyTimetable;

public class JourneyTimetableDocumentActivityConverterField : ActivityConverterFieldBase<JourneyTimetableDocument>
{
  public JourneyTimetableDocumentActivityConverterField([NotNull] string fieldName) : base(fieldName)
  {
  }

  /// <summary>
  /// The setting and the filter are ignored, and every activity of the document is returned
  /// unfiltered.
  /// </summary>
  protected override IEnumerable<ts_DataActivity>
    GetActivitiesBySettings(JourneyTimetableDocument data,
      ActivityConverterFieldInnerSetting activityConverterFieldSetting, ActivityFilter filter)
  {
    return data.Activities;
  }

  /// <summary>
  /// The field parameter is ignored as well, so requests by parameter and by setting return the
  /// same list.
  /// </summary>
  protected override IEnumerable<ts_DataActivity> GetActivitiesByFieldConverterParameter(
    JourneyTimetableDocument data, ActivityFieldParameter activityFieldParameter)
  {
    return data.Activities;
  }
}
