/*
 * Serves a GET endpoint at api/DepartmentsAndWorkareasTree that returns a two-level tree of
 * departments, each with its work areas as children. The tree is read in one query through the
 * injected context and wrapped in TreeInfo.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Framework.Authentication;

namespace Jalbeno.AppServer.Trees.SelectionTrees
{
    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class DepartmentsAndWorkareasTreeController : ControllerBase
    {
        private readonly JalbenoContext _context;

        public DepartmentsAndWorkareasTreeController(
            JalbenoContext ctx)
        {
            _context = ctx;
        }


        [HttpGet]
        public async Task<TreeInfo<Empty>> GetTree()
        {
            // Each department becomes a top-level node, and one with no work areas gets an empty
            // Children list. Values are prefixed by level, so department 5 and work area 5 become
            // "DepartmentId-5" and "WorkAreaId-5" and stay distinct for the client.
            var treeNodes =
                await _context.Departments.Include(v => v.WorkAreas).Select(v =>
                        new TreeNode<Empty>
                        {
                            Value = "DepartmentId-" + v.DepartmentId,
                            Label = v.Name,
                            Children =
                                v.WorkAreas.Select(w =>
                                        new TreeNode<Empty>
                                        {
                                            Value = "WorkAreaId-" +
                                                    w.WorkAreaId,
                                            Label = w.Name
                                        })
                                    .ToList()
                        })
                    .ToListAsync();

            return new TreeInfo<Empty>(treeNodes);
        }
    }
}
