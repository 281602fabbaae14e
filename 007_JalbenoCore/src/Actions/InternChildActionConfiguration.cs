/*
 * Presets ParentId to mainmenu.intern, nesting actions under InternActionConfiguration's entry.
 */
namespace Jalbeno.Core.Actions
{
    public class InternChildActionConfiguration : ActionConfiguration
    {
        public InternChildActionConfiguration()
        {
            ParentId = "mainmenu.intern";
        }
    }
}
