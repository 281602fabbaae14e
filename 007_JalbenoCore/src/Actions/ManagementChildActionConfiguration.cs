/*
 * Presets ParentId to mainmenu.management, nesting actions under ManagementActionConfiguration's
 * entry.
 */
namespace Jalbeno.Core.Actions
{
    public class ManagementChildActionConfiguration : ActionConfiguration
    {
        public ManagementChildActionConfiguration()
        {
            ParentId = "mainmenu.management";
        }
    }
}
