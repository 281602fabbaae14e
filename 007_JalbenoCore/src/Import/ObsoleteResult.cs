/*
 * Reports whether something is obsolete, together with a localized message; No is the default
 * value, with IsObsolete false.
 */
using Jalbeno.Core.Import;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Import
{
    public struct ObsoleteResult
    {
        public static readonly ObsoleteResult No = default(ObsoleteResult);

        public bool IsObsolete { get; set; }

        [LocalizationRequired]
        public string Message { get; set; }
    }
}
