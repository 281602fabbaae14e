/*
 * Reads feature default rows through the generic collection base, narrowed by a private filter
 * that adds one equality condition for each criterion that was given. The user constructor selects
 * that user's row. The static counter builds a filtered collection on the current global
 * connection and returns its Count.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataUserFeatureDefault_C : ts_DataBase_C<ts_DataUserFeatureDefault>
    {
        public ts_DataUserFeatureDefault_C(TsDBA connection) : base(connection) { }

        /// <summary>The feature default of the user (none or one row).</summary>
        public ts_DataUserFeatureDefault_C(TsDBA connection, ts_DataUser user)
            : base(connection, new FeatureDefaultFilter { UserId = user.UserID }, null) { }

        /// <summary>
        /// Private; CountIsAvailable uses it to pass a filter on IsAvailable alone, with no user
        /// id.
        /// </summary>
        private ts_DataUserFeatureDefault_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }

        /// <summary>How many users have their feature default set to that value.</summary>
        public static int CountIsAvailable(bool isAvailable)
            => new ts_DataUserFeatureDefault_C(Global.ts_evt.aktConnection, new FeatureDefaultFilter { IsAvailable = isAvailable }).Count;

        private sealed class FeatureDefaultFilter : ts_DataFilter
        {
            public int? UserId { get; init; }
            public bool? IsAvailable { get; init; }

            protected internal override void Apply(ts_Query q)
            {
                // A null criterion adds no condition; only the criteria that were set reach the
                // query.
                if (UserId != null) q.Equal("UserId", UserId.Value);
                if (IsAvailable != null) q.Equal("IsAvailable", IsAvailable.Value);
            }
        }
    }
}
