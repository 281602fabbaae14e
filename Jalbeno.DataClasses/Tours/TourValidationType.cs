/*
 * Describes the approval steps of an owner group's tours. Status loads the group's validation
 * status rows on first access through a private loader with an OwnerGroupId filter, sorts them by
 * Sort and keeps the list. Equality and hashing follow the owner group.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Tours
{
    /// <summary>The approval workflow of the tours of an owner group: its steps ordered by Sort.</summary>
    public class TourValidationType : IValidationType
    {
        /// <summary>
        /// Null until Status is first read; nothing here resets it.
        /// </summary>
        private IList<IValidationStatus> m_status;

        public TourValidationType(ts_DataOwnerGroup owner) { Owner = owner; }

        public ts_DataOwnerGroup Owner { get; }

        /// <summary>
        /// Without an owner the list is empty and no query runs. The query always uses the global
        /// connection.
        /// </summary>
        public IEnumerable<IValidationStatus> Status
            => m_status ??= Owner == null ? new List<IValidationStatus>()
                : new StatusLoader(ts_evt.aktConnection, Owner.OwnerGroupId).OrderBy(n => n.Sort).Cast<IValidationStatus>().ToList();

        /// <summary>
        /// Two instances are equal when their owners are equal, which includes both owners being
        /// null.
        /// </summary>
        public override bool Equals(object obj) => obj is TourValidationType other && Equals(other.Owner, Owner);
        public override int GetHashCode() => Owner?.GetHashCode() ?? 0;

        private sealed class StatusLoader : ts_DataBase_C<ts_DataTourValidationStatus>
        {
            public StatusLoader(TsDBA connection, int ownerGroupId) : base(connection, new OwnerFilter(ownerGroupId), null) { }
        }

        private sealed class OwnerFilter : ts_DataFilter
        {
            private readonly int m_ownerGroupId;
            public OwnerFilter(int ownerGroupId) { m_ownerGroupId = ownerGroupId; }
            protected internal override void Apply(ts_Query q) => q.Equal("OwnerGroupId", m_ownerGroupId);
        }
    }
}
