/*
 * Lists, creates, updates and deletes a role's job steps, checking the injected user permissions
 * against the step's role and category before each read or write. Reads and form data only cover
 * categories whose IsPreparationOrSceneStep flag equals 1. Each write loads the entity or its
 * category first, since the permission checks need the role and category objects. Changes go
 * through the shared context and are committed by SaveChangesAsync at the end of each write
 * method. Deletion also hands each linked attachment to the attachments service.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.ApiServer.Roles.RoleJobSteps;

public class RoleJobStepService
{
    private JalbenoContext _ctx;
    private UserPermissions _up;
    private FilesAndAttachmentsService _attachmentsService;

    public RoleJobStepService(JalbenoContext ctx, UserPermissions prm,  FilesAndAttachmentsService attachmentsService)
    {
        _ctx = ctx;
        _up = prm;
        _attachmentsService = attachmentsService;
    }

    public async Task<Tuple<List<RoleJobStepDto>, JobStepPermissions>> GetRoleJobSteps(int roleId)
    {
        var role = await _ctx.Roles.FindAsync(roleId);
        // Ordering and the role and category filters run in the database, while the per-step read
        // check runs in memory after ToListAsync because it is a C# method on the loaded Role and
        // Category. Steps the user cannot read are dropped silently rather than failing the call.
        var items = (await _ctx.RoleJobSteps
                .Include(v => v.Role)
                .Include(v => v.RoleJobStepCategory)
                .Include(v => v.OnlyPerson)
                .Include(v => v.RoleJobStepAttachments)
                !.ThenInclude(v => v.Attachment)
                .OrderBy(v => v.Sort)
                .ThenBy(v => v.Lc)
                .Where(v => v.RoleId == roleId && v.RoleJobStepCategory.IsPreparationOrSceneStep == 1)
                .ToListAsync())
            .Where(v => _up.CanReadRoleJobStep(v.Role, v.RoleJobStepCategory))
            .Select(v => new RoleJobStepDto()
            {
                RoleJobStepId = v.RoleJobStepId,
                Category = v.RoleJobStepCategory.Name,
                CategoryId = v.RoleJobStepCategoryId,
                Description = v.Description,
                Person = v.OnlyPerson?.KeyName,
                PersonId = v.OnlyPersonId,
                Attachments = v.RoleJobStepAttachments.ToList(),
                CanWrite = _up.CanWriteRoleJobStep(v.Role, v.RoleJobStepCategory),
                Sort = v.Sort
            })
            .ToList();
        // Permissions for the whole role are returned next to the list, so the caller gets them
        // even when no step passes the filter.
        return Tuple.Create(items,
            new JobStepPermissions()
                { CanRead = _up.CanReadRoleJobSteps(role), CanWrite = _up.CanWriteRoleJobSteps(role) });
    }

    public async Task CreateRoleJobStep(CreateRoleJobStepDto data)
    {
        // The DTO allows a null category, so it is rejected here before Value is read below.
        if (!data.CategoryId.HasValue)
        {
            throw new BadRequestException("Category is required");
        }
        // FirstAsync throws when no role or category matches, so an unknown id fails before the
        // permission check.
        var role = await _ctx.Roles.FirstAsync(v => v.RoleId == data.RoleId);
        var roleJobStepCategory = await _ctx.RoleJobStepCategories.FirstAsync(v => v.RoleJobStepCategoryId == data.CategoryId);
        // Write permission depends on the pair of role and category, so both must be loaded before
        // anything is added.
        if (!_up.CanWriteRoleJobStep(role, roleJobStepCategory))
        {
            throw new ForbiddenException("No permission to write job steps of this Module");
        }

        // Sort is narrowed to short to fit the entity property; the id is set by the database on
        // save.
        var newRoleJobStep = new RoleJobStep()
        {
            RoleId = data.RoleId, RoleJobStepCategoryId = data.CategoryId.Value, Description = data.Description,
            OnlyPersonId = data.PersonId, Sort = (short)data.Sort
        };
        _ctx.RoleJobSteps.Add(newRoleJobStep);
        await _ctx.SaveChangesAsync();
    }

    public async Task UpdateRoleJobStep(UpdateRoleJobStepDto data)
    {
        var roleJobStep = await _ctx.RoleJobSteps
            .Include(v => v.RoleJobStepCategory)
            .Include(v => v.Role)
            .FirstAsync(v => v.RoleJobStepId == data.RoleJobStepId);
        // The check uses the step's current category, so the user must be allowed to write where
        // the step is now.
        if (!_up.CanWriteRoleJobStep(roleJobStep.Role,  roleJobStep.RoleJobStepCategory))
        {
            throw new ForbiddenException("No permission to edit this job step");
        }

        // When the category changes, the target category is checked too, so a step cannot be moved
        // into a category the user may not write.
        if (roleJobStep.RoleJobStepCategoryId != data.CategoryId)
        {
            var targetCategory = await _ctx.RoleJobStepCategories.FirstAsync(v => v.RoleJobStepCategoryId == data.CategoryId);
            if (!_up.CanWriteRoleJobStep(roleJobStep.Role, targetCategory))
            {
                throw new ForbiddenException("No permission to write job steps of this Module");
            }
        }

        roleJobStep.RoleJobStepCategoryId = data.CategoryId;
        roleJobStep.Description = data.Description;
        roleJobStep.OnlyPersonId = data.PersonId;
        roleJobStep.Sort = (short)data.Sort;
        await _ctx.SaveChangesAsync();
    }

    public async Task DeleteRoleJobStep(int roleJobStepId)
    {
        var roleJobStep = await _ctx.RoleJobSteps
            .Include(v => v.RoleJobStepCategory)
            .Include(v => v.Role)
            .Include(v => v.RoleJobStepAttachments)
            !.ThenInclude(v => v.Attachment)
            .FirstAsync(v => v.RoleJobStepId == roleJobStepId);
        if (!_up.CanWriteRoleJobStep(roleJobStep.Role,  roleJobStep.RoleJobStepCategory))
        {
            throw new ForbiddenException("No permission to delete this job step");
        }

        // ToList copies the collection first, because removing link rows while looping over the
        // tracked navigation collection would change it during enumeration.
        foreach (var attachment in roleJobStep.RoleJobStepAttachments!.ToList())
        {
            await _attachmentsService.DeleteAttachment(attachment.Attachment);
            _ctx.RoleJobStepAttachments.Remove(attachment);
        }
        
        // Removals are only tracked here, and one SaveChangesAsync commits the link rows and the
        // step together.
        _ctx.RoleJobSteps.Remove(roleJobStep);
        await _ctx.SaveChangesAsync();
    }

    public async Task<CreateUpdateFormData> GetCreateUpdateFormDataAsync(int roleId)
    {
        var role = await _ctx.Roles.FirstAsync(v => v.RoleId == roleId);
        var roleJobStepCategories = await _ctx.RoleJobStepCategories.ToListAsync();
        // Only persons with at least one Cast for this role are offered as choices for the step's
        // person.
        var persons = await _ctx.Persons.Where(v => v.Casts.Any(v => v.RoleId == roleId)).ToListAsync();
        // The category list keeps only flagged categories the user may write for this role, the
        // same check CreateRoleJobStep applies.
        var result = new CreateUpdateFormData()
        {
            RoleJobStepCategories = roleJobStepCategories.Where(v => v.IsPreparationOrSceneStep == 1 && _up.CanWriteRoleJobStep(role,v))
                .Select(v => new SimpleRoleJobStepCategory(v.RoleJobStepCategoryId, v.Name)).ToList(),
            Persons = persons.Select(v => new Persons.SimplePerson(v.PersonId, v.KeyName)).ToList()
        };

        return result;
    }
}
