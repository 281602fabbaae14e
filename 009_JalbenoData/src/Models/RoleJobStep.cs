/*
 * Describes one job step of a role under a step category. A step can optionally name a person, a
 * scene, an executing role, a makeup artist role id or a resource container. Steps carry a byte
 * scene duration and a short sort order, and they expose their attachments through GetAttachments.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

    public class RoleJobStep : IHasGetAttachments<RoleJobStepAttachment>
    {
        /// <summary>
        /// Returns the RoleJobStepAttachments collection by reference, so changes to it show
        /// through.
        /// </summary>
        public IEnumerable<RoleJobStepAttachment> GetAttachments() { return RoleJobStepAttachments; }

        public int RoleJobStepId { get; set; }

        public int RoleId { get; set; }

        public int RoleJobStepCategoryId { get; set; }

        public int? OnlyPersonId { get; set; }

        public int? SceneId { get; set; }

        public string? Description { get; set; }

        public DateTime Lm { get; set; }

        public int? Um { get; set; }

        public DateTime Lc { get; set; }

        public int? Uc { get; set; }

        /// <summary>
        /// This is a byte, so its value is limited to 0 through 255.
        /// </summary>
        public byte SceneDuration { get; set; }

        public short Sort { get; set; }

        public int? ResourceContainerId { get; set; }

        public int? JobExecutedByRoleId { get; set; }

        /// <summary>
        /// Unlike JobExecutedByRoleId, RoleMakeupArtistId has no navigation property in this class.
        /// </summary>
        public int? RoleMakeupArtistId { get; set; }

        public virtual Role? JobExecutedByRole { get; set; }

        public virtual Person? OnlyPerson { get; set; }

        public virtual ResourceContainer? ResourceContainer { get; set; }

        public virtual Role Role { get; set; } = null!;

        public virtual RoleJobStepCategory RoleJobStepCategory { get; set; } = null!;

        public virtual Scene? Scene { get; set; }

        public virtual ICollection<RoleJobStepAttachment> RoleJobStepAttachments { get; set; } = [];
    }
}
