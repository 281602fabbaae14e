/*
 * A mutable IActionConfiguration that child and toolbar presets extend by fixing ParentId or
 * Context in their constructors. Label and ToolTip are the only members marked Localizable(true);
 * ToolTipId carries no attribute.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalbeno.Core.Actions
{
    public class ActionConfiguration : IActionConfiguration
    {
        public ActionConfiguration()
        {
            // Button is the default style; every other property starts at its type default, so
            // Context and ParentId are null until set.
            Style = ActionStyle.Button;
        }

        [Localizable(false)]
        public string Id { get; set; }

        [Localizable(false)]
        public string LabelId { get; set; }

        [Localizable(true)]
        public string Label { get; set; }

        [Localizable(false)]
        public string CommandId { get; set; }

        [Localizable(false)]
        public string ParentId { get; set; }

        public string ToolTipId { get; set; }

        [Localizable(true)]
        public string ToolTip { get; set; }

        [Localizable(false)]
        public int OrderIndex { get; set; }

        [Localizable(false)]
        public string IconId { get; set; }

        [Localizable(false)]
        public ActionStyle Style { get; set; }

        [Localizable(false)]
        public string Context { get; set; }

        [Localizable(false)]
        public Dictionary<string, string> CommandParameters { get; set; }
    }
}
