/*
 * Turns the personnel status entries that functions pull from a data object T into the text of a
 * report field. The constructor hands the base list field three things: the list function, a
 * factory that builds a PersStatusConverter from the statuses and the filter period of the same
 * data object, and a matcher that compares a status type code case-insensitively with the
 * requested item strings. If the setting is a PersStatusListConverterFieldSettings carrying its
 * matching inner settings, GetValue filters by person and period itself and passes the result to
 * GenericPersStatusListConverterField.GetValueInternal. Any other setting goes to the base class.
 * An event handler can render the aggregate as a date list, and ApplyListFilterItem adds keyword
 * filters on status state and time-account formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields;

/// <summary>
/// <para>Wandelt die Persstatus in Teilnehmerreport und -formular</para>
/// </summary>
public class PersStatusListConverterField<T> : DynamicListConverterField<T, ts_DataPersStatus, PersStatusConverter>
{
    /// <summary>
    /// This function is optional. When it is null, or when it returns null, statuses are not
    /// restricted by person.
    /// </summary>
    [CanBeNull]
    private readonly Func<T, IEnumerable<ts_DataPerson>> m_personsFilterFunc;

    [NotNull]
    private readonly Func<T, IEnumerable<ts_DataPersStatus>> m_persStatusFunc;

    /// <summary>
    /// The constructor falls back to m_persStatusFunc when no separate function is given, so this
    /// field is never null.
    /// </summary>
    [NotNull]
    private readonly Func<T, IEnumerable<ts_DataPersStatus>> m_allPersOfOverlappingSeasonsStatusFunc;

    [NotNull]
    private readonly Func<T, Zeitraum> m_periodFilterFunc;

    /// <summary>
    /// The constructor falls back to the filter period function, so by default the printed period
    /// and the filter period are the same.
    /// </summary>
    [NotNull]
    private readonly Func<T, Zeitraum> m_periodPrintTimesFunc;

    private const string UsedPersStatusKey = "PersStatusListConverterField_UsedPersStatus";

    /// <summary>
    /// A null or empty description makes Description use the resource text. The base converter
    /// factory calls dateTimePeriodFilterFunc again for every data object.
    /// </summary>
    public PersStatusListConverterField(string fieldName,
        [CanBeNull, LocalizationRequired] string specialDescription,
        [CanBeNull] Func<T, IEnumerable<ts_DataPerson>> personsFilterFunc,
        Func<T, IEnumerable<ts_DataPersStatus>> persStatusFunc,
        [CanBeNull] Func<T, IEnumerable<ts_DataPersStatus>> allPersStatusOfOverlappingSeasonsFunc,
        Func<T, Zeitraum> dateTimePeriodFilterFunc,
        [CanBeNull] Func<T, Zeitraum> differentPeriodPrintTimeFunc = null)
        : base(fieldName, persStatusFunc, (data, statuses) => new PersStatusConverter(statuses.ToList(), dateTimePeriodFilterFunc(data)),
            (status, items) => status.StatusTyp.Code.EqualsAnyIC(items))
    {
        m_description = specialDescription;
        Name = fieldName;
        m_personsFilterFunc = personsFilterFunc;
        m_persStatusFunc = persStatusFunc;
        m_allPersOfOverlappingSeasonsStatusFunc = allPersStatusOfOverlappingSeasonsFunc ?? persStatusFunc;
        m_periodFilterFunc = dateTimePeriodFilterFunc;
        m_periodPrintTimesFunc = differentPeriodPrintTimeFunc ?? dateTimePeriodFilterFunc;
        ProcessAggregateParameter += OnProcessAggregateParameter;
    }

    /// <summary>
    /// This is a shorthand with no description, no person filter and no separate function for
    /// overlapping seasons or the print period.
    /// </summary>
    public PersStatusListConverterField(string fieldName,
        [NotNull] Func<T, IEnumerable<ts_DataPersStatus>> persStatusFunc, 
        [NotNull] Func<T, Zeitraum> periodFilterFunc)
        : this(fieldName,
            specialDescription: null,
            personsFilterFunc: null,
            persStatusFunc,
            null,
            periodFilterFunc)
    {
    }

    /// <summary>
    /// This is the same as the main constructor, except that it takes a custom description.
    /// </summary>
    public PersStatusListConverterField(string fieldName,
        [CanBeNull, LocalizationRequired] string specialDescription,
        [NotNull] Func<T, IEnumerable<ts_DataPersStatus>> persStatusFunc,
        [NotNull] Func<T, Zeitraum> dateTimePeriodFilterFunc)
        : this(fieldName,
            specialDescription,
            personsFilterFunc: null,
            persStatusFunc,
            allPersStatusOfOverlappingSeasonsFunc: null,
            dateTimePeriodFilterFunc,
            differentPeriodPrintTimeFunc: null)
    {
    }
    /// <summary>
    /// The handler acts only when the parameters dictionary exists and "asdatelist" is exactly "1".
    /// Any other value, such as "true", leaves the event untouched.
    /// </summary>
    private void OnProcessAggregateParameter(ProcessAggregateParameterEventArgs args)
    {
        if (args.ListFieldParameter.Parameters != null &&
            args.ListFieldParameter.Parameters.TryGetValue("asdatelist", out var flag) && flag == "1")
        {
            // Only the calendar date of each status start is kept, so the time of day is dropped
            // before the list is formatted.
            args.Value = args.ListData.Select(ps => ps.Start.Date).DateListToString();
            args.Handled = true;
        }
    }

    public override string Name { get; }

    [CanBeNull]
    private readonly string m_description;
    /// <summary>
    /// Both null and an empty string fall back to the localized default text.
    /// </summary>
    public override string Description => !string.IsNullOrEmpty(m_description) ? m_description : Resources.PersStatusListConverterField_Description;

    public override Type SettingsType => typeof(PersStatusListConverterFieldSettings);

    public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
        // The custom path needs both the outer settings type and the inner settings type. If
        // either one differs, the base list handling is used.
        if (parameter is PersStatusListConverterFieldSettings dataConverterFieldSettings && dataConverterFieldSettings.Settings is PersStatusListConverterFieldInnerSettings)
        {
            return GetValueViaConverterFieldSetting(data, parameter, settingsDictionary);
        }

        return base.GetValue(data, parameter, settingsDictionary);
    }

    /// <summary>
    /// The person filter is applied to both status sequences. The period filter is applied only to
    /// the main statuses, so the overlapping-season list keeps entries outside the period. For
    /// example, if the persons are 1 and 2 and the statuses belong to persons 1 and 3, only the
    /// status of person 1 remains.
    /// </summary>
    private string GetValueViaConverterFieldSetting(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
        var statuses = m_persStatusFunc(data);

        var statusesForOverlappingSeasons = m_allPersOfOverlappingSeasonsStatusFunc(data);

        var customPeriodFilter = m_periodFilterFunc(data);

        if (m_personsFilterFunc != null)
        {
            var persons = m_personsFilterFunc(data);
            if (persons != null)
            {
                // A HashSet keeps each Contains lookup cheap while the lazy Where clauses are
                // enumerated.
                var personIds = persons
                    .Select(n => n.PersonId)
                    .ToHashSet();

                statuses = statuses.Where(ps => personIds.Contains(ps.PersonId));
                statusesForOverlappingSeasons = statusesForOverlappingSeasons.Where(ps => personIds.Contains(ps.PersonId));
            }
        }

        // StartOrEnd is passed as the comparison type to OverlapsWith against the filter period.
        // The printed period given to GetValueInternal can differ from this filter period.
        statuses = statuses.Where(p => p.Period.OverlapsWith(customPeriodFilter, PeriodComparisonType.StartOrEnd));

        return GenericPersStatusListConverterField<T>.GetValueInternal(statuses, parameter, settingsDictionary, m_periodPrintTimesFunc(data), statusesForOverlappingSeasons);
    }

    /// <summary>
    /// Keywords are compared case-insensitively, and the first match decides the result. The "is…"
    /// keywords test the status state, while the "isType…" keywords test the formula of the status
    /// type's time account. Unknown keywords go to the base class.
    /// </summary>
    protected override IEnumerable<ts_DataPersStatus> ApplyListFilterItem(IEnumerable<ts_DataPersStatus> filteredData, string filterValue)
    {
        if ("isCanceled".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusStatus == eStatusStatus.canceled);
        }

        if ("isApproved".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusStatus == eStatusStatus.approved);
        }

        if ("isConditionally".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusStatus == eStatusStatus.conditionally);
        }

        if ("isRejected".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusStatus == eStatusStatus.rejected);
        }

        if ("isRequest".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusStatus == eStatusStatus.request);
        }

        if ("isAbsent".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusStatus == eStatusStatus.absent);
        }

        if ("isInquiry".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusStatus == eStatusStatus.inquiry);
        }

        if ("isTypeAbsent".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusTyp.TimeAccount.Formula == ts_DataTimeAccount.eFormula.Absent);
        }

        if ("isTypeDuty".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusTyp.TimeAccount.Formula == ts_DataTimeAccount.eFormula.Duty);
        }

        if ("isTypeFree".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusTyp.TimeAccount.Formula == ts_DataTimeAccount.eFormula.Free);
        }

        if ("isTypeSick".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusTyp.TimeAccount.Formula == ts_DataTimeAccount.eFormula.Sick);
        }

        if ("isTypePresent".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusTyp.TimeAccount.Formula == ts_DataTimeAccount.eFormula.Present);
        }

        if ("isTypeHoliday".EqualsIC(filterValue))
        {
            return filteredData.Where(s => s.StatusTyp.TimeAccount.Formula == ts_DataTimeAccount.eFormula.Holiday);
        }

        return base.ApplyListFilterItem(filteredData, filterValue);
    }
}
