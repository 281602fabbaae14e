/*
 * Defines the parentless main-menu entry mainmenu.tools, labelled by mainmenu_tools and ordered at
 * 50.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class ToolsActionConfiguration : MainMenuActionConfigurationBase
    {
        public ToolsActionConfiguration()
            : base("mainmenu.tools", "mainmenu_tools", 50)
        {
        }
    }
}
