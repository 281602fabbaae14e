using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields;

/// <summary>
/// Konvertierung des Personalstatus
/// </summary>
public class GenericPersStatusListConverterField<T> : ConverterFieldBase<T>
{
    private readonly Func<T, IEnumerable<ts_DataPersStatus>> m_persStatusFunc;
    private readonly Func<T, Zeitraum> m_DateTimePeriodFunc;
    private const string UsedPersStatusKey = "GenericPersStatusListConverterField_UsedPersStatus";

    /// <summary>
    /// Fügt den Personalstatus zu den übergebenen Daten hinzu.
    /// Um mehrere Personalstatus hinzuzufügen, first, last, count kann ausgwählt werden (PersStatusListConverterFieldSettings)
    /// </summary>
    /// <param name="persStatusFunc">Füllt den persStatus anhand der Daten.</param>
    /// <param name="dateTimePeriodFunc">Liefert den DateTimePeriod anhand der Daten</param>
    /// <param name="fieldName"></param>
    public GenericPersStatusListConverterField(string fieldName, Func<T, IEnumerable<ts_DataPersStatus>> persStatusFunc,
        Func<T, Zeitraum> dateTimePeriodFunc)
    {
        Name = fieldName;
        m_persStatusFunc = persStatusFunc;
        m_DateTimePeriodFunc = dateTimePeriodFunc;
    }

    /// <inheritdoc />
    public override string Name { get; }

    /// <inheritdoc />
    public override string Description => string.Empty;

    public override Type SettingsType => typeof(PersStatusListConverterFieldSettings);

    /// <summary>
    /// Zum fiktiven Berechnen eines Wertes, um diesen in den Generator zu zzeigen
    /// </summary>
    public static string GetValueInternal(IEnumerable<ts_DataPersStatus> persStatus, IConverterFieldSetting parameter,
        IDictionary<string, object> settingsDictionary, Zeitraum period, IEnumerable<ts_DataPersStatus>? allPersStatus)
    {
        // Any other setting type, or inner settings of another type, yields an empty string
        // instead of an exception.
        if (parameter is not PersStatusListConverterFieldSettings { Settings: PersStatusListConverterFieldInnerSettings setting })
            return String.Empty;

        // first last all
        var statusOutput = setting.OutputFunction;

        // contact filter
        var collectivesOrPersonsFilter = setting.CollectiveOrPersonFilter;

        // availableStatus filter
        if (setting.AvailableStatus.HasValue)
            persStatus = persStatus.Where(ps =>
                setting.AvailableStatus.Value.HasFlag(ps.StatusTyp.AvailableStatus));

        // filter group
        if (setting.GroupIds != null!)
            if (setting.GroupIds.Count > 0)
            {
                // A hash set keeps the group filter to one lookup per entry.
                var allowedGroupIds = setting.GroupIds.ToHashSet();
                persStatus = persStatus.Where(ps => allowedGroupIds.Contains(ps.Person.OwnerGroupId));
            }

        // filter collective/person
        if (collectivesOrPersonsFilter == CollectivesOrPersonsFilter.Collectives)
            persStatus = persStatus.Where(ps => ps.Person.ContactCategory.IsCollectiv);
        // Any filter value other than Collectives or Persons keeps both kinds of contact.
        if (collectivesOrPersonsFilter == CollectivesOrPersonsFilter.Persons)
            persStatus = persStatus.Where(ps => !ps.Person.ContactCategory.IsCollectiv);

        // filter Status
        if (setting.Status != null! && setting.Status.Count != 0)
            persStatus = persStatus.Where(a => setting.Status!.Contains(a.StatusStatus));

        // filter Shifttype
        if (setting.ShiftTypes != null! && setting.ShiftTypes.Count != 0)
            persStatus = persStatus.Where(a => setting.ShiftTypes.Contains(a.StatusTyp));

        // filter ContactCategories
        if (setting.ContactCategories != null! && setting.ContactCategories.Count != 0)
            persStatus = persStatus.Where(a => a.Person.ContactCategoryId.EqualsAny(setting.ContactCategories));

        // order and filter it
        var statusToExport = persStatus.ToList();

        // The set of already-output entries lives in the shared settings dictionary under
        // UsedPersStatusKey, so every field of one document sharing that dictionary sees it; an
        // entry shown by an earlier field is dropped here, and everything output here is added for
        // later fields. Without a dictionary nothing is deduplicated.
        if (setting.ShowOnlyFirstOccurence && settingsDictionary != null!)
        {
            // get used PersStatus
            var usedPersStatus = (HashSet<ts_DataPersStatus>?)settingsDictionary.GetOrDefault(UsedPersStatusKey) ?? new HashSet<ts_DataPersStatus>();

            //filter used PersStatus
            statusToExport = persStatus.Except(usedPersStatus).ToList();

            // write used PersStatus back
            usedPersStatus.AddRange(statusToExport);
            // The set is written back even when it was freshly created, so the first field that
            // uses this option starts the shared record.
            settingsDictionary[UsedPersStatusKey] = usedPersStatus;
        }

        // Export!
        if (setting.Grouping == StatusGrouping.None ||
            setting.OutputFunction.EqualsAny(OutputFunction.First, OutputFunction.Last))
        {
            // Status ordnen (First, Last, All)
            var filteredAndSortedStatus = GetOrderedPersStatus(setting, statusToExport, period);

            // Output
            if (setting.OutputFunction == OutputFunction.Count)
                return statusToExport.Sum(n => n.GetOverlappingDaysByDateTimePeriode(period)).ToString("0.#");

            // First and Last always take this branch, even with grouping set, and pick one entry
            // from the sorted list; on an empty list FirstOrDefault/LastOrDefault give null, so
            // the converter receives a one-element list holding null.
            if (statusOutput == OutputFunction.First)
                filteredAndSortedStatus = new[] { filteredAndSortedStatus.FirstOrDefault() };
            else
            if (setting.OutputFunction == OutputFunction.Last)
                filteredAndSortedStatus = new[] { filteredAndSortedStatus.LastOrDefault() };

            // allPersStatus is passed through only for the preview path; GetValue always passes
            // null.
            var valueConverter = new PersStatusConverter(filteredAndSortedStatus.ToList(), period, allPersStatus);
            return ConverterTools.GetValueViaConverterFieldSetting(parameter, valueConverter);
        }

        // Gruppieren
        var groupedPersStatus = GetGroupedPersStatus(setting.Grouping, statusToExport);

        // Output
        if (setting.OutputFunction == OutputFunction.Count)
            return GetGroupedCountPersStatusList(setting.Grouping, groupedPersStatus, period);
        return GetGroupedPersStatusList(setting, groupedPersStatus, period, parameter, allPersStatus);
    }

