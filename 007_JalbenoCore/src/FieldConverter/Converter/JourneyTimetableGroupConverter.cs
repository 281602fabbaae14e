/*
 * Exposes timetable journey groups under the "JourneyGroup." prefix, giving their name and short
 * name as text. Only a single group can be supplied, since there is no list constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo.Timetable;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter;

public class JourneyTimetableGroupConverter : ConverterBase<ts_DataJourneyGroup>
{
  public JourneyTimetableGroupConverter([CanBeNull] ts_DataJourneyGroup data)
    : base(data)
  {
  }

  /// <inheritdoc />
  public override string FieldNamePrefix => "JourneyGroup.";
  
  /// <inheritdoc />
  public override Dictionary<string, IConverterField> Fields => FieldLookUp;

  /// <summary>
  /// Built once and shared by all instances. Lookup by field name ignores case, and each field
  /// returns its property unchanged along with a localized description.
  /// </summary>
  private static readonly Dictionary<string, IConverterField> FieldLookUp = new List<IConverterField>()
  {
    new DynamicConverterField<ts_DataJourneyGroup>("Name",
      Resources.JourneyTimetableGroupConverter_Name_Description, (data, settings) => data.Name),
    new DynamicConverterField<ts_DataJourneyGroup>("ShortName",
      Resources.JourneyTimetableGroupConverter_ShortName_Description, (data, settings) => data.ShortName)
  }.ToDictionary(f => f.Name, f => f, System.StringComparer.OrdinalIgnoreCase);
}
