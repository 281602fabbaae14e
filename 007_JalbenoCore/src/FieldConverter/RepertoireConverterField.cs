/*
 * Renders a person's or a role's repertoire as text for a template field. GetValue takes its
 * settings either from a typed settings object or from raw string parameters, then collects
 * repertoire items for the incoming data. It then either sorts them with RepertoireItemComparer
 * and formats one list, or groups them by production and formats each group behind a header.
 * Formatting of the items themselves goes through RepertoireItemConverter and ConverterTools, so
 * the parameter's list settings decide how each item looks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.Localization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter;

public class RepertoireConverterField<T> : ConverterFieldBase<T>
{
    public override string Name => "castrepertoireentries";
    public override Type SettingsType => typeof(RepertoireConverterFieldSettings);

    public override string GetValue(T data, IConverterFieldSetting parameter,
        IDictionary<string, object> settingsDictionary)
    {
        if (parameter == null)
            return string.Empty;

        // Typed settings win. Only when Settings is not the inner settings type are they rebuilt
        // from the string parameters of a FieldConverterParameters, and any other parameter kind
        // produces an empty string.
        if (!(parameter.Settings is RepertoireConverterFieldInnerSettings settings))
        {
            if (!(parameter is FieldConverterParameters settingsBase))
                return string.Empty;

            settings = GetParameterData(settingsBase);
        }

        // A null dictionary is replaced so the lookups below and in GetPersonsRepertoire need no
        // null checks. "Seasons" still comes back null when it is absent or of another type.
        settingsDictionary ??= new Dictionary<string, object>();
        var seasons = settingsDictionary.GetOrDefault("Seasons") as IList<ts_DataSeason>;
        IList<RepertoireItem>? repertoireData = null;

        // Two data shapes are handled: a person paired with letter data, and a role. For anything
        // else repertoireData stays null and the field renders empty.
        if (data is Tuple<ts_DataPerson, ZusatzDatenBrief> viewSettings)
            repertoireData = GetPersonsRepertoire(viewSettings.Item1, settings, seasons, settingsDictionary);
        else if (data is ts_DataRole role)
            repertoireData = CastRepertoire.GetRepertoireByRole(role, settings.DataSources, settings.WithInactive, settings.FilterSeason,
                settings.MinUnderstudyPosition, settings.MaxUnderstudyPosition, seasons, null);

        var result = string.Empty;

        if (repertoireData == null)
            return result;

        // Grouped output does its own ordering, so the plain sort below applies only to ungrouped
        // lists.
        if (settings.Grouping != RepertoireGrouping.None)
            return GetGroupedString(repertoireData, parameter, settings);

        repertoireData = repertoireData.OrderBy(r => r, new RepertoireItemComparer(settings.Sortings)).ToList();
        result = GetRepertoireListString(parameter, repertoireData);

        return result;
    }

    private static IList<RepertoireItem> GetPersonsRepertoire(ts_DataPerson person,
        RepertoireConverterFieldInnerSettings settings, IList<ts_DataSeason> seasons,
        IDictionary<string, object> settingsDictionary)
    {
        // Without preloaded entries under "CastRepertoireEntries" the repertoire is queried. With
        // them, the same filters are applied here, in memory, to the preloaded list.
        if (!settingsDictionary.ContainsKey("CastRepertoireEntries"))
            return CastRepertoire.GetRepertoireByPerson(person, settings.WithInactive, settings.FilterSeason, settings.DataSources,
                settings.MinUnderstudyPosition, settings.MaxUnderstudyPosition, seasons);

        IEnumerable<RepertoireItem>? repertoireData =
            settingsDictionary.GetOrDefault("CastRepertoireEntries") as IList<RepertoireItem>;

        // The key exists but does not hold a list of items, so nothing is returned and there is no
        // fallback to the query.
        if (repertoireData == null)
            return new List<RepertoireItem>(0);

        repertoireData = repertoireData.Where(i => i.Person == person);

        // When inactive entries are excluded, only items whose Inactive flag is set and false
        // survive. An item with no Inactive value is dropped as well.
        if (!settings.WithInactive)
            repertoireData = repertoireData.Where(i => i.Inactive.HasValue && !i.Inactive.Value);

        if (settings.FilterSeason)
            repertoireData = repertoireData.Where(i =>
                i.Production != null && i.Production.Seasons.Intersect(seasons).Any());

        // A bound of -1 turns its filter off, and items without an understudy position pass both
        // bounds. For example, with min 1 and max 2, positions 1, 2 and null are kept, while 0 and
        // 3 are dropped.
        if (settings.MinUnderstudyPosition >= 0)
            repertoireData =
                repertoireData.Where(i => !i.UnderstudyPosition.HasValue ||
                                          i.UnderstudyPosition.Value >= settings.MinUnderstudyPosition);

        if (settings.MaxUnderstudyPosition >= 0)
            repertoireData =
                repertoireData.Where(i => !i.UnderstudyPosition.HasValue ||
                                          i.UnderstudyPosition.Value <= settings.MaxUnderstudyPosition);

        return repertoireData.ToList();
    }

    private static string GetRepertoireListString(IConverterFieldSetting parameter,
        IList<RepertoireItem> repertoireData)
    {
        // The whole list goes to one converter, which the parameter's field settings then turn
        // into a single string.
        var personsMainRepertoire = new RepertoireItemConverter(repertoireData);
        return ConverterTools.GetValueViaConverterFieldSetting(parameter, personsMainRepertoire);
    }

    private string GetGroupedString(IList<RepertoireItem> repertoireData, IConverterFieldSetting parameter,
        RepertoireConverterFieldInnerSettings settings)
    {
        List<KeyValuePair<object, List<RepertoireItem>>> groupedAndOrderedRepertoire;
        Func<object, IConverter> getGroupKeyConverter;

        switch (settings.Grouping)
        {
            case RepertoireGrouping.None:
                return string.Empty;
            case RepertoireGrouping.Production:
                // Items without a role are left out because the group key is the role's
                // production. Sorting first by the production's text, then by the configured
                // sortings, carries into the groups. GroupBy emits groups in first-occurrence
                // order and keeps element order within each group.
                groupedAndOrderedRepertoire = repertoireData.Where(n => n.Role != null)
                    .OrderBy(r => r.Role.Production.ToString())
                    .ThenBy(r => r, new RepertoireItemComparer(settings.Sortings))
                    .GroupBy(r => r.Role.Production)
                    .Select(g => new KeyValuePair<object, List<RepertoireItem>>(g.Key, g.ToList())).ToList();
                // Group headers are evaluated against a ProductionConverter built over the group's
                // key.
                getGroupKeyConverter = o => new ProductionConverter((ts_DataProduction?)o);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return GetGroupedString(groupedAndOrderedRepertoire, getGroupKeyConverter, parameter, settings);
    }

    private string GetGroupedString(List<KeyValuePair<object, List<RepertoireItem>>> groupedAndOrderedRepertoire,
        Func<object, IConverter> getGroupKeyConverter, IConverterFieldSetting parameter,
        RepertoireConverterFieldInnerSettings settings)
    {
        var result = new StringBuilder();
        var first = true;

        foreach (var group in groupedAndOrderedRepertoire)
        {
            // Empty groups get neither a header nor a separator.
            if (group.Value.Count <= 0)
                continue;

            // The separator goes between written groups, never before the first. The first flag
            // only flips after a group has actually been written.
            if (!first)
                result.Append(settings.GroupSeparator);

            string? name;

            if (!string.IsNullOrEmpty(settings.GroupHeaderFormat))
            {
                // The header converter is moved once with MoveNext before EvaluateString, the same
                // way the shared converter in RepertoireConverterFieldSettings is prepared.
                var groupHeaderConverter = getGroupKeyConverter(group.Key);
                groupHeaderConverter.MoveNext();
                name = groupHeaderConverter.EvaluateString(settings.GroupHeaderFormat);
            }
            else
                name = group.Key.ToString();

            result.Append(name);

            var repertoireString = GetRepertoireListString(parameter, group.Value);
            result.Append(repertoireString);
            first = false;
        }

        return result.ToString();
    }

    private RepertoireConverterFieldInnerSettings GetParameterData(FieldConverterParameters parameter)
    {
        // WithInactive is true whenever the key is present, whatever its value. FilterSeason stays
        // false and Sortings keeps the constructor's collection, so raw parameters cannot turn on
        // season filtering or custom sorting. Whitespace codes in the header format and separator
        // are decoded first.
        var settings = new RepertoireConverterFieldInnerSettings
        {
            WithInactive = parameter.Parameters.ContainsKey("WithInactive"),
            DataSources = GetDataSourceValue(parameter.Parameters.GetOrDefault("DataSources")),
            MaxUnderstudyPosition = GetIntValue(parameter.Parameters.GetOrDefault("MaxUnderstudyPosition")),
            MinUnderstudyPosition = GetIntValue(parameter.Parameters.GetOrDefault("MinUnderstudyPosition")),
            GroupHeaderFormat = ConverterTools.DecodeWhitespaceCodes(parameter.Parameters.GetOrDefault("GroupHeaderFormat")),
            GroupSeparator = ConverterTools.DecodeWhitespaceCodes(parameter.Parameters.GetOrDefault("GroupSeparator")),
            Grouping = GetGroupingValue(parameter.Parameters.GetOrDefault("Grouping")),
            OutputFunction = OutputFunction.List
        };
        return settings;
    }

    private RepertoireGrouping GetGroupingValue(string value)
    {
        // Only the exact, case-sensitive text "production" selects production grouping. Anything
        // else, including "Production", means no grouping.
        if (string.IsNullOrEmpty(value))
            return RepertoireGrouping.None;

        if (value == "production")
            return RepertoireGrouping.Production;

        return RepertoireGrouping.None;
    }

    private int GetIntValue(string value)
    {
        // Missing or unparseable values become -1, which the understudy filters treat as no bound.
        // For example, "2" gives 2 and "abc" gives -1.
        if (int.TryParse(value, global::System.Globalization.NumberStyles.Integer,
                global::System.Globalization.CultureInfo.InvariantCulture, out var result))
            return result;

        return -1;
    }

    private RepertoireDataSources GetDataSourceValue(string value)
    {
        // Values are pipe-separated, case-sensitive tokens combined as flags, so "cast|basiccast"
        // gives Cast plus BasicCast. Unknown tokens are ignored, so a value made only of unknown
        // tokens yields None, while an empty value or "all" yields All.
        if (string.IsNullOrEmpty(value) || value == "all")
            return RepertoireDataSources.All;

        var result = RepertoireDataSources.None;
        var sources = value.Split('|');

        foreach (var source in sources)
        {
            switch (source)
            {
                case "cast":
                    result |= RepertoireDataSources.Cast;
                    break;
                case "basiccast":
                    result |= RepertoireDataSources.BasicCast;
                    break;
                case "repertoireentries":
                    result |= RepertoireDataSources.WorkRepertoire;
                    break;
            }
        }

        return result;
    }

    public override string Description => Core.Properties.Resources.PersonRepertoireConverterField_Description;
}