    /// <summary>
    /// Ordnet die Status nach Datum oder nach Person.
    /// </summary>
    /// <param name="setting"></param>
    /// <param name="persStatus"></param>
    /// <param name="period"></param>
    private static IEnumerable<ts_DataPersStatus> GetOrderedPersStatus(PersStatusListConverterFieldInnerSettings setting,
        IEnumerable<ts_DataPersStatus> persStatus, Zeitraum period)
    {
        if (setting.Sort == PersStatusSort.DateTime)
        {
            // Date sort orders by the overlap of the entry with the requested period first, then
            // by the entry's own period, so entries reaching into the period from before rank by
            // their visible part.
            var orderedProgramItems = persStatus
                .OrderBy(p => OrderPersStatus(p, period))
                .ThenBy(p => p.Period);
            return orderedProgramItems;
        }

        // Every sort value other than Date orders by person key name.
        return persStatus.OrderBy(p => p.Person.KeyName);
    }

    /// <summary>
    /// Liefert die Überschneidung des Zeitraums des <see cref="ts_DataPersStatus"/> mit dem übergebenen <see cref="Zeitraum"/>.
    /// </summary>
    /// <param name="status">der aktuell zu ordnende Status.</param>
    /// <param name="data">der Zeitraum, mit dem überschnitten wird.</param>
    private static Zeitraum? OrderPersStatus(ts_DataPersStatus status, Zeitraum data)
            => status.Period.GetOverlappingPeriod(data);

    /// <inheritdoc />
    public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
        // get PersStatus...
        var persStatus = m_persStatusFunc(data);
        var period = m_DateTimePeriodFunc(data);

        // lets get the Value
        var value = GetValueInternal(persStatus, parameter, settingsDictionary, period, null);

