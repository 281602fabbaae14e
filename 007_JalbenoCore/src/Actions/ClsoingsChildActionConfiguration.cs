/*
 * Presets ParentId to mainmenu.closings, the same parent as ClosingsChildActionConfiguration.
 */
namespace Jalbeno.Core.Actions
{
    public class ClsoingsChildActionConfiguration : ActionConfiguration
    {
        public ClsoingsChildActionConfiguration()
        {
            ParentId = "mainmenu.closings";
        }
    }
}
