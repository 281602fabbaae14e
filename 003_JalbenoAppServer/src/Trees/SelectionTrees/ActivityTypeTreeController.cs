/*
 * Serves an authorized GET endpoint that returns the activity type tree for a requested language.
 * It builds the tree in TreeNode form and includes the names of nodes that start expanded.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Authentication;

namespace Jalbeno.AppServer.Trees.SelectionTrees;

[Route("api/[controller]")]
[ApiController]
[Authorize]
public class ActivityTypeTreeController : ControllerBase
{
    private ILogger<ActivityTypeTreeController> _logger;

    public ActivityTypeTreeController(ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.CreateLogger<ActivityTypeTreeController>();
    }

    [HttpGet("tree")]
    public async Task<ActionResult<TreeInfo<Empty>>> GetActivityTypeTree([FromQuery] GetActivityTypeTreeRequestParam request)
    {
        // The node values from the conversion are discarded; only the tree and the expanded state
        // reach the response, with no initial checked state.
        var tree = TreeUtility.GetTreeNodesFromTreeViewHelperTree(TreeViewHelper.GetActivityTypeNodes(lang: request.Language), out var nodeValues, out var preOpenedState);
        return new TreeInfo<Empty>(tree, InitialExpandedState: preOpenedState);
    }
    /// <summary>
    /// When the query string has no Language, "de" is used.
    /// </summary>
    public record GetActivityTypeTreeRequestParam(string Language = "de");
}
