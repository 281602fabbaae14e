/*
 * Supplies a fixed IActionConfiguration for top-level main-menu entries. Subclasses pass only an
 * Id, a label resource key and an order index. Every other member is constant: context "mainmenu"
 * and button style, and parent, command, icon, tooltip, literal label and parameters are null.
 * With a null CommandId, Action reports such entries as always enabled and available.
 */
using System.Collections.Generic;
using Jalbeno.Core.Actions;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.ActionConfigurations
{
    public abstract class MainMenuActionConfigurationBase : IActionConfiguration
    {
        protected MainMenuActionConfigurationBase(string id, [LocalizationRequired(false)] string labelId, int orderIndex)
        {
            Id = id;
            LabelId = labelId;
            OrderIndex = orderIndex;
        }

        #region IActionConfiguration Members

        public string Id { get; }

        public string LabelId { get; }

        public string Label => null;

        public string CommandId => null;

        public string ParentId => null;

        public string ToolTipId => null;

        public string ToolTip => null;

        public int OrderIndex { get; }

        public string IconId => null;

        public ActionStyle Style => ActionStyle.Button;

        public string Context => "mainmenu";

        public Dictionary<string, string> CommandParameters => null;

        #endregion
    }
}
