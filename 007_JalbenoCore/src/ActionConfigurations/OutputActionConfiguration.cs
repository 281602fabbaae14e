/*
 * Defines the parentless main-menu entry mainmenu.output, labelled by mainmenu_output and ordered
 * at 40.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class OutputActionConfiguration : MainMenuActionConfigurationBase
    {
        public OutputActionConfiguration()
            : base("mainmenu.output", "mainmenu_output", 40)
        {
        }
    }
}
