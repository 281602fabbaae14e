/*
 * Defines the parentless main-menu entry mainmenu.export, labelled by mainmenu_export and ordered
 * at 45.
 */
using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class ExportActionConfiguration : MainMenuActionConfigurationBase
    {
        public ExportActionConfiguration()
            : base("mainmenu.export", "mainmenu_export", 45)
        {
        }
    }
}
