/*
 * Renders the understudies of a role as one joined string. The constructor fixes an optional
 * season and whether secret cast entries may appear. GetValue narrows the role's basic cast to
 * that season and keeps the understudy entries. It turns them into persons sorted by last name and
 * hands that list, with the separator and format from GetParameterData, to
 * ConverterTools.GetEvaluateStringValue.
 */
namespace Jalbeno.Core.FieldConverter;

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;

public class RoleUnderstudyConverterField : ConverterFieldBase<ts_DataRole>
{
    private struct ParameterData
    {
        public string Filter { get; set; }
        public string Format { get; set; }
        public string Separator { get; set; }
    }

    /// <summary>
    /// When true, cast entries marked IsSecret are included as well; when false they are left out.
    /// </summary>
    private readonly bool m_outputLockedCast;
    [CanBeNull]
    private readonly ts_DataSeason m_season;

    /// <summary>
    /// season may be null, in which case GetValue does not restrict the cast by period.
    /// </summary>
    public RoleUnderstudyConverterField(ts_DataSeason season, bool outputLockedCast)
    {
        m_outputLockedCast = outputLockedCast;
        m_season = season;
    }
    public override string Name => "understudyentries";
    public override Type SettingsType => null;

    public override string GetValue(ts_DataRole data, IConverterFieldSetting parameter,
        IDictionary<string, object> settingsDictionary)
    {
        // A null parameter yields an empty string before any cast data is read.
        var fp = (FieldConverterParameters)parameter;
        if (fp == null)
        {
            return string.Empty;
        }
        var param = GetParameterData(fp);

        if (string.IsNullOrEmpty(param.Format))
        {
            return string.Empty;
        }
        
        // With a season, only cast entries whose Period overlaps the season's Period remain;
        // without one the whole BasicCast is used.
        var bcs = m_season == null ? data.BasicCast : data.BasicCast.Where(n => n.Period.OverlapsWith(m_season.Period)).ToList();

        // Only entries whose UnderstudyPosition is greater than DispoTools.FirstStudyCastRank
        // count, so an entry at exactly that rank is excluded. A person with several such entries
        // appears once after Distinct, and evaluations that are null, empty or whitespace are
        // skipped when joining.
        return ConverterTools.GetEvaluateStringValue
            (
                new ContactConverter(bcs
                    .Where(bc => bc.UnderstudyPosition > DispoTools.FirstStudyCastRank && (!bc.IsSecret || m_outputLockedCast))
                    .Select(bc => bc.Person)
                    .Distinct()
                    .OrderBy(p => p.LastName)
                    .ToList()), param.Separator, param.Format,
            JoinToStringOptions.SkipNullEntries | JoinToStringOptions.SkipEmptyEntries | JoinToStringOptions.SkipWhitespaceEntries
        );
    }

    private ParameterData GetParameterData(FieldConverterParameters parameter)
    {
        // The separator defaults to ", " when no separator parameter is given, so two results X
        // and Y give "X, Y".
        return new ParameterData
        {
            Filter = parameter.Parameters.GetOrDefault("filter"),
            Format = parameter.Format,
            Separator = parameter.Parameters.GetOrDefault("separator", ", ")
        };
    }

    public override string Description => Properties.Resources.RoleUnderstudyCastConverterField_Description;
}
