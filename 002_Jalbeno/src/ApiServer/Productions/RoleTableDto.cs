/*
 * Data for a production's role table, each role carrying its basic casts and settings for the
 * table's display. The derived properties read Roles and BasicCasts on every access, so both must
 * be set (non-null) before any of them is read.
 */
using Jalbeno.ApiServer.Settings;
using System.Collections.Generic;

namespace Jalbeno.ApiServer.Productions;

public class RoleTableDto {
    public List<RoleDto> Roles { get; set; }

    /// <summary>
    /// Joins every cast's understudy position with 1 to 4, removes duplicates and sorts ascending,
    /// so at least four columns always exist; casts at positions 2 and 6 give [1, 2, 3, 4, 6].
    /// </summary>
    public List<int> UnderstudyPositions => Roles.SelectMany(v => v.BasicCasts.Select(c => c.UnderstudyPosition)).Concat(new[] {1, 2, 3, 4}.AsEnumerable()).Distinct().Order().ToList();

    /// <summary>
    /// The highest understudy position over all roles, not a count of casts; roles whose maxima are
    /// 3 and 5 give 5, and no roles or no casts give 0.
    /// </summary>
    public int BasicCastsCount => Roles.Any() ? Roles.Max(v => v.BasicCasts.Any() ? v.BasicCasts.Max(c => c.UnderstudyPosition) : 0) : 0;

    public MantineReactTableSettings TableSettings { get; set; }
}
public class RoleDto
{
    public int RoleId { get; set; }
    public string Name { get; set; }
    public string OwnerGroup { get; set; }
    public int Pos { get; set; }
    public IEnumerable<BasicCastDto> BasicCasts { get; set; }
    public int Amount { get; set; }
    public bool AutomaticCast { get; set; }
    public DataClasses.Dispo.ts_CastPrint PrintMode { get; set; }
    public bool Publish { get; set; }
    public string WorkArea { get; set; }
    public string ShortName { get; set; }
    public string Note { get; set; }
    public IEnumerable<string> Qualifications { get; set; }
    public string SeasonNote { get; set; }
    public short? MaskTime { get; set; }
    /// <summary>
    /// Highest group position among this role's casts, or 0 when it has none.
    /// </summary>
    public int MaxGroupPosition => BasicCasts.Any()? BasicCasts.Max(v => v.GroupPosition) : 0;
    public short? MaskDuration { get; set; }
    public short? CleanUpMinutes { get; set; }
}
public class BasicCastDto
{
    public int UnderstudyPosition { get; set; }
    public int GroupPosition { get; set; }
    public string Name { get; set; }
    public string Date { get; set; }
    public string Note { get; set; }
    public bool IsSecret { get; set; }
}
