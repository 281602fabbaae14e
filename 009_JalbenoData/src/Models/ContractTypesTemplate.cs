/*
 * Join entity linking a contract type to a template, with a Sort position and an optional
 * StartDate to EndDate validity. Its id property is named ContractTypTemplateId.
 */
using System;


namespace Jalbeno.Data.Models;

public class ContractTypesTemplate
{
    public int ContractTypTemplateId { get; set; }

    public int ContractTypeId { get; set; }

    public int TemplateId { get; set; }

    public int Sort { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public virtual ContractType ContractType { get; set; } = null!;

    public virtual Template Template { get; set; } = null!;
}
