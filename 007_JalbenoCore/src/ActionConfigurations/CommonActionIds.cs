/*
 * Ids for actions in the main menu. Each id starts with "mainmenu.", the same text as
 * CommonActionContexts.MainMenuContext. The ids never change at runtime.
 */
namespace Jalbeno.Core.ActionConfigurations
{
    public static class CommonActionIds
    {
        public const string InternActionId = "mainmenu.intern";
        public const string HelpActionId = "mainmenu.help";
        public const string ClosingsActionId = "mainmenu.closings";
        public const string ToolsActionId = "mainmenu.tools";
        public const string ManagementActionId = "mainmenu.management";
        public const string OutputActionId = "mainmenu.output";
        public const string ExportActionId = "mainmenu.export";
        public const string DispoActionId = "mainmenu.dispo";
        public const string JalbenoActionId = "mainmenu.jalbeno";
        public const string DemosActionId = "mainmenu.demos";
        /// <summary>
        /// The only id with a third dot-separated segment; it sits below the tools id.
        /// </summary>
        public const string ToolsImportActionId = "mainmenu.tools.import";
    }
}
