/*
 * Describes a named container of resources with an optional code, location, role and work version,
 * and a required owner group. Attachments come out through GetAttachments. The container is
 * referenced by resources, resource-in-container rows, resource object people, role job steps and
 * role scenes.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

	public class ResourceContainer : IHasGetAttachments<ResourceContainerAttachment>
	{
		/// <summary>
		/// Returns the live ResourceContainerAttachments collection reference, so later changes to
		/// it show through.
		/// </summary>
		public IEnumerable<ResourceContainerAttachment> GetAttachments() { return ResourceContainerAttachments; }

		public int ResourceContainerId { get; set; }

		public string Name { get; set; } = null!;

		public string? Code { get; set; }

		public string? Note { get; set; }

		public int? WorkVersionId { get; set; }

		public int OwnerGroupId { get; set; }

		public int? LocationId { get; set; }

		public string? ResourceContainerData { get; set; }

		public DateTime Lm { get; set; }

		/// <summary>
		/// Here Um and Uc are non-nullable ints, unlike in Resource, where they are nullable.
		/// </summary>
		public int Um { get; set; }

		public DateTime Lc { get; set; }

		public int Uc { get; set; }

		public int? RoleId { get; set; }

		/// <summary>
		/// ResourceCount is a short, so it is capped at 32767, and nothing here keeps it in step
		/// with Resources.
		/// </summary>
		public short ResourceCount { get; set; }

		public virtual Location? Location { get; set; }

		public virtual OwnerGroup OwnerGroup { get; set; } = null!;

		public virtual Role? Role { get; set; }

		public virtual WorkVersion? WorkVersion { get; set; }

		public virtual ICollection<ResourceContainerAttachment> ResourceContainerAttachments { get; set; } = [];

		public virtual ICollection<ResourceInContainer> ResourceInContainers { get; set; } = [];

		public virtual ICollection<ResourceObjectPerson> ResourceObjectPeople { get; set; } = [];

		public virtual ICollection<Resource> Resources { get; set; } = [];

		public virtual ICollection<RoleJobStep> RoleJobSteps { get; set; } = [];

		public virtual ICollection<RolesScene> RolesScenes { get; set; } = [];
	}
}
