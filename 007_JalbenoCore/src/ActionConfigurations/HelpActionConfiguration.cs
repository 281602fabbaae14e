/*
 * Defines the parentless main-menu entry mainmenu.help, labelled by mainmenu_help and ordered at
 * 80.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class HelpActionConfiguration : MainMenuActionConfigurationBase
    {
        public HelpActionConfiguration()
            : base("mainmenu.help", "mainmenu_help", 80)
        {
        }
    }
}
