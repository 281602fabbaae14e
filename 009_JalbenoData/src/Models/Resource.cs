/*
 * Describes a resource with a name, a count, an optional location, container and work version, and
 * a required owner group and resource type. It exposes its attachments through IHasGetAttachments,
 * so generic attachment code can reach them without knowing the concrete type. It also links to
 * its resource objects, field data, block periods, container memberships, production uses and
 * creation part lists. ResourceData holds a free-form string whose format is not defined here.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

	public class Resource : IHasGetAttachments<ResourceAttachment>
	{
		/// <summary>
		/// Returns the ResourceAttachments collection reference itself, so callers see any later
		/// changes made to that collection.
		/// </summary>
		public IEnumerable<ResourceAttachment> GetAttachments() { return ResourceAttachments; }

		public int ResourceId { get; set; }

		public string Name { get; set; } = null!;

		public DateTime Lc { get; set; }

		public int? Uc { get; set; }

		public DateTime Lm { get; set; }

		public int? Um { get; set; }

		public int ResourceTypeId { get; set; }

		/// <summary>
		/// Count is a plain int, and nothing in this class ties it to the number of entries in
		/// ResourceObjects.
		/// </summary>
		public int Count { get; set; }

		public int? WorkVersionId { get; set; }

		public string? Note { get; set; }

		public string? ResourceData { get; set; }

		public int? LocationId { get; set; }

		public int? ResourceContainerId { get; set; }

		public int OwnerGroupId { get; set; }

		public virtual Location? Location { get; set; }

		public virtual OwnerGroup OwnerGroup { get; set; } = null!;

		public virtual ResourceContainer? ResourceContainer { get; set; }

		public virtual ResourceType ResourceType { get; set; } = null!;

		public virtual WorkVersion? WorkVersion { get; set; }

		public virtual ICollection<ProductionResource> ProductionResources { get; set; } = [];

		public virtual ICollection<ResourceAttachment> ResourceAttachments { get; set; } = [];

		public virtual ICollection<ResourceBlockPeriod> ResourceBlockPeriods { get; set; } = [];

		public virtual ICollection<ResourceCreationPartList> ResourceCreationPartLists { get; set; } = [];

		public virtual ICollection<ResourceFieldData> ResourceFieldData { get; set; } = [];

		public virtual ICollection<ResourceInContainer> ResourceInContainers { get; set; } = [];

		public virtual ICollection<ResourceObject> ResourceObjects { get; set; } = [];
	}
}
