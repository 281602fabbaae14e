/*
 * Represents one concrete object of a resource, with a name, an optional value, identification
 * code, condition and person, and secret and inactive flags. Attachments are exposed through
 * GetAttachments. The object also gathers activity links, borrows, field data, insurances,
 * monetary values, assigned people and tour inventory items. Tour inventory items can point at it
 * in two ways, so there are two separate collections for them.
 */
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models {

	public class ResourceObject : IHasGetAttachments<ResourceObjectAttachment>
	{
		/// <summary>
		/// Returns the ResourceObjectAttachments collection by reference rather than a new
		/// sequence.
		/// </summary>
		public IEnumerable<ResourceObjectAttachment> GetAttachments() { return ResourceObjectAttachments; }

		public int ResourceObjectId { get; set; }

		public int ResourceId { get; set; }

		public int? PersonId { get; set; }

		public string Name { get; set; } = null!;

		public decimal? Value { get; set; }

		public bool IsSecret { get; set; }

		public string? Note { get; set; }

		public DateTime Lc { get; set; }

		public int? Uc { get; set; }

		public DateTime Lm { get; set; }

		public int? Um { get; set; }

		public string? IdentificationCode { get; set; }

		public int? ResourceObjectConditionId { get; set; }

		public bool IsInactive { get; set; }

		public virtual Person? Person { get; set; }

		public virtual Resource Resource { get; set; } = null!;

		public virtual ResourceObjectCondition? ResourceObjectCondition { get; set; }

		public virtual ICollection<ActivitiesResourceObject> ActivitiesResourceObjects { get; set; } = [];

		public virtual ICollection<ResourceObjectAttachment> ResourceObjectAttachments { get; set; } = [];

		public virtual ICollection<ResourceObjectBorrow> ResourceObjectBorrows { get; set; } = [];

		public virtual ICollection<ResourceObjectFieldData> ResourceObjectFieldData { get; set; } = [];

		public virtual ICollection<ResourceObjectInsurance> ResourceObjectInsurances { get; set; } = [];

		public virtual ICollection<ResourceObjectMonetaryValue> ResourceObjectMonetaryValues { get; set; } = [];

		public virtual ICollection<ResourceObjectPerson> ResourceObjectPeople { get; set; } = [];

		/// <summary>
		/// Holds the items that name this object as their CaseResourceObject; the next collection
		/// holds the items that name it as their ResourceObject.
		/// </summary>
		public virtual ICollection<ToursInventoryItem> ToursInventoryItemCaseResourceObjects { get; set; } = [];

		public virtual ICollection<ToursInventoryItem> ToursInventoryItemResourceObjects { get; set; } = [];
	}
}