        return value;
    }

    /// <summary>
    /// Gruppiert die übergebenen Daten entsprechend der Einstellung.
    /// Ergebnis: [Name der Gruppe]: [List]
    /// </summary>
    private static IEnumerable<Tuple<string, List<ts_DataPersStatus>>> GetGroupedPersStatus(StatusGrouping grouping,
        IEnumerable<ts_DataPersStatus> persStatus)
    {
        // gruppieren
        Tuple<string, List<ts_DataPersStatus>>
            ToTuple(IGrouping<ts_DataAZTypen, ts_DataPersStatus> n) =>
                Tuple.Create(n.Key.Name, n.ToList());

        switch (grouping)
        {
            case StatusGrouping.None:
                // Grouping None yields a single group with an empty name holding all entries
                // unsorted; sorting happens later per group.
                return new[] { Tuple.Create("", persStatus.ToList()) };

            case StatusGrouping.StatusType:
                return persStatus.GroupBy(ps => ps.StatusTyp).OrderBy(n => n.Key.Sort).Select(ToTuple);

            case StatusGrouping.StatusTypePrintName:
                return persStatus.GroupBy(ps => ps.StatusTyp.PrintName).OrderBy(n => n.Key)
                    .Select(n => Tuple.Create(n.Key, n.ToList()));

            case StatusGrouping.Note:
                // Note groups use the summary text, or the status type name when the summary is
                // empty, and keep the order of first appearance.
                return persStatus.GroupBy(ps => string.IsNullOrEmpty(ps.Summary) ? ps.StatusTyp.Name : ps.Summary)
                    .Select(n => Tuple.Create(n.Key, n.ToList()));

            case StatusGrouping.Gender:
                // Gender groups sort by the raw sex key, so the order follows the key text, not
                // the translated label.
                return persStatus.GroupBy(ps => ps.Person.DataAnrede.Sex).OrderBy(ps => ps.Key)
                    .Select(n => Tuple.Create(n.Key, n.ToList()));

            case StatusGrouping.Person:
                // Grouping by person object keeps two persons with the same key name apart, though
                // their headings read alike.
                return persStatus.GroupBy(ps => ps.Person).OrderBy(n => n.Key.KeyName)
                    .Select(n => Tuple.Create(n.Key.KeyName, n.ToList()));
        }

        // Reached only for a grouping value not handled above.
        throw new ArgumentOutOfRangeException(nameof(grouping));
    }

    /// <summary>
    /// Wandelt die gruppierten Daten in einen String um.
    /// Ergebnis: [Name der Gruppe]: [Anzahl]
    /// Nach Ende der Gruppe ist ein Zeilenumbruch
    /// </summary>
    private static string GetGroupedCountPersStatusList(StatusGrouping grouping, IEnumerable<Tuple<string, List<ts_DataPersStatus>>> groups, Zeitraum periodFilter)
    {
        // The separator is the two characters backslash and n, not a line break. Days are summed
        // per group and shown with at most one decimal, for example 2.5 days as "2.5" and 3 days
        // as "3". This uses GetOverlappingDaysByDatePeriod, while the ungrouped count uses
        // GetOverlappingDaysByDateTimePeriode, so the two counts can differ.
        return groups.JoinToString("\\n",
            g =>  GetGenderGroupName(grouping, g.Item1) + ": " + g.Item2.Sum(n => n.GetOverlappingDaysByDatePeriod(periodFilter)).ToString("0.#"));
    }

    /// <summary>
    /// Wandelt die gruppierten Daten in einen String um.
    /// Jede Gruppe hat als Überschrift: [Name der Gruppe]:
    /// Wird bei Einstellung "...Note" und "...Gender" nicht angezeigt.
    /// </summary>
    /// <param name="setting"></param>
    /// <param name="groups"></param>
    /// <param name="period"></param>
    /// <param name="parameter"></param>
    /// <param name="allPersStatus">optional für Anmeldestatus</param>
    private static string GetGroupedPersStatusList(PersStatusListConverterFieldInnerSettings setting,
        IEnumerable<Tuple<string, List<ts_DataPersStatus>>> groups, Zeitraum period, IConverterFieldSetting parameter,
        IEnumerable<ts_DataPersStatus>? allPersStatus)
    {
        var result = string.Empty;
        foreach (var group in groups)
        {
            //string - Ausgabe status nach StatusType und Person. Die anderen Name am Ende pro Gruppe anzeigen
            if (setting.Grouping.EqualsAny(StatusGrouping.StatusType, StatusGrouping.StatusTypePrintName, StatusGrouping.Person))
            {
                // StatusType, StatusTypePrintName and Person groups get their name and a colon as
                // a heading, joined to earlier text by the group separator.
                result = result.Add(group.Item1 + ":", setting.GroupSeperator);
            }
            else
            if (setting.Grouping == StatusGrouping.Gender)
            {
                // Gender groups get only the separator and no heading.
                result = result.Add(setting.GroupSeperator, string.Empty);
            }

            // Each group is sorted with the same sort setting as the ungrouped output.
            var valueConverter = new PersStatusConverter(GetOrderedPersStatus(setting, group.Item2, period).ToList(), period, allPersStatus);

            // export as note
            if (setting.Grouping != StatusGrouping.Note)
            {
                result = result.AddWithSpace(ConverterTools.GetValueViaConverterFieldSetting(parameter, valueConverter));
            }
            else
            {
                // Note groups put the values first and then the group name, joined with ": ",
                // followed by the separator, so the name trails its entries.
                result += ConverterTools.GetValueViaConverterFieldSetting(parameter, valueConverter);
                result = result.Add(group.Item1 + setting.GroupSeperator, ": ");
            }
        }

        return result;
    }

    /// <summary>
    /// Only Gender grouping translates the key; F and M map to their texts and any other value,
    /// including an empty one, to the others text.
    /// </summary>
    private static string GetGenderGroupName(StatusGrouping grouping, string key)
    {
        return grouping != StatusGrouping.Gender
            ? key
            : key switch
            {
                "F" => Resources.PersStatusListConverterField_FemaleText,
                "M" => Resources.PersStatusListConverterField_MaleText,
                _ => Resources.PersStatusListConverterField_OthersText,
            };
    }
}
