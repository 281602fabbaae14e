/*
 * Serves two reads of workflow configurations. One lists the active configurations that apply to
 * the signed-in person's modules. The other fetches one active configuration by id. Both read
 * without change tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Absents;
using Absents.DefaultAbsents;
using Absents.Db;
using Jalbeno.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Jalbeno.Absences
{
    public static partial class GetAvailableWorkflows
    {
        internal sealed partial class AvailableWorkflowsHandler
        {
            /// <summary>The active workflows of the modules the signed-in user's person works in (through the departments of the person's contracts).</summary>
            public override async Task<FSharpResult<IEnumerable<AbsenceConfigStorageObject>, AbsenceError>> Invoke(HttpContext ctx, Unit _)
            {
                // The person id comes from the signed-in context, not from the request body.
                var personId = ctx.GetUserAndPersonId().Item2.Item;
                // Loads every contract of the person together with departments, work areas and
                // owner groups, because the module selector reads through them.
                var contracts = await ctx.RequestServices.GetRequiredService<JalbenoContext>().Contracts.AsNoTracking()
                    .Include(c => c.ContractDepartments).ThenInclude(d => d.WorkArea).ThenInclude(w => w.Department).ThenInclude(d => d.OwnerGroup)
                    .Where(c => c.PersonId == personId).ToListAsync();
                // Each contract gives short module numbers. These become ints, then modules, and
                // duplicates are dropped. A person with no contracts gives an empty module list.
                var modules = contracts.SelectMany(ContractModulesSelector.Instance.Invoke).Select(ShortToIntFunc.Instance.Invoke).Select(ModuleFromIntFunc.Instance.Invoke).Distinct().ToList();
                // Inactive configurations never reach FilterByModules. The active ones are loaded
                // in id order.
                var active = await ctx.RequestServices.GetRequiredService<AbsentApprovalWorkflowDb>().AbsenceConfigs.AsNoTracking().Where(c => c.IsActive).OrderBy(c => c.Id).ToListAsync();
                return FSharpResult<IEnumerable<AbsenceConfigStorageObject>, AbsenceError>.NewOk(FilterByModules(modules, active).ToList());
            }
        }

        internal sealed partial class WorkflowByIdHandler
        {
            public override async Task<FSharpResult<AbsenceConfigStorageObject, AbsenceError>> Invoke(HttpContext ctx, GetWorkflowById request)
            {
                // A configuration that exists but is inactive counts as absent: null goes to
                // EnsureFound. SingleOrDefaultAsync throws if more than one row matches.
                var stored = await ctx.RequestServices.GetRequiredService<AbsentApprovalWorkflowDb>().AbsenceConfigs.AsNoTracking()
                    .SingleOrDefaultAsync(c => c.Id == request.WorkflowId && c.IsActive);
                return FSharpResult<AbsenceConfigStorageObject, AbsenceError>.NewOk(EnsureFound(stored));
            }
        }
    }
}
