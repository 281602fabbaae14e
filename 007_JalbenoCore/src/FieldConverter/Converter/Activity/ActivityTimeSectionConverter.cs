/*
 * Exposes an activity time section's text, cast flags, content, basic cast selection and times as
 * named fields under "timesection.", and hands "activity." to a converter for the owning activity.
 * The field and sub-converter tables are static, built once in the static constructor and shared
 * by every instance; an instance only carries the section or sections given to its constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
  public class ActivityTimeSectionConverter : ConverterBase<ActivityTimeSection>
  {

    static ActivityTimeSectionConverter()
    {
      // Field names match ignoring case, and ToDictionary throws during type initialization on a
      // duplicate name. "inAddition" shows the resource text only when PositionText is non-empty
      // and InAddition is exactly true, so PositionText "A" with InAddition null gives an empty
      // string. "isInAddition" gives null, not false, when there is no position text.
      // "isInAdditionNotAtThStart" also gives null when the section starts with its activity, and
      // its && reads Activity.Start only after position text is found. "content" is null when
      // Section or Content is missing, and the "t" format shows start and end as short times.
      FieldsLookup =
        new List<IConverterField>
        {
          new DynamicStringConverterField<ActivityTimeSection>("instructions", string.Empty,
            fieldData => fieldData.TextTemplate),
          new DynamicStringConverterField<ActivityTimeSection>("cast", string.Empty,
            fieldData => fieldData.PositionText),

          new DynamicStringConverterField<ActivityTimeSection>("times", string.Empty,
            fieldData => fieldData.Times()),

          new DynamicStringConverterField<ActivityTimeSection>("inAddition", string.Empty,
            fieldData => string.IsNullOrEmpty(fieldData.PositionText) ? 
                          string.Empty :
                          fieldData.InAddition == true 
                            ? Properties.Resources.DynamicCastConverterField_ActivityTimeSection_InAdditionValue
                            : string.Empty),

         new DynamicBoolConverterField<ActivityTimeSection>("isInAddition",
            fieldData => !string.IsNullOrEmpty(fieldData.PositionText) ? 
                          fieldData.InAddition : null
           ),

          new DynamicBoolConverterField<ActivityTimeSection>("isInAdditionNotAtThStart",
            fieldData => !string.IsNullOrEmpty(fieldData.PositionText) && 
                          fieldData.Start != fieldData.Activity.Start ?
                          fieldData.InAddition : null
            ),

          new DynamicStringConverterField<ActivityTimeSection>("content", string.Empty,
            fieldData => fieldData.Section?.Content?.ToString()),

          new DynamicEnumConverterField<ActivityTimeSection>("basicCastSelection", string.Empty,
            fieldData => fieldData.Section?.ScheduledBasicCastFlag),

          new DynamicDateTimeConverterField<ActivityTimeSection>("start", string.Empty, ats => ats.Start, "t"),
          new DynamicDateTimeConverterField<ActivityTimeSection>("end", string.Empty, ats => ats.End, "t"),
          new DynamicStringConverterField<ActivityTimeSection>("startText", Properties.Resources.ActivityTimeSectionConverter_StartText_Description, data => data.StartString),
          new DynamicStringConverterField<ActivityTimeSection>("endText", Properties.Resources.ActivityTimeSectionConverter_EndText_Description, data => data.EndString),

        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

      // Built with the default case-sensitive comparer, unlike the field table. data?.Activity
      // passes null on when the section itself is null.
      SubConverterLookup = new Dictionary<string, Func<ActivityTimeSection, IConverter>>
      {
        { "activity.", data => new ActivityConverter(data?.Activity, false, true)}
      };
    }

    public ActivityTimeSectionConverter([CanBeNull] ActivityTimeSection data)
      : base(data)
    {
    }

    public ActivityTimeSectionConverter([CanBeNull] IList<ActivityTimeSection> data)
      : base(data)
    {
    }

    public ActivityTimeSectionConverter([CanBeNull] IEnumerable<ActivityTimeSection> data)
      : base(data)
    {
    }

    public override string FieldNamePrefix
    {
      get { return "timesection."; }
    }


    /// <summary>
    /// Filled once by the static constructor, which runs before any instance exists, and shared by
    /// all instances.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup;
    public override Dictionary<string, IConverterField> Fields => FieldsLookup;

    private static readonly Dictionary<string, Func<ActivityTimeSection, IConverter>> SubConverterLookup;
    public override Dictionary<string, Func<ActivityTimeSection, IConverter>> SubConverter => SubConverterLookup;



  }
}
