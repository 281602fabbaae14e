/*
 * Reads per-user feature switches through the generic collection base, narrowed by a private
 * filter that adds one equality condition for each criterion that was given. The user constructor
 * selects all switches of that user. The static counter builds a filtered collection on the
 * current global connection and returns its Count.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataUserFeature_C : ts_DataBase_C<ts_DataUserFeature>
    {
        public ts_DataUserFeature_C(TsDBA connection) : base(connection) { }

        /// <summary>The feature switches of the user.</summary>
        public ts_DataUserFeature_C(TsDBA connection, ts_DataUser user)
            : base(connection, new UserFeatureFilter { UserId = user.UserID }, null) { }

        /// <summary>
        /// Private; CountIsAvailable uses it to pass a filter on feature and value, with no user
        /// id.
        /// </summary>
        private ts_DataUserFeature_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }

        /// <summary>How many users have the feature switched to that value.</summary>
        public static int CountIsAvailable(string featureId, bool isAvailable)
            => new ts_DataUserFeature_C(Global.ts_evt.aktConnection, new UserFeatureFilter { FeatureId = featureId, IsAvailable = isAvailable }).Count;

        private sealed class UserFeatureFilter : ts_DataFilter
        {
            public int? UserId { get; init; }
            public string FeatureId { get; init; }
            public bool? IsAvailable { get; init; }

            protected internal override void Apply(ts_Query q)
            {
                if (UserId != null) q.Equal("UserId", UserId.Value);
                // A null FeatureId adds no condition, so CountIsAvailable called with a null
                // feature counts the matching rows of every feature.
                if (FeatureId != null) q.Equal("FeatureId", FeatureId);
                if (IsAvailable != null) q.Equal("IsAvailable", IsAvailable.Value);
            }
        }
    }
}
