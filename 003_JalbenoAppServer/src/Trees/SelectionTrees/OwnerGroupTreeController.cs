/*
 * Serves GET api/OwnerGroupTree/tree, which converts the owner-group tree from TreeViewHelper for
 * the requested language into TreeInfo nodes.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.DataClasses;

namespace Jalbeno.AppServer.Trees.SelectionTrees
{
    [Route("api/[controller]")]
    [ApiController]
    public class OwnerGroupTreeController : ControllerBase
    {
        /// <summary>
        /// Language is read from the query string and defaults to "de".
        /// </summary>
        public record GetOwnerGroupTreeRequestParam(string Language = "de");

        [HttpGet("tree")]
        public async Task<ActionResult<TreeInfo<Empty>>>
            GetOwnerGroupTree(
                [FromQuery] GetOwnerGroupTreeRequestParam request)
        {
            var tree = TreeViewHelper.GetOwnerGroupNodes(request.Language);
            // Both out values are discarded, and only the nodes are returned.
            var treeNodes =
                TreeUtility.GetTreeNodesFromTreeViewHelperTree(tree, out var _,
                    out var _);

            return new TreeInfo<Empty>(treeNodes);
        }
    }
}
