/*
 * Presets ParentId to mainmenu.output, nesting actions under OutputActionConfiguration's entry.
 */
namespace Jalbeno.Core.Actions
{
    public class OutputChildActionConfiguration : ActionConfiguration
    {
        public OutputChildActionConfiguration()
        {
            ParentId = "mainmenu.output";
        }
    }
}
