/*
 * Holds an activity the person could be cast in, with open roles, their other cast and times, and
 * a secrecy flag. It implements IPersonInActivity so it merges with direct casts.
 */
using Jalbeno.Data.Models;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Data;

public class PossibleCastDate(Activity activity) : IPersonInActivity
{
    /// <summary>
    /// IsSecrete
    /// </summary>
    public bool IsSecrete { get; set; }

    public IList<RoleCast> Roles { get; set; }

    public string RolesString => Roles.JoinToString(", ", n => n.Role.DisplayName);

    public Cast.CastTime? GetFirstStartTimeIfDifferent()
    {
        var result = Roles.SelectMany(n => n.Times).GetEarliestBeforeActivityStart();
        return result;
    }

    public Activity Activity { get; set; } = activity;

    /// <summary>
    /// True only when every role already has someone else cast; with no roles it is true.
    /// </summary>
    public bool IsCastByOther => Roles.All(n => n.OtherCast is { Count: > 0 });

    public string GetDisplayValueDisplayValue { get; set; } = null!;
}
