/*
 * Defines the parentless main-menu entry with the lowest order index here, 10, and its label key.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class JalbenoActionConfiguration : MainMenuActionConfigurationBase
    {
        public JalbenoActionConfiguration()
            : base("mainmenu.jalbeno", "mainmenu_jalbeno", 10)
        {
        }
    }
}
