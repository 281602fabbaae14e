/*
 * Input for creating a user: name, email, linked person, group memberships and an optional
 * inactive date.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Shared.Contracts.User
{
    public class CreateUser
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public int PersonId { get; set; }
        public IList<int> GroupIds { get; set; } = [];

        public int? PrimaryOwnerGroupId { get; set; }

        /// <summary>
        /// Reads the first entry of GroupIds, or null when the list is empty. A non-null set
        /// replaces the whole list, so 7 gives [7], while null changes nothing.
        /// </summary>
        public int? GroupId
        {
            get => GroupIds != null && GroupIds.Count > 0 ? GroupIds[0] : (int?)null;
            set
            {
                if (value != null)
                {
                    GroupIds = [value.Value];
                }


            }
        }
        public DateOnly? InactiveDate { get; set; } 

    }
}
