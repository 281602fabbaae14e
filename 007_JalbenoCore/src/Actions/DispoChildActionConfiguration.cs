/*
 * Presets ParentId to mainmenu.dispo, nesting actions under DispoActionConfiguration's entry.
 */
namespace Jalbeno.Core.Actions
{
    public class DispoChildActionConfiguration : ActionConfiguration
    {
        public DispoChildActionConfiguration()
        {
            ParentId = "mainmenu.dispo";
        }
    }
}
