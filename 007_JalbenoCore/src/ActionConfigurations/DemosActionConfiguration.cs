/*
 * Defines the parentless main-menu entry mainmenu.demos, labelled by mainmenu_demos and ordered at
 * 60.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class DemosActionConfiguration : MainMenuActionConfigurationBase
    {
        public DemosActionConfiguration()
            : base("mainmenu.demos", "mainmenu_demos", 60)
        {
        }
    }
}
