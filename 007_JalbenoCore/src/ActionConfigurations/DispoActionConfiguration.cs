using Jalbeno.Core.Actions;

namespace Jalbeno.Core.ActionConfigurations
{
    public class DispoActionConfiguration : MainMenuActionConfigurationBase
    {
        /// <summary>
        /// Order index 20 places this between Jalbeno at 10 and Closings at 25.
        /// </summary>
        public DispoActionConfiguration()
            : base("mainmenu.dispo", "mainmenu_dispo", 20)
        {
        }
    }
}
