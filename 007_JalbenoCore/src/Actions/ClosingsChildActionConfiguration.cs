/*
 * Presets ParentId to mainmenu.closings, the Id of ClosingsActionConfiguration's menu entry.
 */
namespace Jalbeno.Core.Actions
{
    public class ClosingsChildActionConfiguration : ActionConfiguration
    {
        public ClosingsChildActionConfiguration()
        {
            ParentId = "mainmenu.closings";
        }
    }
}
