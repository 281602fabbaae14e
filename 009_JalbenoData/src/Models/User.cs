/*
 * Represents a user account, user group or database role, told apart by UserType, and derives
 * display and classification values from UserName. GetGroupMembers and GetUsersGroups each guard
 * one membership collection by type. Callers must check IsUserGroup first or be ready for the
 * exception.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Security.Cryptography;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Data.Models
{
    public partial class User
    {
        /// <summary>
        /// Groups show UserName without its first character plus " (Gruppe)", so "GSales" gives
        /// "Sales (Gruppe)". A group whose name matches "public" by EqualsIC gets a fixed label
        /// instead. Roles get " (Rolle)", and other types show the bare name. A zero-length group
        /// name that reaches the range throws ArgumentOutOfRangeException.
        /// </summary>
        [NotMapped]
        public string Name => this.IsUserGroup ? (StringExtensions.EqualsIC(this.UserName, "public") ? "Public (ist jeder drin)" : $"{this.UserName[1..^0]} (Gruppe)") : this.IsDatabaseRole ? $"{this.UserName} (Rolle)" : this.UserName;
        /// <summary>
        /// Exact, case-sensitive comparison, so "DBO" does not match.
        /// </summary>
        [NotMapped]
        public bool IsDbo => this.UserName == "dbo";
        [NotMapped]
        public bool IsUserGroup => this.UserType == Jalbeno.DataTypes.Enums.UserType.UserGroup;
        [NotMapped]
        public bool IsUser => this.UserType == Jalbeno.DataTypes.Enums.UserType.User;
        [NotMapped]
        public bool IsDatabaseRole => this.UserType == Jalbeno.DataTypes.Enums.UserType.DatabaseRole;
        /// <summary>
        /// True for any name containing a backslash; a null UserName throws here.
        /// </summary>
        [NotMapped]
        public bool IsIntegratedSecurity => this.UserName.Contains("\\");

        /// <summary>
        /// Throws a plain Exception for users and database roles; only groups return their members.
        /// </summary>
        public IEnumerable<UserGroupMember> GetGroupMembers()
        {
            if (!this.IsUserGroup)
                throw new Exception("This is not a group");
            return this.UserGroupMemberUserGroups;
        }

        /// <summary>
        /// Rejects only groups, so both users and database roles get UserGroupMemberUsers back.
        /// </summary>
        public IEnumerable<UserGroupMember> GetUsersGroups()
        {
            if (this.IsUserGroup)
                throw new Exception("This is not a user");
            return this.UserGroupMemberUsers;
        }

        public int UserId { get; set; }
        public string UserName { get; set; }
        public DateTime Lm { get; set; }
        public int? Um { get; set; }
        public int? PrimaryOwnerGroupId { get; set; }
        public int? PersonId { get; set; }
        public DateTime Lc { get; set; }
        public int? Uc { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public int? LastLoginComputerId { get; set; }
        public string TreePath { get; set; }
        public string Note { get; set; }
        public bool IsAuthorizedByWindowsGroup { get; set; }
        public string PasswordHash { get; set; }
        /// <summary>
        /// Drives the three Is* type checks above. A value other than User, UserGroup or
        /// DatabaseRole makes all three false.
        /// </summary>
        public Jalbeno.DataTypes.Enums.UserType UserType { get; set; }
        public string ResetPasswordToken { get; set; }
        public DateOnly? InactiveDate { get; set; }
        public bool IsInactive { get; set; }

        public virtual Computer LastLoginComputer { get; set; }
        public virtual Person Person { get; set; }
        public virtual OwnerGroup PrimaryOwnerGroup { get; set; }
        public virtual UserFeatureDefault UserFeatureDefault { get; set; }
        public virtual ICollection<AbsenceLeaveRequestApprover> AbsenceLeaveRequestApprovers { get; set; } = new List<AbsenceLeaveRequestApprover>();
        public virtual ICollection<ContractTrackingWorkflow> ContractTrackingWorkflows { get; set; } = new List<ContractTrackingWorkflow>();
        public virtual ICollection<DutyRosterReleaseWorkflow> DutyRosterReleaseWorkflows { get; set; } = new List<DutyRosterReleaseWorkflow>();
        public virtual ICollection<Permission> Permissions { get; set; } = new List<Permission>();
        public virtual ICollection<PersContractValidationStatus> PersContractValidationStatuses { get; set; } = new List<PersContractValidationStatus>();
        public virtual ICollection<PlanPermissionSetting> PlanPermissionSettings { get; set; } = new List<PlanPermissionSetting>();
        public virtual ICollection<SeasonPermission> SeasonPermissions { get; set; } = new List<SeasonPermission>();
        public virtual ICollection<TourValidationStatus> TourValidationStatuses { get; set; } = new List<TourValidationStatus>();
        public virtual ICollection<UserFeature> UserFeatures { get; set; } = new List<UserFeature>();
        /// <summary>
        /// Two collections share the same entity type. This one is the group side, read by
        /// GetGroupMembers, and the next one is the user side, read by GetUsersGroups.
        /// </summary>
        public virtual ICollection<UserGroupMember> UserGroupMemberUserGroups { get; set; } = new List<UserGroupMember>();
        public virtual ICollection<UserGroupMember> UserGroupMemberUsers { get; set; } = new List<UserGroupMember>();
        public virtual ICollection<UserLicense> UserLicenses { get; set; } = new List<UserLicense>();
        public virtual ICollection<UserManagedGroup> UserManagedGroupUserGroups { get; set; } = new List<UserManagedGroup>();
        public virtual ICollection<UserManagedGroup> UserManagedGroupUsers { get; set; } = new List<UserManagedGroup>();
        public virtual ICollection<WebCalendarProfile> WebCalendarProfiles { get; set; } = new List<WebCalendarProfile>();
    }
}
