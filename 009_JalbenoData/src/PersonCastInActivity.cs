/*
 * Groups one activity with the roles a person is cast in for it, each RoleCast carrying that
 * role's other cast members and its cast times. GetFirstStartTimeIfDifferent flattens the times of
 * all roles into one sequence to find an earliest start.
 */
using LazyCache;
using Jalbeno.Data.Models;
using static Jalbeno.Data.Models.Cast;

namespace Jalbeno.Data
{
    public class PersonCastInActivity : IPersonInActivity
    {
        public PersonCastInActivity(Activity activity, IList<RoleCast> roles)
        {
            Activity = activity;
            Roles = roles;
        }
        public bool IsSecrete { get; set; }
        public IList<RoleCast> Roles { get; set; }
        /// <summary>
        /// The times of every role are merged first, so the result may come from any role.
        /// </summary>
        public CastTime? GetFirstStartTimeIfDifferent()
        {
            // Returns if different from Activity start time or null
            return Roles.SelectMany(n => n.Times).GetEarliestBeforeActivityStart();
        }

        public Activity Activity { get; set; }
        public bool IsCastByOther { get; set; }
        public string GetDisplayValueDisplayValue { get; set; }
    }

    public class RoleCast
    {
        public RoleCast(Role role, IList<Cast> otherCast , List<CastTime> times)
        {
            OtherCast = otherCast;
            Role = role;
            Times = times;
        }
        /// <summary>
        /// OtherCast and Role are fixed by the constructor, while Times can be replaced later.
        /// </summary>
        public IList<Cast> OtherCast { get; }
        public Role Role { get; }
        public List<CastTime> Times { get; set; }
    }

    /// <summary>
    /// Pairs an activity id with a row number.
    /// </summary>
    public class ActivityTypeNumber
    {
        public int ActivityId { get; set; }
        public long RowNum { get; set; }
    }
}
