/*
 * Presets ParentId to mainmenu.help, nesting actions under HelpActionConfiguration's entry.
 */
namespace Jalbeno.Core.Actions
{
    public class HelpChildActionConfiguration : ActionConfiguration
    {
        public HelpChildActionConfiguration()
        {
            ParentId = "mainmenu.help";
        }
    }
}
