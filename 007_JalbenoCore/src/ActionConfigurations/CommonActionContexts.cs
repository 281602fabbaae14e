/*
 * String keys for the main menu and main toolbar action contexts.
 */
namespace Jalbeno.Core.ActionConfigurations
{
    public static class CommonActionContexts
    {
        public const string MainMenuContext = "mainmenu";
        public const string MainToolbarContext = "maintoolbar";
    }
}
