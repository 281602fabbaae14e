/*
 * Turns history entries into named fields: change summaries, note, relevance and highlight flags,
 * entry type and creation data. The field table is static and shared, built once in the static
 * constructor. The prefix varies per instance: the caller supplies it at construction and
 * FieldNamePrefix returns it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.History;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
  public class HistoryConverter : ConverterBase<IHistoryEntry>
  {

    #region Fields

    static HistoryConverter()
    {
      // Names match ignoring case, and a duplicate name would make ToDictionary throw during type
      // initialization. The string fields use lambdas that ignore their second argument. "d" is
      // the .NET short date pattern, so CreatedOn and ObservedObjectsDate show no time of day.
      m_fieldsLookup = new List<IConverterField>
      {
        new DynamicConverterField<IHistoryEntry>("WhatWasChangedSummary",
          (entry, setting) => entry.WhatWasChangedSummary),

        new DynamicConverterField<IHistoryEntry>("WhoWasChangedSummary",
          (entry, setting) => entry.WhoWasChangedSummary),

        new DynamicConverterField<IHistoryEntry>("Note",
          (entry, setting) => entry.Note),

        new DynamicBoolConverterField<IHistoryEntry>("IsRelevant",
          entry => entry.IsRelevant),

        new DynamicBoolConverterField<IHistoryEntry>("Highlight",
          entry => entry.Highlight),

        new DynamicEnumConverterField<IHistoryEntry>("EntryType",
          entry => entry.EntryType),

        new DynamicDateTimeConverterField<IHistoryEntry>("CreatedOn", string.Empty, e => e.CreatedOn, "d"),

        new DynamicConverterField<IHistoryEntry>("CreatedBy", string.Empty,
          (entry, setting) => entry.CreatedBy, null),

        new DynamicDateTimeConverterField<IHistoryEntry>("ObservedObjectsDate", string.Empty, e => e.ObservedObjectsDate, "d"),
      }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

    }

    #endregion

    #region Ctors


    public HistoryConverter(string fieldNamePrefix, [CanBeNull] IEnumerable<IHistoryEntry> data)
      : base(data)
    {
      m_fieldNamePrefix = fieldNamePrefix;
    }


    public HistoryConverter(string fieldNamePrefix, [CanBeNull] IHistoryEntry data)
      : base(data)
    {
      m_fieldNamePrefix = fieldNamePrefix;
    }

    #endregion

    #region Properties

    public override string FieldNamePrefix { get { return m_fieldNamePrefix; } }


    private static readonly Dictionary<string, IConverterField> m_fieldsLookup;
    public override Dictionary<string, IConverterField> Fields { get { return m_fieldsLookup; } }

    #endregion

    #region Attributes

    /// <summary>
    /// Set once by either constructor and never changed, so an instance always reports the same
    /// prefix.
    /// </summary>
    private readonly string m_fieldNamePrefix;

    #endregion

  }
}
