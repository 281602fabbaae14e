/*
 * Defines the parentless main-menu entry mainmenu.management, labelled by mainmenu_management and
 * ordered at 30.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class ManagementActionConfiguration : MainMenuActionConfigurationBase
    {
        public ManagementActionConfiguration()
            : base("mainmenu.management", "mainmenu_management", 30)
        {
        }
    }
}
