/*
 * Loads web calendar profiles in five ways: all of them, one by key, one by public id, the public
 * ones, or one user's. The last three pass a private filter, which adds its conditions to the
 * query before the base loader reads the rows.
 */
using System;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.WebCalendar
{
    public class ts_DataWebCalendarProfile_C : ts_DataBase_C<ts_DataWebCalendarProfile>
    {
        public ts_DataWebCalendarProfile_C(TsDBA connection) : base(connection) { }
        public ts_DataWebCalendarProfile_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The public profiles (those without an owning user), or all profiles when onlyPublic is false.</summary>
        public ts_DataWebCalendarProfile_C(TsDBA connection, bool onlyPublic) : base(connection, new ProfileFilter { OnlyPublic = onlyPublic }, null) { }
        /// <summary>The profile with that public id.</summary>
        public ts_DataWebCalendarProfile_C(TsDBA connection, Guid publicProfileId) : base(connection, new ProfileFilter { PublicProfileId = publicProfileId }, null) { }
        /// <summary>The profiles of a user.</summary>
        public ts_DataWebCalendarProfile_C(TsDBA connection, ts_DataUser owner) : base(connection, new ProfileFilter { OwningUserId = owner.UserID }, owner) { }

        /// <summary>
        /// Each property that is set adds one equality condition on its column, and an unset one
        /// adds nothing. So the filter from onlyPublic false leaves the query unfiltered and every
        /// profile is loaded.
        /// </summary>
        private sealed class ProfileFilter : ts_DataFilter
        {
            public Guid? PublicProfileId { get; set; }
            public int? OwningUserId { get; set; }
            public bool OnlyPublic { get; set; }

            protected internal override void Apply(ts_Query q)
            {
                if (PublicProfileId != null) q.Equal("PublicProfileId", PublicProfileId);
                // Only the owner's UserID is matched here. The owner object itself also goes to
                // the base as user context, and that can narrow the query further for a user who
                // is not dbo.
                if (OwningUserId != null) q.Equal("UserId", OwningUserId);
                if (OnlyPublic) q.Equal("UserId", null);
            }
        }
    }
}
