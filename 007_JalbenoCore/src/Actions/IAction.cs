/*
 * Read-only view of an action. It holds ids for the label, tooltip, icon, command and parent, an
 * order index, enabled and available flags, a style and command parameters. Run takes an optional
 * parameter.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Actions
{
    public interface IAction
    {
        string Id { get; }
        string LabelId { get; }
        string Label { get; }
        string CommandId { get; }
        string ParentId { get; }
        string ToolTipId { get; }
        string ToolTip { get; }
        int OrderIndex { get; }
        string IconId { get; }

        bool Enabled { get; }
        bool Available { get; }

        void Run([CanBeNull] object parameter);
        ActionStyle Style { get; }

        Dictionary<string, string> CommandParameters { get; }
    }
}
