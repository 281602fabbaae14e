/*
 * Authorized API controller that serves two selection trees, activity types and activity statuses,
 * converting helper-built node lists into TreeInfo results that carry the tree and its expanded
 * nodes.
 */
namespace Jalbeno.AppServer.Trees.SelectionTrees;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Authentication;
using Jalbeno.Framework.Extensions.Linq;

[Route("api/[controller]")]
[ApiController]
[Authorize]
public class ActivityTreesController(
    ILoggerFactory loggerFactory
    ) :
    ControllerBase

{
    public record GetActivityTreeRequestParam(string Language = "de")
    {
    }

    [HttpGet("activity-type-tree")]
    public async Task<ActionResult<TreeInfo<Empty>>> GetActivityTypeTree([FromQuery] GetActivityTreeRequestParam request)
    {
        // The language, "de" when the query omits it, is passed only to the activity type nodes;
        // the status tree below is built the same way but does not use it.
        var tree = TreeUtility.GetTreeNodesFromTreeViewHelperTree(TreeViewHelper.GetActivityTypeNodes(false, false, request.Language), 
            out var map, out var expanded);
        return new TreeInfo<Empty>(tree, null, expanded);


    }


    [HttpGet("activity-status-tree")]
    public async Task<ActionResult<TreeInfo<Empty>>> GetActivityStatusTree([FromQuery] GetActivityTreeRequestParam request)
    {
        var tree = TreeUtility.GetTreeNodesFromTreeViewHelperTree(TreeViewHelper.GetActivityStatusNodes(),
            out var map, out var expanded);
        return new TreeInfo<Empty>(tree, null, expanded);


    }




}
