/*
 * Data shapes used by the role job step endpoints: a list row, the create and update requests, a
 * pair of read and write flags, and the category and person lists that fill the create and update
 * form.
 */
using Jalbeno.Data.Models;
using Jalbeno.WCF.MasterDataService.Implementations;
using Jalbeno.ApiServer.Persons;
using System.Collections.Generic;

namespace Jalbeno.ApiServer.Roles.RoleJobSteps;

public class RoleJobStepDto
{
    public int RoleJobStepId { get; set; }
    public string? Category { get; set; }
    public int CategoryId { get; set; }
    public string Description { get; set; }
    public string? Person { get; set; }
    public int? PersonId { get; set; }
    /// <summary>
    /// Carries the RoleJobStepAttachment entities themselves rather than a separate DTO.
    /// </summary>
    public List<RoleJobStepAttachment> Attachments { get; set; }
    public int Sort { get; set; }
    /// <summary>
    /// Holds a write flag for each row, separate from the list-wide flags in JobStepPermissions.
    /// </summary>
    public bool CanWrite { get; set; }
}

public class CreateRoleJobStepDto
{
    public int RoleId { get; set; }
    /// <summary>
    /// Unlike UpdateRoleJobStepDto, the create request allows CategoryId and Description to be
    /// null.
    /// </summary>
    public int? CategoryId { get; set; }
    public string? Description { get; set; }
    public int? PersonId { get; set; }
    public int Sort { get; set; }
}

public class UpdateRoleJobStepDto
{
    public int RoleJobStepId { get; set; }
    public int CategoryId { get; set; }
    public string Description { get; set; }
    public int? PersonId { get; set; }
    public int Sort { get; set; }
}

public class JobStepPermissions
{
    public bool CanRead { get; set; }
    public bool CanWrite { get; set; }
}

public class CreateUpdateFormData
{
    public List<SimpleRoleJobStepCategory> RoleJobStepCategories { get; set; }
    public List<SimplePerson> Persons { get; set; }
}
