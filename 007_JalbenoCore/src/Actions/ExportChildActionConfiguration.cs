/*
 * Presets ParentId to mainmenu.export, nesting actions under ExportActionConfiguration's entry.
 */
namespace Jalbeno.Core.Actions
{
    public class ExportChildActionConfiguration : ActionConfiguration
    {
        public ExportChildActionConfiguration()
        {
            ParentId = "mainmenu.export";
        }
    }
}
