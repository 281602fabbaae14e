/*
 * Describes a template by file name, relative path, module and optional report type. It can carry
 * TemplateParameterData, an optional mailing list and an optional attachment. Contracts,
 * contract-type links, order validation types and plan layouts refer to it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class Template : Jalbeno.Data.Interfaces.IHasOptionalAttachmentAndAttachmentId
{
    public string? Name { get; set; }

    public int TemplateId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public string? Filename { get; set; }

    public string? RelativePath { get; set; }

    public string? Description { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Module is a non-nullable int, so a new template starts with Module 0, whereas ReportType may
    /// stay null.
    /// </summary>
    public int Module { get; set; }

    public int? ReportType { get; set; }

    public int? MailingListId { get; set; }

    public string? TemplateParameterData { get; set; }

    /// <summary>
    /// AttachmentId and Attachment are both nullable, so a template can exist without any
    /// attachment.
    /// </summary>
    public int? AttachmentId { get; set; }

    public virtual Attachment? Attachment { get; set; }

    public virtual ICollection<ContractTypesTemplate> ContractTypesTemplates { get; set; } = new List<ContractTypesTemplate>();

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual MailingList? MailingList { get; set; }

    public virtual ICollection<OrderValidationType> OrderValidationTypes { get; set; } = new List<OrderValidationType>();

    public virtual ICollection<PlanLayout> PlanLayouts { get; set; } = new List<PlanLayout>();
}
