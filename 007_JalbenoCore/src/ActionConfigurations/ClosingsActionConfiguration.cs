/*
 * Defines the parentless main-menu entry mainmenu.closings, labelled by mainmenu_closings and
 * ordered at 25.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class ClosingsActionConfiguration : MainMenuActionConfigurationBase
    {
        public ClosingsActionConfiguration()
            : base("mainmenu.closings", "mainmenu_closings", 25)
        {
        }
    }
}
