/*
 * Entity for a confirmation document issued on a contract, with subject, summary, document type
 * and number, validity status and an optional parent confirmation id. Its document attachments are
 * exposed through IHasGetAttachments.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models
{
    public class ContractConfirmation: IHasGetAttachments<ContractDocumentAttachment>
    {
		/// <summary>
		/// Returns the navigation collection itself rather than a copy, so callers see only the
		/// attachments already loaded into it, and an empty sequence on a new instance.
		/// </summary>
		public IEnumerable<ContractDocumentAttachment> GetAttachments() => ContractDocumentAttachments;

		public int ContractConfirmationId { get; set; }
		public int ContractId { get; set; }
		public string Subject { get; set; } = null!;
		public string? Summary { get; set; }
		public int PersAdresseId { get; set; }
		public DateTime Lc { get; set; }
		public int Uc { get; set; }
		public DateTime Lm { get; set; }
		public int Um { get; set; }
		public int DocumentTypeId { get; set; }
		public int? ParentContractConfirmationId { get; set; }
		public string? DocumentNo { get; set; }
		public int ValidityStatus { get; set; }

		public virtual Contract Contract { get; set; } = null!;

		public virtual ICollection<ContractDateConfirmation> ContractDateConfirmations { get; set; } = new List<ContractDateConfirmation>();
		public virtual ICollection<ContractDocumentAttachment> ContractDocumentAttachments { get; set; } = new List<ContractDocumentAttachment>();
		public virtual ICollection<ContractTracking> ContractTrackings { get; set; } = new List<ContractTracking>();
	}
}
