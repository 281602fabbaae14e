/*
 * Something shown with a localized caption and a UI control, both annotated as never null.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Forms.Plan
{
    public interface IWidget
    {
        [LocalizationRequired(true)]
        [NotNull]
        string Caption { get; }

        /// <summary>
        /// The control to display
        /// </summary>
        [NotNull]
        object Control { get; }
    }
}
