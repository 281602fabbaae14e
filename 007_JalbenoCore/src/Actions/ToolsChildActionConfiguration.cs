/*
 * Presets ParentId to mainmenu.tools, nesting actions under ToolsActionConfiguration's entry.
 */
namespace Jalbeno.Core.Actions
{
    public class ToolsChildActionConfiguration : ActionConfiguration
    {
        public ToolsChildActionConfiguration()
        {
            ParentId = "mainmenu.tools";
        }
    }
}
