/*
 * Serves GET api/LocationTree/tree, which returns the location-group tree for the requested
 * language. TreeViewHelper builds the tree, and TreeUtility converts it into TreeInfo nodes.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Jalbeno.DataClasses;

namespace Jalbeno.AppServer.Trees.SelectionTrees
{
    [Route("api/[controller]")]
    [ApiController]
    public class LocationTreeController : ControllerBase
    {
        private ILogger<LocationTreeController> _logger;

        public LocationTreeController(ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.CreateLogger<LocationTreeController>();
        }

        /// <summary>
        /// Bound from the query string, and Language falls back to "de" when the query omits it.
        /// </summary>
        public record GetLocationGroupTreeRequestParam(string Language = "de");

        [HttpGet("tree")]
        public async Task<ActionResult<TreeInfo<Empty>>>
            GetLocationGroupTree(
                [FromQuery] GetLocationGroupTreeRequestParam request)
        {
            // The bound language is passed straight to TreeViewHelper.
            var tree = TreeViewHelper.GetLocationGroupNodes(request.Language);
            // Both out values are discarded, and only the node list reaches the response.
            var treeNodes =
                TreeUtility.GetTreeNodesFromTreeViewHelperTree(tree, out var _,
                    out var _);

            return new TreeInfo<Empty>(treeNodes);
        }
    }
}
