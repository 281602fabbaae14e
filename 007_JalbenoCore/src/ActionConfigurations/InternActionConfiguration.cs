/*
 * Defines the parentless main-menu entry mainmenu.intern, with 2000 as the largest order index
 * here.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class InternActionConfiguration : MainMenuActionConfigurationBase
    {
        public InternActionConfiguration()
            : base("mainmenu.intern", "mainmenu_intern", 2000)
        {
        }
    }
}
