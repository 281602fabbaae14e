/*
 * Links a pair of current activity and history record to the activity converters. It defines no
 * fields of its own, so every value is reached through "OldActivity.", which reads the history
 * record in Item2, or "NewActivity.", which reads the current activity in Item1.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
  public class HistoryChangeInformationConverter : ConverterBase<Tuple<ts_DataActivity, ts_DataActivityHistory>>
  {
    public HistoryChangeInformationConverter([CanBeNull] IList<Tuple<ts_DataActivity, ts_DataActivityHistory>> data)
      : base(data)
    {
    }

    public HistoryChangeInformationConverter(Tuple<ts_DataActivity, ts_DataActivityHistory> data)
      : base(data)
    {
    }

    public override string FieldNamePrefix
    {
      get { return "historychangeinformation."; }
    }

    public override Dictionary<string, IConverterField> Fields
    {
      get { return null; }
    }

    public override Dictionary<string, Func<Tuple<ts_DataActivity, ts_DataActivityHistory>, IConverter>> SubConverter => SubConverterLookUp;
    
    /// <summary>
    /// Keys match ignoring case. For a null pair each converter is still built, over a typed null,
    /// and the cast selects the single-item constructor overload.
    /// </summary>
    private static readonly Dictionary<string, Func<Tuple<ts_DataActivity, ts_DataActivityHistory>, IConverter>>
      SubConverterLookUp = new Dictionary<string, Func<Tuple<ts_DataActivity, ts_DataActivityHistory>, IConverter>>(
        StringComparer.OrdinalIgnoreCase)
      {
        {
          "OldActivity.", a => a == null
            ? new ActivityHistoryConverter((ts_DataActivityHistory)null)
            : new ActivityHistoryConverter(a.Item2)
        },
        {
          "NewActivity.", a =>
            a == null
              ? new ActivityConverter((ts_DataActivity)null)
              : new ActivityConverter(a.Item1)
        },
      };
  }
}
