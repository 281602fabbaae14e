using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>What a user may do with a person's contact data, by the rights on the person's owner group.</summary>
    public static class PersonContactDataPermissionsHelper
    {
        /// <summary>
        /// Whether the user may record the person's participations in measures: dbo, or a write right of area
        /// LogicContactData on the person's owner group with the option EditInformation.
        /// </summary>
        public static bool CanWritePersonMeasureParticipations(ts_DataUser user, ts_DataPerson person)
        {
            if (user == null || person == null) return false;
            if (user.IsDbo) return true;
            var right = user.GetUserGroup(person.OwnerGroupId, ts_DataPermission.ts_PermissionArea.LogicContactData);
            return right != null && right.HasWritePermission >= GroupRight.Write
                   && ((ContactDataPermission)right.OptionsFlag).HasFlag(ContactDataPermission.EditInformation);
        }
    }
}
