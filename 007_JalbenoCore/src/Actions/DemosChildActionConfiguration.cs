/*
 * Presets ParentId to mainmenu.demos, nesting actions under DemosActionConfiguration's entry.
 */
namespace Jalbeno.Core.Actions
{
    public class DemosChildActionConfiguration : ActionConfiguration
    {
        public DemosChildActionConfiguration()
        {
            ParentId = "mainmenu.demos";
        }
    }
}
