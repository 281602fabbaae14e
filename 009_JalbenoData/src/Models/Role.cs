/*
 * Models a role in a production, with a name, position, sort values, print mode and flags. It
 * links to a salary level, count down, journey group, category, type and work version role. Four
 * computed properties, kept out of the mapping by NotMapped, pick display names and decide whether
 * the role is published. Collections gather casts, basic casts and their history, contract
 * engagements, job steps, position info, seasons and scenes for the role.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Data.Models {

    public class Role
    {
        /// <summary>
        /// Falls back to Name when ShortName is null or empty; for example, ShortName "" and Name
        /// "Guard" give "Guard".
        /// </summary>
        [NotMapped] public string DisplayName { get { return !string.IsNullOrEmpty(ShortName) ? ShortName : Name; } }
        /// <summary>
        /// Uses DisplayName unless it is null or empty, then falls back to the position as text;
        /// for example, with ShortName and Name both empty and Pos 3, it returns "3".
        /// </summary>
        [NotMapped] public string DisplayNameOrPosition { get { return DisplayName != null && DisplayName.Length > 0 ? DisplayName : Pos.ToString(); } }
        /// <summary>
        /// Uses the same fallback pattern as DisplayName, but with PublishedName, so ShortName
        /// plays no part here.
        /// </summary>
        [NotMapped] public string PublishedDisplayName => !string.IsNullOrEmpty(PublishedName) ? PublishedName : Name;
        /// <summary>
        /// True for any PresseSort other than 0 and 999; for example, 5 gives true, while 0 and 999
        /// both give false.
        /// </summary>
        [NotMapped] public bool Publish => PresseSort != 0 && PresseSort != 999;

        public int RoleId { get; set; }

        public int ProductionId { get; set; }

        public string Name { get; set; } = null!;

        public int Pos { get; set; }

        public short Leporello { get; set; }

        /// <summary>
        /// Publish reads this value, and both 0 and 999 make it false.
        /// </summary>
        public short PresseSort { get; set; }

        public int RoleTypeId { get; set; }

        public int? JourneyGroupId { get; set; }

        public bool IsFontBold { get; set; }

        public ts_CastPrint PrintMode { get; set; }

        public DateTime Lm { get; set; }

        public int? Um { get; set; }

        public DateTime Lc { get; set; }

        public int? Uc { get; set; }

        public int OwnerGroupId { get; set; }

        /// <summary>
        /// PersonCount is a short, and nothing in this class checks it against Casts or BasicCasts.
        /// </summary>
        public short PersonCount { get; set; }

        public string? ShortName { get; set; }

        public int? CountDownId { get; set; }

        public string? PublishedName { get; set; }

        public bool IsStarRole { get; set; }

        public bool IsInactive { get; set; }

        public string? RoleCode { get; set; }

        public string? Note { get; set; }

        public int? RoleCategoryId { get; set; }

        public int? WorkVersionRoleId { get; set; }

        public bool AutoCast { get; set; }

        public bool IsProductionTeam { get; set; }

        public string? NameEn { get; set; }

        public int? CalculationSalaryLevelId { get; set; }

        public bool IsMisc { get; set; }

        public virtual SalaryLevel? CalculationSalaryLevel { get; set; }

        public virtual CountDown? CountDown { get; set; }

        public virtual JourneyGroup? JourneyGroup { get; set; }

        public virtual OwnerGroup OwnerGroup { get; set; } = null!;

        public virtual Production Production { get; set; } = null!;

        public virtual RoleCategory? RoleCategory { get; set; }

        public virtual RoleType RoleType { get; set; } = null!;

        public virtual WorkVersionRole? WorkVersionRole { get; set; }

        public virtual ICollection<BasicCastHistory> BasicCastHistories { get; set; } = [];

        public virtual ICollection<BasicCast> BasicCasts { get; set; } = [];

        public virtual ICollection<Cast> Casts { get; set; } = [];

        public virtual ICollection<ContractEngagement> ContractEngagements { get; set; } = [];

        public virtual ICollection<CountDownRole> CountDownRoles { get; set; } = [];

        public virtual ICollection<QualificationRole> QualificationRoles { get; set; } = [];

        public virtual ICollection<ResourceContainer> ResourceContainers { get; set; } = [];

        public virtual ICollection<RoleBonu> RoleBonus { get; set; } = [];

        /// <summary>
        /// There are two job step collections because RoleJobStep refers to a role both as its Role
        /// and as its JobExecutedByRole; this one holds the steps that name this role as
        /// JobExecutedByRole.
        /// </summary>
        public virtual ICollection<RoleJobStep> RoleJobStepJobExecutedByRoles { get; set; } = [];

        /// <summary>
        /// Holds the job steps whose own Role is this role.
        /// </summary>
        public virtual ICollection<RoleJobStep> RoleJobStepRoles { get; set; } = [];

        /// <summary>
        /// Holds the RolePositionInfo rows that name this role as their RoleMakeupArtist; the next
        /// collection holds the rows whose own Role is this role.
        /// </summary>
        public virtual ICollection<RolePositionInfo> RolePositionInfoRoleMakeupArtists { get; set; } = [];

        public virtual ICollection<RolePositionInfo> RolePositionInfoRoles { get; set; } = [];

        public virtual ICollection<RoleSeason> RoleSeasons { get; set; } = [];

        public virtual ICollection<RolesScene> RolesScenes { get; set; } = [];

        public virtual ICollection<TechnicalJob> TechnicalJobs { get; set; } = [];
    }
}
