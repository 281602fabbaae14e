/*
 * Serves GET api/GenreTree/tree, which takes the genre tree built by TreeViewHelper and converts
 * it into TreeInfo nodes through TreeUtility.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Jalbeno.DataClasses;

namespace Jalbeno.AppServer.Trees.SelectionTrees
{
    [Route("api/[controller]")]
    [ApiController]
    public class GenreTreeController : ControllerBase
    {
        private ILogger<GenreTreeController> _logger;

        public GenreTreeController(ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.CreateLogger<GenreTreeController>();
        }

        /// <summary>
        /// Bound from the query string, and Language falls back to "de" when the query does not
        /// supply it.
        /// </summary>
        public record GetGenreTreeRequestParam(string Language = "de");

        [HttpGet("tree")]
        public async Task<ActionResult<TreeInfo<Empty>>> GetGenreTree(
            [FromQuery] GetGenreTreeRequestParam request)
        {
            var tree = TreeViewHelper.GetGenreNodes();
            
            // Only the returned node list is used, and both out values of the conversion are
            // discarded.
            var treeNodes =
                TreeUtility.GetTreeNodesFromTreeViewHelperTree(tree, out var _,
                    out var _);

            return new TreeInfo<Empty>(treeNodes);
        }
    }
}
