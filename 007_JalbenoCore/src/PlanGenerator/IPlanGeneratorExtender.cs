/*
 * Hooks into plan generation for each data item. One gives a font format before conditions apply,
 * one adjusts a format after them, and one supplies extra conditions for a plan content.
 */
using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Conditions;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.PlanGenerator
{
    public interface IPlanGeneratorExtender
    {
        [NotNull]
        FontFormat GetFontFormatBeforeConditions(object data, [NotNull] IPlan plan, [NotNull] FontInfo baseFont);

        [NotNull]
        FontFormat GetFontFormatAfterConditions(object data, [NotNull] IPlan plan, [NotNull] FontFormat baseFormat);

        IEnumerable<ICondition> GetAdditionalConditions(object data, IPlanContent content);
    }
}
