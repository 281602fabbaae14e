/*
 * Gives one activity, the role casts held in it, and an optional first start time.
 */
using System.Collections.Generic;
using Jalbeno.Data.Models;
using static Jalbeno.Data.Models.Cast;

namespace Jalbeno.Data;

public interface IPersonInActivity
{
    Activity Activity { get; }
    IList<RoleCast> Roles { get; }
    CastTime? GetFirstStartTimeIfDifferent();
}
