/*
 * Serves the activity-type tree as a GET endpoint. TreeViewHelper builds the groups and types for
 * the requested language, which defaults to "de". TreeUtility turns that result into tree nodes,
 * and HandleRequest wraps them in a TreeInfo with the controller's logger.
 */
using Microsoft.AspNetCore.Mvc;
using Jalbeno.ApiServer;
using Jalbeno.DataClasses;

namespace Jalbeno.AppServer.ActivityTypeTree
{
    [Route("api/[controller]")]
    [ApiController]
    public class ActivityTypeTreeController : ControllerBase
    {
        private ILogger<ActivityTypeTreeController> _logger;

        public ActivityTypeTreeController(ILoggerFactory loggerFactory)
        {
            _logger = loggerFactory.CreateLogger<ActivityTypeTreeController>();
        }

        [HttpGet("tree")]
        public async Task<ActionResult<Tree.TreeInfo<Tree.TreeUtility.Empty>>> GetActivityTypeTree([FromQuery] string language = "de")
        {
            // The tree is built and converted before HandleRequest is called, so only the TreeInfo
            // construction runs inside the delegate passed to it.
            var result = TreeViewHelper<int, int?, string, int?, Data.Models.ActivityTypeGroup, Data.Models.ActivityType>.GetActivityTypeNodes(false, language);
            var nodes = Tree.TreeUtility.GetTreeNodesFromTreeViewHelperTree(result, out var colorIds);


            return this.HandleRequest(() =>
            {
                var result = new Tree.TreeInfo<Tree.TreeUtility.Empty>(nodes);

                return result;
            }, _logger);
        }
    }
}
