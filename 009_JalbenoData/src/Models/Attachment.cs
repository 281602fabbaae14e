/*
 * Entity row for a stored file: display name, original name, byte length, stored name, optional
 * category, owner group, note, sort order and the Lc/Uc/Lm/Um columns. Its navigation collections
 * link it to the join entities that attach files to activities, contracts, locations, people,
 * tours and other records. Each collection starts as an empty list, so a new instance can be
 * filled before saving.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Jalbeno.Data.Models
{
	public class Attachment
	{
		public int AttachmentId { get; set; }
		/// <summary>
		/// The null! initializer only silences nullable warnings; the value stays null until
		/// assigned, for example when EF Core materializes the row.
		/// </summary>
		public string AttachmentName { get; set; } = null!;
		public string OriginalFileName { get; set; } = null!;
		public int FileLength { get; set; }
		public string StoredFileName { get; set; } = null!;
		public string? Category { get; set; }
		public DateTime Lc { get; set; }
		public int Uc { get; set; }
		public DateTime Lm { get; set; }
		public int Um { get; set; }
		public int? OwnerGroupId { get; set; }
		public string? Note { get; set; }
		public short Sort { get; set; }

		/// <summary>
		/// Path.GetExtension keeps the leading dot and reads only the last segment, so
		/// "plan.v2.pdf" gives ".pdf"; a name with no dot gives an empty string.
		/// </summary>
		public string GetOriginalFileExtension()
		{
			return Path.GetExtension(OriginalFileName);
		}

		/// <summary>
		/// Nullable because OwnerGroupId is nullable, so an attachment can exist without an owner
		/// group.
		/// </summary>
		public virtual OwnerGroup? OwnerGroup { get; set; }
		public virtual ICollection<ActivityAttachment> ActivityAttachments { get; set; } = new List<ActivityAttachment>();
		public virtual ICollection<ContractDocumentAttachment> ContractDocumentAttachments { get; set; } = new List<ContractDocumentAttachment>();
		public virtual ICollection<DashboardTileAttachment> DashboardTileAttachments { get; set; } = new List<DashboardTileAttachment>();
		public virtual ICollection<DutyRosterPeriod> DutyRosterPeriods { get; set; } = new List<DutyRosterPeriod>();
		public virtual ICollection<LocationAttachment> LocationAttachments { get; set; } = new List<LocationAttachment>();
		public virtual ICollection<MeasureParticipationAttachment> MeasureParticipationAttachments { get; set; } = new List<MeasureParticipationAttachment>();
		public virtual ICollection<MeasureTypeAttachment> MeasureTypeAttachments { get; set; } = new List<MeasureTypeAttachment>();
		public virtual ICollection<OrderAttachment> OrderAttachments { get; set; } = new List<OrderAttachment>();
		public virtual ICollection<PersonAttachment> PersonAttachments { get; set; } = new List<PersonAttachment>();
		public virtual ICollection<ProductionAttachment> ProductionAttachments { get; set; } = new List<ProductionAttachment>();
		public virtual ICollection<ResourceAttachment> ResourceAttachments { get; set; } = new List<ResourceAttachment>();
		public virtual ICollection<ResourceContainerAttachment> ResourceContainerAttachments { get; set; } = new List<ResourceContainerAttachment>();
		public virtual ICollection<ResourceObjectAttachment> ResourceObjectAttachments { get; set; } = new List<ResourceObjectAttachment>();
		public virtual ICollection<RoleJobStepAttachment> RoleJobStepAttachments { get; set; } = new List<RoleJobStepAttachment>();
		public virtual ICollection<Template> Templates { get; set; } = new List<Template>();
		public virtual ICollection<TourAttachment> TourAttachments { get; set; } = new List<TourAttachment>();
		public virtual ICollection<TravelStepAttachment> TravelStepAttachments { get; set; } = new List<TravelStepAttachment>();
	}
}
