/*
 * Describes a role type with sort and print settings, an English name, free settings text and
 * several Template-prefixed defaults: name, journey group, owner group, cast person and an
 * auto-cast switch. It points to one RoleTypeCategory and, optionally, a work area, qualification,
 * calculation salary level and collective person. It lists the roles, cast rules, contract
 * departments, technical jobs, work area group members and work version roles of this type.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class RoleType
{
    public int RoleTypeId { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Berufsgruppe
    /// </summary>
    public short Pos { get; set; }

    public short PresseSort { get; set; }

    public short Leporello { get; set; }

    public string? ShortName { get; set; }

    public byte PrintMode { get; set; }

    public int? TemplateJourneyGroupId { get; set; }

    public string? NameEn { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Berufeinstellung
    /// </summary>
    public string? Settings { get; set; }

    public int? WorkAreaId { get; set; }

    public int? QualificationId { get; set; }

    public int Module { get; set; }

    public string? TemplateName { get; set; }

    /// <summary>
    /// A plain bool, so it is false when never set.
    /// </summary>
    public bool TemplateAutoCast { get; set; }

    /// <summary>
    /// Kalender für Festlegung der Tätigkeiten
    /// </summary>
    public int? TemplateOwnerGroupId { get; set; }

    public bool IsProductionTeam { get; set; }

    public int? TemplateCastPersonId { get; set; }   // Vorbesetzung für diesen Beruf

    /// <summary>
    /// Gruppe 10/10 DP/A
    /// </summary>
    public int? CalculationSalaryLevelId { get; set; }

    public int? CollectivePersonId { get; set; }

    public virtual SalaryLevel? CalculationSalaryLevel { get; set; }

    public virtual Person? CollectivePerson { get; set; }

    public virtual Qualification? Qualification { get; set; }

    /// <summary>
    /// Non-nullable yet null on a new instance; RoleTypeCategoryId at the end of the class is its
    /// key and defaults to 0.
    /// </summary>
    public virtual RoleTypeCategory RoleTypeCategory { get; set; } = null!;

    /// <summary>
    /// TemplateCastPerson and CollectivePerson both point to Person, but through separate ids,
    /// TemplateCastPersonId and CollectivePersonId.
    /// </summary>
    public virtual Person? TemplateCastPerson { get; set; }

    public virtual JourneyGroup? TemplateJourneyGroup { get; set; }

    public virtual OwnerGroup? TemplateOwnerGroup { get; set; }

    public virtual WorkArea? WorkArea { get; set; }

    public virtual ICollection<CastRule> CastRules { get; set; } = new List<CastRule>();

    public virtual ICollection<ContractDepartment> ContractDepartments { get; set; } = new List<ContractDepartment>();

    public virtual ICollection<Role> Roles { get; set; } = new List<Role>();

    public virtual ICollection<TechnicalJob> TechnicalJobs { get; set; } = new List<TechnicalJob>();

    public virtual ICollection<WorkAreaGroupMember> WorkAreaGroupMembers { get; set; } = new List<WorkAreaGroupMember>();

    public virtual ICollection<WorkVersionRole> WorkVersionRoles { get; set; } = new List<WorkVersionRole>();
	
	public int RoleTypeCategoryId { get; set; }
	/// <summary>
	/// An optional short with no enum in this class; null differs from 0.
	/// </summary>
	public short? RoleTypeJob { get; set; }
}
