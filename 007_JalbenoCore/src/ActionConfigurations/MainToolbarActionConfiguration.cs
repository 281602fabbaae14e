/*
 * An ActionConfiguration preset whose Context is maintoolbar; all other properties stay settable.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class MainToolbarActionConfiguration : ActionConfiguration
    {
        public MainToolbarActionConfiguration()
        {
            Context = "maintoolbar";
        }
    }
}
