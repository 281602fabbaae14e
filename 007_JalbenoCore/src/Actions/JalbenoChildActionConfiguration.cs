namespace Jalbeno.Core.Actions
{
    public class JalbenoChildActionConfiguration : ActionConfiguration
    {
        public JalbenoChildActionConfiguration()
        {
            // Must match the Id of JalbenoActionConfiguration so the entry appears under that
            // menu.
            ParentId = "mainmenu.jalbeno";
        }
    }
}
